/*
 * Loads all events from the injected client events service once, when the component initialises,
 * and sorts them by date with the earliest first. It renders them as a titled, scrollable card of
 * Event components. Each event sits in its own chip whose AOS zoom-in delay grows by 200 ms per
 * item, so the list appears in a staggered sequence. Until the load finishes, and whenever the
 * list is null or empty, a no-events message is shown instead.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using RaldaTor.Shared.DTOs.EventsDTO;
using RaldaTor.Services.ClientEventsService;

namespace RaldaTor.AuthPages.Components.CardContainer.DbCards
{
    public class EventsListCard : ComponentBase
    {
        /// <summary>
        /// Up to 1280px wide, the holder lays chips out in a row with fixed widths: 350px, then
        /// 250px at 600px and below. Its scrollbar is hidden while it still scrolls.
        /// </summary>
        private const string Styles = "<style>\n    .event-container {\n        width: inherit;\n        display: flex;\n        flex-direction: column;\n        align-items: center;\n        justify-content: flex-start;\n        height: 80vh;\n        gap: 5px;\n        padding: 5px;\n        background-color: rgba(10, 87, 224, 0.04);\n        backdrop-filter: blur(5px);\n        border-radius: 40px;\n        border: 2px solid #b5ccf5;\n        overflow: hidden;\n    }\n    .event-holder{\n        height: 100%;\n        width: 100%;\n        overflow: scroll;\n        border-radius: 0 0 30px 30px;\n        scrollbar-width: none;\n        scrollbar-color: transparent transparent !important;\n    }\n\n    .event-chip {\n        padding: 5px 7px;\n        border-radius: 5px;\n        background-color: #ceddf8;\n        width: 100%;\n        transition: .3s ease-in-out;\n    }\n\n    .event-photo{\n        transition: .3s ease;\n        height: 100%;\n    }\n    .event-chip:hover {\n        background-color: #9dbbf2;\n    }\n\n    .event-chip:hover .event-photo {\n        transform: scale(1.2);\n    }\n\n    .divider {\n        height: 1px;\n        width: 100%;\n        background-color: #b5ccf5;\n    }\n\n    @media screen and (max-width: 1280px) {\n        .event-container {\n            height: 100%;\n        }\n\n        .event-holder {\n            width: 100%;\n            flex-direction: row !important;\n        }\n\n        .event-chip {\n            width: 350px;\n        }\n    }\n\n    @media screen and (max-width: 600px) {\n        .event-holder {\n            width: fit-content;\n        }\n\n        .event-chip {\n            width: 250px;\n        }\n    }\n\n    @media screen and (max-width: 500px) {\n        .event-container {\n            border-radius: 15px;\n        }\n\n        .event-holder {\n            border-radius: 0 0 15px 15px;\n        }\n    }\n</style>\n\n\n";

        [Inject] private IClientZALRIVOEventsService eventService { get; set; }
        /// <summary>
        /// This is public but not a parameter: it starts as an empty list and is replaced by the
        /// loaded, sorted list.
        /// </summary>
        public List<GetEventsDTO> Events { get; set; } = new();

        protected override async Task OnInitializedAsync()
        {
            // If this await does not complete at once, Blazor renders with the empty initial list,
            // showing the no-events message, and renders again once the service returns.
            Events = await eventService.GetAllEvents();
            // OrderBy is ascending and stable, so events that share a date keep the order the
            // service returned them in.
            Events = Events.OrderBy(e => e.Date).ToList();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, Styles);
            builder.OpenComponent<MudCard>(1);
            builder.AddComponentParameter(2, "Class", "event-container");
            builder.AddComponentParameter(3, "Elevation", 0);
            builder.AddComponentParameter(4, "data-aos", "fade-up");
            builder.AddAttribute(5, "ChildContent", (RenderFragment)RenderCardContent);
            builder.CloseComponent();
        }

        private void RenderCardContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudText>(6);
            builder.AddComponentParameter(7, "Class", "fw-bold text-black");
            builder.AddComponentParameter(8, "Style", "font-size: 23px !important; padding-bottom: 5px; justify-self: center;");
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(title => title.AddContent(10, "ZALRIVO Events")));
            builder.CloseComponent();
            builder.AddMarkupContent(11, "\n    ");

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "event-holder d-flex flex-column align-start justify-start gap-1");
            if (Events == null || Events.Count == 0)
            {
                builder.AddMarkupContent(14, "<p>No upcoming events yet.</p>");
            }
            else
            {
                // Stagger in milliseconds: the first chip gets 0, the second 200 and the third
                // 400, growing by 200 for each further item with no upper limit.
                int delay = 0;
                foreach (GetEventsDTO item in Events)
                {
                    // The same sequence numbers are reused on every pass of the loop because they
                    // mark this source position, not the item, so the diff matches chips by their
                    // position in the list.
                    builder.OpenElement(15, "div");
                    builder.AddAttribute(16, "class", "event-chip d-flex justify-start");
                    builder.AddAttribute(17, "data-aos", "zoom-in-up");
                    builder.AddAttribute(18, "data-aos-delay", delay);
                    builder.OpenComponent<Event>(19);
                    builder.AddComponentParameter(20, "Photo", item.ImgUrl);
                    builder.AddComponentParameter(21, "Title", item.Title);
                    // Formats with the current culture as full month name, two-digit day and
                    // four-digit year, so Event receives a ready-made string rather than a date.
                    builder.AddComponentParameter(22, "Date", item.Date.ToString("MMMM dd, yyyy"));
                    builder.AddComponentParameter(23, "Link", item.Link);
                    builder.AddComponentParameter(24, "CSS", "event-photo");
                    builder.AddComponentParameter(25, "Delay", delay);
                    builder.CloseComponent();
                    builder.CloseElement();
                    delay += 200;
                }
            }
            builder.CloseElement();
        }
    }
}
