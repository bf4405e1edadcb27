/*
 * Declares one call that creates a notification subscription, taking and returning
 * NotifSubscriptionDTO.
 */
using RaldaTor.Shared.DTOs.NotifSubscriptionDTO;
using RaldaTor.Shared.Response;
using System.Threading.Tasks;

namespace RaldaTor.Services.ClientNest.ClientNotificationSubservice
{
    public interface IClientNotificationSubservice
    {
        Task<NotifSubscriptionDTO> CreateSubscription(NotifSubscriptionDTO subscription);
    }
}
