/*
 * Appointment reply: an access token, an optional business and optional status text.
 */
using RaldaTor.Shared.DTOs.BizDTO;

namespace RaldaTor.Response;

public class AppointmentResponse
{
    public string AccessToken { get; set; } = string.Empty;
    public GetBizDTO? BizResponse { get; set; }
    public string? Status { get; set; }
}
