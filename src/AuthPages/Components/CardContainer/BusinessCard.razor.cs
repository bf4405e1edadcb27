/*
 * Renders a clickable MudBlazor card for one business, with its company image above its name, and
 * navigates to that business's page when clicked. BuildRenderTree emits the style block and the
 * card, then hands the card body to BuildCardContent through a ChildContent fragment; OpenBusiness
 * is the click handler. Every value shown is read from BizDetails at render time, so when a parent
 * passes a new DTO, the image, name and route change on the next render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using RaldaTor.Services.ClientRaldaTor;
using RaldaTor.Shared.DTOs.BizDTO;

namespace RaldaTor.AuthPages.Components.CardContainer
{
    public class BusinessCard : ComponentBase
    {
        /// <summary>
        /// Inline CSS emitted with every card instance; view-business-div and card-image pair with
        /// the classes set in the render methods, so hovering the card scales the image by 1.1.
        /// </summary>
        private const string Styles = "<style>\n    .icon-class {\n        background: #FFE85A !important;\n        color: #F7FFF1 !important;\n        padding: 13px !important;\n        font-size: 50px !important;\n        border-radius: 7px !important;\n    }\n\n    .inc-div {\n        color: #56E783 !important;\n        padding: 0px 10px !important;\n        padding-top: 4px !important;\n        padding-bottom: 6px !important;\n        border-radius: 8px !important;\n        font-size: 13px !important;\n        height: 35px !important;\n    }\n\n    .dec-div {\n        color: #FD8484 !important;\n        padding: 0px 10px !important;\n        padding-top: 4px !important;\n        padding-bottom: 6px !important;\n        border-radius: 8px !important;\n        font-size: 13px !important;\n        height: 33px !important;\n    }\n\n    .mud-typography-subtitle1 {\n        font-weight: 700 !important;\n        letter-spacing: .2px !important;\n        font-size: 16px !important;\n        color: #45576F !important;\n    }\n\n    .mud-typography-subtitle2 {\n        font-family: 'Poppins' !important;\n        font-weight: 400 !important;\n        letter-spacing: .6px !important;\n        font-size: 13px !important;\n        color: #A3B2C2 !important;\n        text-transform: uppercase !important;\n    }\n\n    .header-date {\n        font-family: 'Poppins' !important;\n        font-weight: 500 !important;\n        letter-spacing: .6px !important;\n        font-size: 13px !important;\n        color: #fff;\n        text-transform: uppercase !important;\n    }\n\n    .fa-chart-simple {\n        font-size: 30px;\n    }\n\n    .view-business-div {\n        cursor: pointer;\n        transition: transform 0.3s ease;\n    }\n\n    .card-image {\n        transition: transform 0.3s ease;\n    }\n\n    .view-business-div:hover {\n    }\n\n        .view-business-div:hover .card-image {\n            transform: scale(1.1);\n        }\n</style>\n\n\n";

        [Inject]
        private NavigationManager navigationManager { get; set; }
        [Inject]
        private IClientOfferedServicesService _offeredServices { get; set; }

        /// <summary>
        /// Defaults to an empty DTO so the render methods and OpenBusiness can read its properties
        /// even when the parent supplies no value.
        /// </summary>
        [Parameter]
        public GetBizDTO BizDetails { get; set; } = new GetBizDTO();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, Styles);
            builder.OpenComponent<MudCard>(1);
            // The click callback is created with this component as its receiver, so Blazor treats
            // the handler as an event on this component. The card class also carries
            // view-business-div for the pointer cursor and the hover effect.
            builder.AddComponentParameter(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenBusiness));
            builder.AddComponentParameter(3, "data-aos", "fade-up");
            builder.AddComponentParameter(4, "Class", "view-business-div rounded-xl overflow-hidden");
            builder.AddAttribute(5, "ChildContent", (RenderFragment)BuildCardContent);
            builder.CloseComponent();
        }

        private void OpenBusiness()
        {
            // Builds the route from the business name and id: a name of Cafe and an id of 12 give
            // /business/Cafe/12. The two false arguments keep navigation client-side with no
            // forced reload, and they push a new history entry instead of replacing the current
            // one.
            navigationManager.NavigateTo($"/business/{BizDetails.BusinessName}/{BizDetails.Id}", false, false);
        }

        private void BuildCardContent(RenderTreeBuilder builder)
        {
            // The overflow-hidden wrapper clips the image while the hover rule scales it, so the
            // enlarged picture stays inside the 200 pixel media area.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "overflow-hidden");
            builder.OpenComponent<MudCardMedia>(2);
            builder.AddComponentParameter(3, "Class", "card-image");
            builder.AddComponentParameter(4, "Image", BizDetails.CompanyImage);
            builder.AddComponentParameter(5, "Height", 200);
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(6, "\n    ");

            builder.OpenComponent<MudCardContent>(7);
            builder.AddComponentParameter(8, "Class", "px-3");
            // Sequence numbers inside this fragment restart at 0 because each RenderFragment
            // builds its own range of frames.
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<MudText>(0);
                content.AddComponentParameter(1, "Typo", Typo.subtitle1);
                content.AddComponentParameter(2, "Align", Align.Center);
                content.AddComponentParameter(3, "Class", "fw-bold text-truncate");
                // text-truncate keeps a long business name on one line, and the color comes from
                // MudBlazor's palette, giving a style of the form color: <value>;.
                content.AddComponentParameter(4, "Style", "color: " + Colors.BlueGray.Darken1 + ";");
                content.AddAttribute(5, "ChildContent", (RenderFragment)(text => text.AddContent(0, BizDetails.BusinessName)));
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }

    }
}
