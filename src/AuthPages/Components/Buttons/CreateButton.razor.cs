/*
 * Renders a large filled submit button with a fixed SVG start icon and forwards its clicks to the
 * parent's OnClick callback. The button sits inside a flex wrapper whose utility classes change
 * its alignment and margins between small and wider screens.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace RaldaTor.AuthPages.Components.Buttons
{
    public class CreateButton : ComponentBase
    {
        private const string AddIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>";

        [Parameter] public EventCallback OnClick { get; set; }
        [Parameter] public string button_name { get; set; } = string.Empty;
        [Parameter] public string css { get; set; } = string.Empty;
        [Parameter] public string className { get; set; } = string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex justify-content-start justify-content-sm-end mt-2 mt-sm-n15 mb-n5 mb-sm-0");
            builder.OpenComponent<MudButton>(2);
            builder.AddComponentParameter(3, "Class", className);
            // With the submit type, a click inside a form also submits it; there is no loading
            // state, so the button is never disabled.
            builder.AddComponentParameter(4, "ButtonType", ButtonType.Submit);
            builder.AddComponentParameter(5, "Variant", Variant.Filled);
            builder.AddComponentParameter(6, "Size", Size.Large);
            builder.AddComponentParameter(7, "StartIcon", AddIcon);
            builder.AddComponentParameter(8, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClick.InvokeAsync()));
            builder.AddComponentParameter(9, "Style", css);
            builder.AddComponentParameter(10, "DropShadow", false);
            // AddContent writes button_name as text, so any markup in it is encoded rather than
            // rendered; an empty name leaves only the icon.
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(content => content.AddContent(12, button_name)));
            builder.CloseComponent();
            builder.CloseElement();
        }
    }
}
