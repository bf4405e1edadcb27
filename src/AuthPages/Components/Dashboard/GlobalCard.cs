/*
 * Renders one dashboard summary card as a MudBlazor grid cell, built directly on a
 * RenderTreeBuilder. BuildRenderTree writes a style block and a responsive MudItem, then hands the
 * card body to RenderCard as that item's child content. RenderCard checks Value.Status to choose
 * the trend icon colour and one of three footer rows: increase, decrease or no change. Date,
 * Title, Value.Data and Value.VaryTotal supply the text. Nothing is kept between renders, so each
 * render depends only on the current parameters.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using RaldaTor.Shared.Enum;
using RaldaTor.Shared.Response;

namespace RaldaTor.AuthPages.Components.Dashboard
{
    public class GlobalCard : ComponentBase
    {
        /// <summary>
        /// CSS written as raw markup ahead of the card on every render, so each card instance on a
        /// page adds its own copy of this block. The rules are global, not scoped, so they also
        /// restyle any MudText using subtitle1 or subtitle2 elsewhere on the page. The inc-div and
        /// dec-div classes give the footer rows their green and red text.
        /// </summary>
        private const string CardStyles =
            "<style>\n" +
            "    .icon-class {\n" +
            "        background: #FFE85A !important;\n" +
            "        color: #F7FFF1 !important;\n" +
            "        padding: 13px !important;\n" +
            "        font-size: 50px !important;\n" +
            "        border-radius: 7px !important;\n" +
            "    }\n" +
            "\n" +
            "    .inc-div {\n" +
            "        color: #56E783 !important;\n" +
            "        padding: 0px 10px !important;\n" +
            "        padding-top: 4px !important;\n" +
            "        padding-bottom: 6px !important;\n" +
            "        border-radius: 8px !important;\n" +
            "        font-size: 13px !important;\n" +
            "        height: 35px !important;\n" +
            "    }\n" +
            "\n" +
            "    .dec-div {\n" +
            "        color: #FD8484 !important;\n" +
            "        padding: 0px 10px !important;\n" +
            "        padding-top: 4px !important;\n" +
            "        padding-bottom: 6px !important;\n" +
            "        border-radius: 8px !important;\n" +
            "        font-size: 13px !important;\n" +
            "        height: 33px !important;\n" +
            "    }\n" +
            "\n" +
            "    .mud-typography-subtitle1 {\n" +
            "        font-weight: 700 !important;\n" +
            "        letter-spacing: .2px !important;\n" +
            "        font-size: 16px !important;\n" +
            "        color: #45576F !important;\n" +
            "    }\n" +
            "\n" +
            "    .mud-typography-subtitle2 {\n" +
            "        font-family: 'Poppins' !important;\n" +
            "        font-weight: 400 !important;\n" +
            "        letter-spacing: .6px !important;\n" +
            "        font-size: 13px !important;\n" +
            "        color: #A3B2C2 !important;\n" +
            "        text-transform: uppercase !important;\n" +
            "    }\n" +
            "\n" +
            "    .header-date {\n" +
            "        font-family: 'Poppins' !important;\n" +
            "        font-weight: 500 !important;\n" +
            "        letter-spacing: .6px !important;\n" +
            "        font-size: 13px !important;\n" +
            "        color: #fff;\n" +
            "        text-transform: uppercase !important;\n" +
            "    }\n" +
            "\n" +
            "    .fa-chart-simple {\n" +
            "        font-size: 30px;\n" +
            "    }\n" +
            "</style>\n\n";

        /// <summary>
        /// Card Title
        /// </summary>
        [Parameter]
        public string Title { get; set; } = string.Empty;

        /// <summary>
        /// Printed before Title in the caption line, separated from it by one space.
        /// </summary>
        [Parameter]
        public string Date { get; set; } = string.Empty;

        [Parameter]
        public string Icon { get; set; } = string.Empty;

        /// <summary>
        /// Supplies the figure, the change amount and the trend status. It defaults to an empty
        /// response, so the card can render when the parent omits it. Passing null explicitly makes
        /// the first Value.Status read throw a NullReferenceException.
        /// </summary>
        [Parameter]
        public DashboardCardResponse Value { get; set; } = new DashboardCardResponse();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed literals, one per source position, as Blazor's diff
            // expects. They must stay stable and unique within this method so that updates patch
            // existing frames instead of rebuilding them.
            builder.AddMarkupContent(0, CardStyles);
            builder.OpenComponent<MudItem>(1);
            // On MudBlazor's 12-column grid, xs 12, sm 6 and lg 3 make the card full width on the
            // smallest screens, two per row from sm, and four per row from lg.
            builder.AddComponentParameter(2, "xs", 12);
            builder.AddComponentParameter(3, "sm", 6);
            builder.AddComponentParameter(4, "lg", 3);
            // RenderCard runs when MudItem renders its child content, so its sequence numbers form
            // their own series, starting again at 0.
            builder.AddAttribute(5, "ChildContent", (RenderFragment)RenderCard);
            builder.CloseComponent();
        }

        private void RenderCard(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mud-width-full container-parent position-relative");
            builder.AddAttribute(2, "style", "height: 137px;");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "d-block pt-5 px-6");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "mt-0");

            // Absolutely placed trend icon in the top-right corner. It is dark blue for Equal, red
            // for Decrease and green for Increase, and this div stays empty if Status matches none
            // of the three.
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "position-absolute");
            builder.AddAttribute(9, "style", "right: 25px; top: 20px;");
            // Each branch has its own sequence number, so the diff treats a change of Status as
            // one frame removed and another inserted, not as an edit of the same frame.
            if (Value.Status == CardStatus.Equal)
            {
                builder.AddMarkupContent(10, "<i class=\"fa-solid fa-chart-simple\" style=\"color: #002760;\"></i>");
            }
            else if (Value.Status == CardStatus.Decrease)
            {
                builder.AddMarkupContent(11, "<i class=\"fa-solid fa-chart-simple\" style=\"color: #FD8484;\"></i>");
            }
            else if (Value.Status == CardStatus.Increase)
            {
                builder.AddMarkupContent(12, "<i class=\"fa-solid fa-chart-simple\" style=\"color: #56E783;\"></i>");
            }
            builder.CloseElement();
            builder.AddMarkupContent(13, "\n\n\n                ");

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "d-flex justify-content-between");
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "d-block");
            builder.OpenComponent<MudText>(18);
            builder.AddComponentParameter(19, "Typo", Typo.subtitle2);
            builder.AddComponentParameter(20, "Style", "color:" + Colors.BlueGray.Darken1 + "; font-size: 13px !important;");
            // The caption is Date, a space, then Title. For example, Date "Q1" and Title "Revenue"
            // render as "Q1 Revenue", which the subtitle2 rule shows in upper case.
            builder.AddAttribute(21, "ChildContent", (RenderFragment)(content =>
            {
                content.AddContent(0, Date);
                content.AddContent(1, " ");
                content.AddContent(2, Title);
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(22, "\n                            ");
            builder.OpenComponent<MudText>(23);
            builder.AddComponentParameter(24, "Typo", Typo.subtitle1);
            builder.AddComponentParameter(25, "Style", "font-size: 17px !important;");
            builder.AddComponentParameter(26, "Class", "mt-5");
            builder.AddAttribute(27, "ChildContent", (RenderFragment)(content =>
            {
                content.AddContent(0, "P ");
                // When Data is numeric, N2 uses the current culture's digit grouping and exactly
                // two decimals. For example, 1234.5 becomes "1,234.50" under en-US, shown after
                // the fixed "P " prefix.
                content.AddContent(1, string.Format("{0:N2}", Value.Data));
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(28, "\n\n                    ");

            // The three checks below are separate ifs, but Status holds a single value, so at most
            // one of them adds a row. No row is added for any other Status.
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "d-flex justify-content-between ml-n3");

            if (Value.Status == CardStatus.Increase)
            {
                builder.OpenElement(31, "div");
                builder.AddAttribute(32, "class", "d-flex gap-1 inc-div");
                builder.AddMarkupContent(33, "<i class=\"fa-solid fa-arrow-up\" style=\"margin-top: 7px;\"></i>\n                            ");
                builder.OpenComponent<MudText>(34);
                builder.AddComponentParameter(35, "Typo", Typo.body2);
                builder.AddComponentParameter(36, "Class", "mt-1");
                builder.AddComponentParameter(37, "Style", "font-size: 14px!important; font-weight: 400!important;");
                builder.AddAttribute(38, "ChildContent", (RenderFragment)(content =>
                {
                    // VaryTotal is written as given, with no rounding or sign handling here. A
                    // value of 12 renders as "12 % increase".
                    content.AddContent(0, Value.VaryTotal);
                    content.AddContent(1, " % increase");
                }));
                builder.CloseComponent();
                builder.CloseElement();
            }
            if (Value.Status == CardStatus.Decrease)
            {
                builder.OpenElement(39, "div");
                builder.AddAttribute(40, "class", "d-flex gap-2 dec-div");
                builder.AddMarkupContent(41, "<i class=\"fa-solid fa-arrow-down\" style=\"margin-top: 7px;\"></i>\n                            ");
                builder.OpenComponent<MudText>(42);
                builder.AddComponentParameter(43, "Typo", Typo.body2);
                builder.AddComponentParameter(44, "Class", "mt-1");
                builder.AddComponentParameter(45, "Style", "font-size: 14px!important; font-weight: 400!important;");
                builder.AddAttribute(46, "ChildContent", (RenderFragment)(content =>
                {
                    // Mirrors the increase row with the red dec-div style and a down arrow. A
                    // value of 5 renders as "5 % decrease".
                    content.AddContent(0, Value.VaryTotal);
                    content.AddContent(1, " % decrease");
                }));
                builder.CloseComponent();
                builder.CloseElement();
            }
            if (Value.Status == CardStatus.Equal)
            {
                // The Equal case shows a grey equals sign and the fixed text "no changes", and
                // never reads VaryTotal.
                builder.OpenElement(47, "div");
                builder.AddAttribute(48, "class", "d-flex gap-2 ml-3 mt-1");
                builder.AddMarkupContent(49, "<i class=\"fa-solid fa-equals\" style=\"color: #A3B2C2; font-size: 15px; margin-top: 6px;\"></i>\n                            ");
                builder.OpenComponent<MudText>(50);
                builder.AddComponentParameter(51, "Typo", Typo.body2);
                builder.AddComponentParameter(52, "Class", "mt-1");
                builder.AddComponentParameter(53, "Style", "color: #A3B2C2 !important; font-size: 13px!important; font-weight: 400!important; font-family: 'Poppins'");
                builder.AddAttribute(54, "ChildContent", (RenderFragment)(content =>
                {
                    content.AddContent(0, "no changes");
                }));
                builder.CloseComponent();
                builder.CloseElement();
            }

            // Closes, in order, the footer row, the mt-0 wrapper, the padded d-block div and the
            // outer container. The count must match the OpenElement calls above, or the frame tree
            // is left unbalanced.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
