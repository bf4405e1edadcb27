/*
 * Renders a page header row: a MudIcon built from the icon parameter next to a small grey title,
 * with a light border along the bottom of the row.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace RaldaTor.AuthPages.Components.Header
{
    public class HeaderInfos : ComponentBase
    {
        [Parameter] public string title { get; set; } = string.Empty;
        [Parameter] public string icon { get; set; } = string.Empty;
        [Parameter] public string style { get; set; } = string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-content-center pb-7 mb-8 mt-4");
            // The caller's style comes first and the border is appended after a semicolon, so
            // "margin-top: 0" yields "margin-top: 0; border-bottom: 1px solid #E0EAF7". With an
            // empty style the value starts with a bare semicolon, an empty declaration that CSS
            // parsing skips.
            builder.AddAttribute(2, "style", style + "; border-bottom: 1px solid #E0EAF7");

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "mr-2");
            builder.OpenComponent<MudIcon>(5);
            builder.AddAttribute(6, "Icon", icon);
            builder.AddAttribute(7, "Style", "color: #536B89 !important;");
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(8, "\n    ");

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "d-flex flex-column mt-1");
            builder.OpenComponent<MudText>(11);
            builder.AddAttribute(12, "Typo", Typo.h4);
            builder.AddAttribute(13, "style", "font-size: 15px !important; font-weight: 500!important; letter-spacing: .2px!important; color: #536B89 !important;");
            // title is added as encoded text, not as markup.
            builder.AddAttribute(14, "ChildContent", (RenderFragment)(text => text.AddContent(15, title)));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }
    }
}
