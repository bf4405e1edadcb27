// Stand-in for the back-end's events API: the events come from Data/events.json beside the stub.
using RaldaTor.Shared.DTOs.EventsDTO;
using RaldaTor.Shared.Enum;

namespace RaldaTor.Api;

public static class EventsEndpoints
{
    public static void MapEventsEndpoints(this WebApplication app)
    {
        var events = app.MapGroup("api/sbcevents");

        events.MapGet("get-all-events", (StubData data) => data.Events);

        // This week runs from Sunday to Saturday; a weekly event falls in every week.
        events.MapGet("get-weekly-events", (StubData data) =>
        {
            var weekStart = DateTime.Today.AddDays(-(int)DateTime.Today.DayOfWeek);
            return data.Events.Where(e => e.RecurrenceType == EventRecurrenceType.Weekly
                || (e.Date.Date >= weekStart && e.Date.Date < weekStart.AddDays(7))).ToList();
        });
    }
}

public partial class StubData
{
    public List<GetEventsDTO> Events { get; } = LoadJson<GetEventsDTO>("events.json");
}
