/*
 * Sends a new notification subscription to the server as JSON and returns the subscription the
 * server sends back, or null when the call does not succeed.
 */
using RaldaTor.Shared.DTOs.NotifSubscriptionDTO;
using System.Net.Http.Json;

namespace RaldaTor.Services.ClientNest.ClientNotificationSubservice
{
    public class ClientNotificationSubservice : IClientNotificationSubservice
    {
        private readonly HttpClient _http;

        public ClientNotificationSubservice(HttpClient http)
        {
            _http = http;
        }

        /// <summary>
        /// Callers get null both for a non-success status and for a JSON body of null, so they
        /// cannot tell those two cases apart.
        /// </summary>
        public async Task<NotifSubscriptionDTO> CreateSubscription(NotifSubscriptionDTO subscription)
        {
            var result = await _http.PostAsJsonAsync("api/NotificationSub/create-subscription", subscription);

            if (result.IsSuccessStatusCode)
            {
                var response = await result.Content.ReadFromJsonAsync<NotifSubscriptionDTO>();

                if (response is null)
                {
                    return null;
                }

                return response;
            }
            return null;
        }
    }
}
