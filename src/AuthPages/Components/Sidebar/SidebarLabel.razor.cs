/*
 * Renders a sidebar section heading: a margined div wrapping a muted-grey MudText caption that
 * shows a dash followed by the Title parameter.
 */
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using static Microsoft.AspNetCore.Components.Web.RenderMode;

namespace RaldaTor.AuthPages.Components.Sidebar
{
    public class SidebarLabel : ComponentBase
    {
        [Parameter] public string Title { get; set; } = string.Empty;
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // Sequence numbers stay fixed and increasing per call site so Blazor's diffing can
            // match frames across renders.
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "Class", "mt-3 mb-2");
            __builder.OpenComponent<global::MudBlazor.MudText>(2);
            __builder.AddComponentParameter(3, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.caption));
            __builder.AddComponentParameter(4, "Style", "color: #a1acb8;");
            __builder.AddAttribute(5, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                // The dash is raw markup, while Title goes through AddContent, which HTML-encodes
                // it as text.
                __builder2.AddMarkupContent(6, "<span>—</span> ");
                __builder2.AddContent(7, Title);
            }
            ));
            __builder.CloseComponent();
            __builder.CloseElement();
        }
    }
}
