/*
 * Web push subscription as a browser reports it: the endpoint URL plus the P256dh and Auth keys.
 */
namespace RaldaTor.Shared.DTOs.NotifSubscriptionDTO;

public class NotifSubscriptionDTO
{
    public string? Url { get; set; }
    public string? P256dh { get; set; }
    public string? Auth { get; set; }
}
