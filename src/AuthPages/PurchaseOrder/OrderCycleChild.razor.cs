/*
 * Renders one order status banner: an inline style block, then a div whose class picks an orange
 * or red background, holding a heading line with an icon and the title. When titleStatus is
 * "reject", a second line shows the reason, or "NONE" when there is none. The parent supplies all
 * four parameters, and the style block is written again on every render of each instance.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace RaldaTor.AuthPages.PurchaseOrder
{
    public class OrderCycleChild : ComponentBase
    {
        /// <summary>
        /// CSS for the default and reject banners and their text. It is added as raw markup, so
        /// each banner on a page adds its own copy.
        /// </summary>
        private const string CycleStyles = "<style>\n    .order-cycle-div {\n        padding: 14px;\n        padding-left: 18px;\n        border-radius: 12px;\n        background: #FFAA5F;\n    }\n\n    .order-cycle-reject-div {\n        padding: 14px;\n        padding-left: 18px;\n        border-radius: 8px;\n        background: #e53935; /* fallback for old browsers */\n        background: -webkit-linear-gradient(to right, #e35d5b, #e53935); /* Chrome 10-25, Safari 5.1-6 */\n        background: linear-gradient(to right, #e35d5b, #e53935); /* W3C, IE 10+/ Edge, Firefox 16+, Chrome 26+, Opera 12+, Safari 7+ */\n        display: flex;\n        flex-direction: column;\n    }\n\n    .order-cycle-text {\n        font-size: 14px !important;\n        font-weight: 500 !important;\n        letter-spacing: .5px !important;\n        color: #FFFFFF !important;\n    }\n\n    .order-cycle-reason {\n        font-size: 13px !important;\n        font-weight: 400 !important;\n        letter-spacing: .5px !important;\n        color: #FFFFFF !important;\n        margin-left: 39px;\n        margin-top: 4px;\n    }\n</style>";

        [Parameter]
        public string title { get; set; } = string.Empty;
        [Parameter]
        public string reason { get; set; } = string.Empty;
        /// <summary>
        /// Only the exact, case-sensitive value "reject" selects the red layout with the reason
        /// line; any other value, including empty, gives the default layout.
        /// </summary>
        [Parameter]
        public string titleStatus { get; set; } = string.Empty;
        [Parameter]
        public string imageSrc { get; set; } = string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, CycleStyles);

            // The lambda runs only when MudText renders its ChildContent, so it reads imageSrc and
            // title at that moment rather than copying them here.
            RenderFragment titleContent = content =>
            {
                content.OpenComponent<MudImage>(1);
                content.AddComponentParameter(2, "Style", "height:26px; width:26px; margin-bottom: 2px;");
                content.AddComponentParameter(3, "Class", "mr-2");
                content.AddComponentParameter(4, "Src", imageSrc);
                content.CloseComponent();
                content.AddMarkupContent(5, "\n            ");
                content.AddContent(6, title);
            };

            // An ordinal string comparison, so "Reject" or "REJECT" still falls to the default
            // style.
            bool isRejected = titleStatus == "reject";

            builder.OpenElement(7, "div");
            // Both variants keep mt-5, so switching status changes only the background and layout,
            // not the top spacing.
            builder.AddAttribute(8, "class", isRejected ? "order-cycle-reject-div mt-5" : "order-cycle-div mt-5");

            builder.OpenComponent<MudText>(9);
            builder.AddComponentParameter(10, "Typo", Typo.h4);
            builder.AddComponentParameter(11, "Style", "");
            builder.AddComponentParameter(12, "Class", "order-cycle-text");
            builder.AddComponentParameter(13, "ChildContent", titleContent);
            builder.CloseComponent();

            // The reason line exists only in the reject layout; the reason parameter is ignored
            // otherwise.
            if (isRejected)
            {
                RenderFragment reasonContent = content =>
                {
                    // Null and empty reasons are treated alike. For example, reason = "" renders
                    // "REASON : NONE", while reason = "Out of stock" renders "REASON : Out of
                    // stock".
                    if (!string.IsNullOrEmpty(reason))
                    {
                        content.AddMarkupContent(14, "\n                REASON : ");
                        content.AddContent(15, reason);
                    }
                    else
                    {
                        content.AddMarkupContent(16, "\n                REASON : NONE\n            ");
                    }
                };

                builder.OpenComponent<MudText>(17);
                builder.AddComponentParameter(18, "Typo", Typo.h4);
                builder.AddComponentParameter(19, "Style", "");
                builder.AddComponentParameter(20, "Class", "order-cycle-reason");
                builder.AddComponentParameter(21, "ChildContent", reasonContent);
                builder.CloseComponent();
            }

            builder.CloseElement();
        }
    }
}
