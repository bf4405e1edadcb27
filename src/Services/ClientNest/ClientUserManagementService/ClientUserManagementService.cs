/*
 * Reads paged and searched user tables from the usermanagement API and enables or disables
 * accounts by id with bodiless PUT requests. Both reads put the payload's Take, Skip and UserRole
 * into the query string and return an empty table when the body deserializes to null. Both account
 * calls read an int from a success response.
 */
using RaldaTor.Shared.DTOs.UserManagementDTO;
using RaldaTor.Shared.Response;
using RaldaTor.Utilities;
using System.Net.Http.Json;

namespace RaldaTor.Services.ClientNest.ClientUserManagementService
{
    /// <summary>
    /// Client wrapper over the user-management API. The lists are filtered by UserRole when the
    /// caller sets one; enable and disable return 0 on failure and show a snackbar otherwise.
    /// </summary>
    public class ClientUserManagementService : IClientUserManagementService
    {
        private readonly HttpClient _http;
        private readonly ModifiedSnackBar _modifiedSnackBar;

        public ClientUserManagementService(HttpClient http, ModifiedSnackBar modifiedSnackBar)
        {
            _http = http;
            _modifiedSnackBar = modifiedSnackBar;
        }

        public async Task<PaginatedTableResponse<GetUsersDTO>> GetAllUsersPaginated(GetPaginatedDTO payload)
        {
            var result = await _http.GetFromJsonAsync<PaginatedTableResponse<GetUsersDTO>>($"api/usermanagement/all-users-paginated?Take={payload.Take}&Skip={payload.Skip}&UserRole={payload.UserRole}");
            return result != null ? result : new PaginatedTableResponse<GetUsersDTO>();
        }

        public async Task<PaginatedTableResponse<GetUsersDTO>> SearchUser(GetPaginatedDTO payload)
        {
            // A null SearchValue is sent as an empty value. Escaping keeps a search such as "a&b"
            // in one parameter instead of splitting the query string.
            var result = await _http.GetFromJsonAsync<PaginatedTableResponse<GetUsersDTO>>($"api/usermanagement/search-user?SearchValue={Uri.EscapeDataString(payload.SearchValue ?? string.Empty)}&Take={payload.Take}&Skip={payload.Skip}&UserRole={payload.UserRole}");
            return result != null ? result : new PaginatedTableResponse<GetUsersDTO>();
        }

        public async Task<int> EnableAccount(Guid userId)
        {
            // Passing null content sends a PUT with no body, so the id in the route is all the
            // server gets.
            var response = await _http.PutAsync($"api/usermanagement/enable-account/{userId}", null);
            if (response.IsSuccessStatusCode)
            {
                var result = await response.Content.ReadFromJsonAsync<int>();
                // A success status carrying 0 returns with no snackbar. The caller sees 0 both
                // here and on a failing status, but only the failing status shows the error
                // message.
                if (result == 0)
                {
                    return 0;
                }
                _modifiedSnackBar.ShowMessage("User Successfully Enabled", MudBlazor.Severity.Success);
                return result;
            }
            _modifiedSnackBar.ShowMessage("Failed to Enable User", MudBlazor.Severity.Error);
            return 0;
        }

        /// <summary>
        /// This repeats EnableAccount step for step, with only the route and messages changed, so
        /// keep the two in step when changing either.
        /// </summary>
        public async Task<int> DisableAccount(Guid userId)
        {
            var response = await _http.PutAsync($"api/usermanagement/disable-account/{userId}", null);
            if (response.IsSuccessStatusCode)
            {
                var result = await response.Content.ReadFromJsonAsync<int>();
                if (result == 0)
                {
                    return 0;
                }
                _modifiedSnackBar.ShowMessage("User Successfully Disabled", MudBlazor.Severity.Success);
                return result;
            }
            _modifiedSnackBar.ShowMessage("Failed to Disable User", MudBlazor.Severity.Error);
            return 0;
        }
    }
}
