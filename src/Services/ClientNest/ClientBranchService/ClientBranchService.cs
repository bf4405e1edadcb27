/*
 * Calls the branch API to create an extra branch for a user and to fetch branches as paged or
 * searched tables. The result of creating a branch is shown to the user through ModifiedSnackBar.
 */
using RaldaTor.Shared.DTOs.AuthDTO;
using RaldaTor.Shared.DTOs.BranchDTO;
using RaldaTor.Shared.Response;
using RaldaTor.Utilities;
using System.Net.Http.Json;

namespace RaldaTor.Services.ClientNest.ClientBranchService
{
    public class ClientBranchService : IClientBranchService
    {
        private readonly HttpClient _http;
        private readonly ModifiedSnackBar _modifiedSnackBar;
        public ClientBranchService(HttpClient http, ModifiedSnackBar modifiedSnackBar)
        {
            _http = http;
            _modifiedSnackBar = modifiedSnackBar;
        }


        /// <summary>
        /// Returns the value the server sends back as an int, or 0 on any failure. A success status
        /// whose body is 0 returns quietly with no message, while any non-success status shows the
        /// name-in-use error whatever the actual cause.
        /// </summary>
        public async  Task<int> AddMoreFranchiseBranch(Guid userId, CreateBranchDTO payload)
        {
            var response = await _http.PostAsJsonAsync($"api/branch/add-more-branch/{userId}", payload);

            if(response.IsSuccessStatusCode)
            {
                var result = await response.Content.ReadFromJsonAsync<int>();

                if (result == 0)
                {
                    return 0;
                }
                _modifiedSnackBar.ShowMessage("Branch Created Successfully", MudBlazor.Severity.Success);
                return result;
            }

            _modifiedSnackBar.ShowMessage("Branch Name is already in use.", MudBlazor.Severity.Error);
            return 0;
        }

        public async Task<PaginatedTableResponse<GetBranchDTO>> GetAllBranchesPaginated(GetPaginatedDTO payload)
        {
            // GetFromJsonAsync throws on a non-success status, so only a JSON null body reaches
            // the empty-response fallback below.
            var response = await _http.GetFromJsonAsync<PaginatedTableResponse<GetBranchDTO>>($"api/branch/all-branch-paginated?Take={payload.Take}&Skip={payload.Skip}");

            if (response is not null)
            {
                return response;
            }
            return new PaginatedTableResponse<GetBranchDTO>();
        }

        public async Task<PaginatedTableResponse<GetBranchDTO>> SearchBranch(GetPaginatedDTO payload)
        {

            // Only SearchValue is sent, escaped so that spaces and symbols survive the query
            // string. A null SearchValue becomes an empty search, and Take and Skip from the
            // payload are not passed.
            var response = await _http.GetFromJsonAsync<PaginatedTableResponse<GetBranchDTO>>($"api/branch/search-branch?SearchValue={Uri.EscapeDataString(payload.SearchValue ?? string.Empty)}");

            if (response is not null)
            {
                return response;
            }
            return new PaginatedTableResponse<GetBranchDTO>();
        }
    }
}
