/*
 * Fetches a sales report for a given date status from the branch session API.
 */
using RaldaTor.Shared.DTOs.BranchSessionDTO;
using RaldaTor.Shared.Enum;
using System.Net.Http.Json;

namespace RaldaTor.Services.ClientNest.ClientBranchSessionService
{
    public class ClientBranchSessionService : IClientBranchSessionService
    {
        private readonly HttpClient _http;
        public ClientBranchSessionService(HttpClient http)
        {
            _http = http;
        }


        public async Task<GetBranchSessionDTO> GetSalesDetails(DateStatus? dateStatus)
        {
            // A null dateStatus gives an empty dateStatus= parameter. The status code is not
            // checked, and a JSON null body returns null.
            var response = await _http.GetAsync($"api/branchsession/get-sales-report?dateStatus={dateStatus}");

            var result = await response.Content.ReadFromJsonAsync<GetBranchSessionDTO>();
            return result;
        }
    }
}
