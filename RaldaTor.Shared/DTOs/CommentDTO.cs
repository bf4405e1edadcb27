/*
 * Two read shapes for comments. One is tied to an availed service by id; the other carries only
 * the message, date and sender. Sender ids are Guids, like user ids.
 */
namespace RaldaTor.Shared.DTOs.CommentDTO;

public class GetCommentDTO
{
    public DateTime? DateCreated { get; set; }
    public string Message { get; set; } = string.Empty;
    public Guid SenderId { get; set; }
    public int UserAvailedServiceId { get; set; }
}

public class GetCommentsDTO
{
    public string CommentMessage { get; set; } = string.Empty;
    public DateTime? DateCreated { get; set; }
    public Guid SenderId { get; set; }
}
