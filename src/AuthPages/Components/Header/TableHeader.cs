/*
 * Renders a two-line heading for a log table from the title parameter. The first line is a grey
 * "{title} LOGS", and below it a lighter subtitle "This is your hub for {title}." that CSS
 * text-transform shows in upper case.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace RaldaTor.AuthPages.Components.Header
{
    public class TableHeader : ComponentBase
    {
        [Parameter] public string title { get; set; } = string.Empty;
        string dot = ".";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-content-center justify-content-between pb-7 mb-3");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-block");
            builder.AddAttribute(4, "style", "margin-top: 33px!important;");

            builder.OpenComponent<MudText>(5);
            builder.AddAttribute(6, "Typo", Typo.h4);
            builder.AddAttribute(7, "style", "font-size: 14px !important; font-weight: 400!important; letter-spacing: .3px!important; color: #536B89 !important;");
            // title is added with AddContent, so it is encoded as text, while the fixed words
            // around it go in as raw markup. A title containing "<" therefore shows literally and
            // creates no tags.
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(text =>
            {
                text.AddContent(9, title);
                text.AddMarkupContent(10, " LOGS\n        ");
            }));
            builder.CloseComponent();

            builder.AddMarkupContent(11, "\n        ");

            builder.OpenComponent<MudText>(12);
            builder.AddAttribute(13, "Typo", Typo.h4);
            builder.AddAttribute(14, "Class", "mt-2");
            builder.AddAttribute(15, "style", "font-size: 13px !important; font-weight: 300!important; letter-spacing: .4px!important; color: #B2C1D2 !important; text-transform: uppercase;");
            // With title "Payment", this renders "Payment LOGS" above "THIS IS YOUR HUB FOR
            // PAYMENT." once the uppercase transform applies. The newlines and spaces in the fixed
            // markup collapse under normal HTML whitespace rules.
            builder.AddAttribute(16, "ChildContent", (RenderFragment)(text =>
            {
                text.AddMarkupContent(17, "\n            This is your hub for ");
                text.AddContent(18, title);
                text.AddMarkupContent(19, ".\n        ");
            }));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
