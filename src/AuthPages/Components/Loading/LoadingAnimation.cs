/*
 * Shows a borderless, transparent dialog with three bouncing dots above a logo image and an
 * optional message. Every render emits the CSS in Styles as raw markup before the dialog. The dot
 * divs in Heads carry the class names those rules target, so the two constants must keep matching
 * names. ContentText is the only input, and the dialog has no buttons.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace RaldaTor.AuthPages.Components.Loading
{
    public class LoadingAnimation : ComponentBase
    {
        /// <summary>
        /// Each dot is a 15px white circle with a dark border. All three run the same 0.5s bouncing
        /// animation, which alternates between resting and 7px up. The delays of 0, 0.2s and 0.4s
        /// make the dots rise one after another instead of together.
        /// </summary>
        private const string Styles =
            "<style>\n" +
            "    .heads {\n" +
            "        border-radius: 50%;\n" +
            "        border: 3px solid #101642;\n" +
            "        background-color: white;\n" +
            "        width: 15px;\n" +
            "        height: 15px;\n" +
            "    }\n\n" +
            "    .head-parent .heads:nth-child(1) {\n" +
            "        animation: bouncing 0.5s cubic-bezier(0.5, 1, 0.05, 0.5) alternate infinite;\n" +
            "    }\n\n" +
            "    .head-parent .heads:nth-child(2) {\n" +
            "        animation: bouncing 0.5s cubic-bezier(0.5, 1, 0.05, 0.5) alternate infinite;\n" +
            "        animation-delay: 0.2s;\n" +
            "    }\n\n" +
            "    .head-parent .heads:nth-child(3) {\n" +
            "        animation: bouncing 0.5s cubic-bezier(0.5, 1, 0.05, 0.5) alternate infinite;\n" +
            "        animation-delay: 0.4s;\n" +
            "    }\n\n" +
            "    @keyframes bouncing {\n" +
            "        from {\n" +
            "            transform: translate3d(0, 0, 0);\n" +
            "        }\n\n" +
            "        to {\n" +
            "            transform: translate3d(0, -7px, 0);\n" +
            "        }\n" +
            "    }\n\n" +
            "    }\n" +
            "</style>\n\n\n";

        /// <summary>
        /// Three sibling divs with class heads sit inside head-parent, and their order decides
        /// which nth-child delay each one gets.
        /// </summary>
        private const string Heads =
            "<div class=\"head-parent d-flex align-center justify-center gap-1\">" +
            "<div class=\"heads\"></div>\n" +
            "                <div class=\"heads\"></div>\n" +
            "                <div class=\"heads\"></div></div>\n            ";

        [CascadingParameter] MudDialogInstance MudDialog { get; set; } = new MudDialogInstance();
        [Parameter] public string ContentText { get; set; } = string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, Styles);

            builder.OpenComponent<MudDialog>(1);
            // With no shadow and no background, only the dots, the image and the text show on the
            // dialog's backdrop.
            builder.AddAttribute(2, "Style", "box-shadow: none !important; background-color: transparent !important;");
            builder.AddAttribute(3, "DialogContent", (RenderFragment)(dialogContent =>
            {
                dialogContent.OpenComponent<MudContainer>(4);
                dialogContent.AddAttribute(5, "Class", "d-flex flex-column align-center");
                dialogContent.AddAttribute(6, "ChildContent", (RenderFragment)(container =>
                {
                    container.AddMarkupContent(7, Heads);

                    container.OpenComponent<MudImage>(8);
                    container.AddAttribute(9, "Src", "./images/logo-nohead.png");
                    container.AddAttribute(10, "Class", "rounded-lg");
                    // Sets the image's width to 70.
                    container.AddAttribute(11, "Width", (int?)70);
                    container.AddAttribute(12, "Alt", "Loading...");
                    container.CloseComponent();

                    container.AddMarkupContent(13, "\n            ");

                    container.OpenComponent<MudText>(14);
                    // pre-wrap keeps line breaks and repeated spaces in ContentText, so a caller
                    // can pass a multi-line message.
                    container.AddAttribute(15, "Style", "color: white; white-space: pre-wrap");
                    container.AddAttribute(16, "Class", "mt-3");
                    container.AddAttribute(17, "Align", Align.Center);
                    container.AddAttribute(18, "ChildContent", (RenderFragment)(text => text.AddContent(19, ContentText)));
                    container.CloseComponent();
                }));
                dialogContent.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
