/*
 * One timeline entry holding an id, title, description and icon URL.
 */
namespace RaldaTor.Shared.DTOs.BuilderDTO.TimelineDTO;

public class TimelineItemDTO
{
    public string Description { get; set; } = string.Empty;
    public string IconUrl { get; set; } = string.Empty;
    public int Id { get; set; }
    public string Title { get; set; } = string.Empty;
}
