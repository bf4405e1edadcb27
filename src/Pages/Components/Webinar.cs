/*
 * Shows an "Upcoming Events" section. During initialization it loads events from the injected
 * client events service and sorts them by date. It then renders either a "No Current Events"
 * placeholder or a Bootstrap-style carousel with one indicator button and one EventCard per event.
 * Sliding, autoplay and the prev/next controls rely on a script reading the data-bs attributes;
 * the component only renders the starting state. The list starts empty, so the first render shows
 * the placeholder until the loaded events arrive and trigger another render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using RaldaTor.Services.ClientEventsService;
using RaldaTor.Shared.DTOs.EventsDTO;

namespace RaldaTor.Pages.Components
{
    public class Webinar : ComponentBase
    {
        [Inject] private IClientZALRIVOEventsService ClientEventsService { get; set; }
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The ::before overlay is absolutely positioned over the whole container at 0.96
            // opacity, nearly hiding the fixed background image. Content must be positioned with a
            // z-index to appear above it.
            __builder.AddMarkupContent(0, @"<style>
    .events-container {
        margin: 0;
        padding: 50px;
        max-width: 100%;
        position: relative;
        background-image: url('./images/events-cover.jpg');
        background-attachment: fixed;
        background-position: center;
        background-repeat: no-repeat;
        background-size: cover;
    }

        .events-container::before {
            content: '';
            position: absolute;
            top: 0;
            left: 0;
            width: 100%;
            height: 100%;
            background-color: #000013; 
            opacity: 0.96; 
        }
    .events
    {
        width: 100%;
        margin: 50px 0;
    }
</style>

");
            __builder.OpenElement(1, "div");
            __builder.AddAttribute(2, "Class", "events-container");
            __builder.OpenComponent(3, typeof(MudText));
            __builder.AddAttribute(4, "Typo", (object)Typo.h4);
            __builder.AddAttribute(5, "data-aos", (object)"fade-up");
            __builder.AddAttribute(6, "Class", (object)"title fw-bold text-white");
            __builder.AddAttribute(7, "ChildContent", (RenderFragment)(__builder2 => {
                __builder2.AddContent(8, "Upcoming Events");
            }));
            __builder.CloseComponent();
            // This branch also covers a null list, which happens when the service returns null
            // during initialization.
            if (ZALRIVOEvents == null || ZALRIVOEvents.Count == 0)
            {
                __builder.OpenElement(9, "div");
                __builder.AddAttribute(10, "class", "events d-flex justify-content-center align-items-center");
                // Relative positioning with z-index 5 lifts the message above the container's dark
                // ::before overlay.
                __builder.AddAttribute(11, "style", "min-height: 500px; z-index: 5; position:relative;");
                __builder.OpenComponent(12, typeof(MudText));
                __builder.AddAttribute(13, "Typo", (object)Typo.h5);
                __builder.AddAttribute(14, "Class", (object)"title text-white");
                __builder.AddAttribute(15, "ChildContent", (RenderFragment)(__builder2 => {
                    __builder2.AddContent(16, "No Current Events");
                }));
                __builder.CloseComponent();
                __builder.CloseElement();
            }
            else
            {
                __builder.OpenElement(17, "div");
                // The indicator buttons and the prev/next controls all point to this id through
                // "#carouselExampleAutoplaying". Renaming it means updating each of those strings.
                __builder.AddAttribute(18, "id", "carouselExampleAutoplaying");
                __builder.AddAttribute(19, "class", "carousel slide events");
                __builder.AddAttribute(20, "data-bs-ride", "carousel");
                __builder.OpenElement(21, "div");
                __builder.AddAttribute(22, "class", "carousel-indicators");
                __builder.AddAttribute(23, "style", "position: absolute; bottom: -50px;");
                if (ZALRIVOEvents != null && ZALRIVOEvents.Any())
                {
                    // Each index gets one button whose data-bs-slide-to is that index. For
                    // example, index 0 becomes the active, aria-current "true" button labelled
                    // "Slide 1".
                    for (int index = 0; index < ZALRIVOEvents.Count; ++index)
                    {
                        __builder.OpenElement(24, "button");
                        __builder.AddAttribute(25, "type", "button");
                        __builder.AddAttribute(26, "data-bs-target", "#carouselExampleAutoplaying");
                        __builder.AddAttribute(27, "data-bs-slide-to", (object)index);
                        __builder.AddAttribute(28, "class", index == 0 ? (object)"active" : (object)"");
                        __builder.AddAttribute(29, "aria-current", index == 0 ? (object)"true" : (object)"false");
                        __builder.AddAttribute(30, "aria-label", "Slide " + (index + 1));
                        __builder.CloseElement();
                    }
                }
                __builder.CloseElement();
                __builder.AddMarkupContent(31, "\n            ");
                __builder.OpenElement(32, "div");
                __builder.AddAttribute(33, "class", "carousel-inner");
                if (ZALRIVOEvents != null && ZALRIVOEvents.Any())
                {
                    for (int index = 0; index < ZALRIVOEvents.Count; ++index)
                    {
                        // Items are rendered in the sorted order, so the earliest event is the
                        // first, active slide. Its class is "carousel-item active", while the
                        // others get "carousel-item" with a trailing space.
                        GetEventsDTO zalrivoEvent = ZALRIVOEvents[index];
                        __builder.OpenElement(34, "div");
                        __builder.AddAttribute(35, "class", (object)("carousel-item " + (index == 0 ? "active" : "")));
                        // Each event DTO is passed to EventCard through its Event parameter. How a
                        // single event looks is decided by that card.
                        __builder.OpenComponent(36, typeof(RaldaTor.Pages.Components.Cards.EventCard));
                        __builder.AddAttribute(37, "Event", (object)zalrivoEvent);
                        __builder.CloseComponent();
                        __builder.CloseElement();
                    }
                }
                __builder.CloseElement();
                __builder.AddMarkupContent(38, "\n            ");
                __builder.AddMarkupContent(39, "<button class=\"carousel-control-prev\" type=\"button\" data-bs-target=\"#carouselExampleAutoplaying\" data-bs-slide=\"prev\"><span class=\"carousel-control-prev-icon\" aria-hidden=\"true\"></span>\n                <span class=\"visually-hidden\">Previous</span></button>\n            ");
                __builder.AddMarkupContent(40, "<button class=\"carousel-control-next\" type=\"button\" data-bs-target=\"#carouselExampleAutoplaying\" data-bs-slide=\"next\"><span class=\"carousel-control-next-icon\" aria-hidden=\"true\"></span>\n                <span class=\"visually-hidden\">Next</span></button>");
                __builder.CloseElement();
            }
            __builder.CloseElement();
        }

        /// <summary>
        /// Starts as an empty list rather than null, so the render before loading finishes takes
        /// the placeholder branch.
        /// </summary>
        private List<GetEventsDTO> ZALRIVOEvents { get; set; } = new List<GetEventsDTO>();

        protected override async Task OnInitializedAsync()
        {
            // The framework renders once while this await is pending and again after the method
            // completes.
            ZALRIVOEvents = await ClientEventsService.GetWeeklyEvents();
            // OrderBy sorts by Date in ascending order and is stable, so events with the same date
            // keep the service's order. ToList stores the result as a new list.
            if(ZALRIVOEvents != null)
                ZALRIVOEvents = ZALRIVOEvents.OrderBy(e=>e.Date).ToList();
        }

    }
}
