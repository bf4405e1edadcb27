/*
 * Fetches event lists from the events API over the injected HttpClient. The weekly call yields
 * data only on a 200 response, and the full-list call lets the client's JSON helper handle the
 * request and reading the body.
 */
using RaldaTor.Services.ClientEventsService;
using RaldaTor.Shared.DTOs.EventsDTO;
using System.Net;
using System.Net.Http.Json;

namespace RaldaTor.Services.ClientEventsService
{
    public class ClientZALRIVOEventsService : IClientZALRIVOEventsService
    {
        private readonly HttpClient _httpClient;

        public ClientZALRIVOEventsService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<List<GetEventsDTO>> GetWeeklyEvents()
        {
            var req = await _httpClient.GetAsync($"api/sbcevents/get-weekly-events");

            if (req.StatusCode == HttpStatusCode.OK)
                return await req.Content.ReadFromJsonAsync<List<GetEventsDTO>>();
            // Any status other than 200, including other 2xx codes, ends here and gives the caller
            // null despite the non-nullable return type.
            return null!;
        }

        /// <summary>
        /// GetFromJsonAsync throws HttpRequestException on a non-success status instead of
        /// returning null.
        /// </summary>
        public async Task<List<GetEventsDTO>> GetAllEvents()
            => await _httpClient.GetFromJsonAsync<List<GetEventsDTO>>("api/sbcevents/get-all-events");
    }
}
