namespace RaldaTor.Shared.DTOs.NotifSubscriptionDTO;

public class NotifSubscriptionDTO
{
}
