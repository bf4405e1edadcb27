/*
 * Read model for an event: a date, a Time span, text, an image and a link, and recurrence settings
 * given as a recurrence type plus a weekday.
 */
using RaldaTor.Shared.Enum;

namespace RaldaTor.Shared.DTOs.EventsDTO;

public class GetEventsDTO
{
    public DateTime Date { get; set; }
    public string Description { get; set; } = string.Empty;
    public string ImgUrl { get; set; } = string.Empty;
    public string Link { get; set; } = string.Empty;
    public DayOfWeek RecurrenceDay { get; set; }
    public EventRecurrenceType RecurrenceType { get; set; }
    public TimeSpan Time { get; set; }
    public string Title { get; set; } = string.Empty;
}
