/*
 * Renders a dashboard card inside a responsive MudBlazor grid cell, with a caption, one figure and
 * a clickable "VIEW REPORT" footer. BuildRenderTree emits the style block and a MudItem whose
 * child content is RenderCard. The card body has a fixed dark-blue chart icon and, unlike the
 * trend card, no status row. A click on the footer is passed to the parent through OnClick, and no
 * state is kept between renders.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace RaldaTor.AuthPages.Components.Dashboard
{
    public class SalesCard : ComponentBase
    {
        /// <summary>
        /// Holds the same global rules as the trend card, plus view-order-div. That class gives the
        /// footer a pointer cursor and a light grey background on hover, faded in over 0.3s. The
        /// block is emitted again by each card instance on every render.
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
            "\n" +
            "    .view-order-div {\n" +
            "        cursor: pointer;\n" +
            "        transition: 0.3s ease;\n" +
            "    }\n" +
            "\n" +
            "        .view-order-div:hover {\n" +
            "            background-color: #F5F5F5;\n" +
            "        }\n" +
            "</style>\n\n";

        /// <summary>
        /// Card Title
        /// </summary>
        [Parameter]
        public string Title { get; set; } = string.Empty;

        /// <summary>
        /// Printed before Title in the caption line, separated from it by a single space.
        /// </summary>
        [Parameter]
        public string Date { get; set; } = string.Empty;

        [Parameter]
        public string Icon { get; set; } = string.Empty;

        /// <summary>
        /// Taken as plain text and shown after the fixed "P " prefix in the figure line.
        /// </summary>
        [Parameter]
        public string Value { get; set; } = string.Empty;

        /// <summary>
        /// Raised when the footer is clicked. If the parent binds nothing, the default callback
        /// completes without effect, so the footer reacts to hover but does nothing on click.
        /// </summary>
        [Parameter]
        public EventCallback OnClick { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, CardStyles);
            builder.OpenComponent<MudItem>(1);
            // The column spans match the trend card: full width on the smallest screens, half from
            // sm, a quarter from lg.
            builder.AddComponentParameter(2, "xs", 12);
            builder.AddComponentParameter(3, "sm", 6);
            builder.AddComponentParameter(4, "lg", 3);
            // MudItem invokes RenderCard as its child content, so its sequence numbers restart at
            // 0 in their own series.
            builder.AddAttribute(5, "ChildContent", (RenderFragment)RenderCard);
            builder.CloseComponent();
        }

        private void RenderCard(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mud-width-full container-parent position-relative");
            // The fixed height is 155px, 18px more than the trend card's 137px.
            builder.AddAttribute(2, "style", "height: 155px;");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "d-block pt-5 px-6");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "mt-0");

            // The icon and its wrapper are one static markup string with a fixed colour, so they
            // never change between renders and form a single frame for the diff.
            builder.AddMarkupContent(7, "<div class=\"position-absolute\" style=\"right: 25px; top: 20px;\"><i class=\"fa-solid fa-chart-simple\" style=\"color: #002760;\"></i></div>\n\n                    ");

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "d-flex justify-content-between");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "d-block");
            builder.OpenComponent<MudText>(12);
            builder.AddComponentParameter(13, "Typo", Typo.subtitle2);
            builder.AddComponentParameter(14, "Style", "color:" + Colors.BlueGray.Darken1 + "; font-size: 13px !important;");
            // The caption reads Date, a space, then Title, for example "Q1 Orders". The subtitle2
            // class rule shows it in upper case.
            builder.AddAttribute(15, "ChildContent", (RenderFragment)(content =>
            {
                content.AddContent(0, Date);
                content.AddContent(1, " ");
                content.AddContent(2, Title);
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(16, "\n                            ");
            builder.OpenComponent<MudText>(17);
            builder.AddComponentParameter(18, "Typo", Typo.subtitle1);
            builder.AddComponentParameter(19, "Style", "font-size: 17px !important;");
            builder.AddComponentParameter(20, "Class", "mt-5");
            builder.AddAttribute(21, "ChildContent", (RenderFragment)(content =>
            {
                content.AddContent(0, "P ");
                content.AddContent(1, string.Format("{0:N2}", Value));
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(22, "\n                    \n\n                    ");

            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "py-3 my-3 text-center view-order-div");
            // The handler ignores the MouseEventArgs and awaits the parent's OnClick. Passing this
            // as the receiver makes Blazor re-render this card once the handler finishes. That is
            // in addition to any re-render the parent's own callback triggers.
            builder.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClick.InvokeAsync()));
            builder.AddAttribute(26, "style", "border-top: 1px solid #E0EAF7");
            builder.AddMarkupContent(27, "<span class=\"order-text\" style=\"font-family: 'Poppins'!important; font-weight: 400!important; color: #A3B2C2 !important; font-size: 12px!important; letter-spacing: .3px!important;\">\n                            VIEW REPORT\n                        </span>");
            builder.CloseElement();

            // Closes the mt-0 wrapper, the padded d-block div and the outer container, in that
            // order. The footer div was already closed just above.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
