/*
 * Wraps the master-expense API for the client: each method sends one request through the shared
 * HttpClient and turns the reply into an int id, a DTO, a paginated table or a set of counts. The
 * write methods show a MudBlazor snackbar and then move the user with NavigationManager. Expense
 * creation does this only for users whose role claim equals the BranchAccountant name. Approval
 * and rejection always return to the approval list. GetApprovalStatusCounts builds on
 * GetAllExpensesPaginated, calling it once per approval filter. The read methods show no messages
 * and fall back to null or an empty table.
 */
using RaldaTor.Shared.DTOs.MasterExpenseDTO;
using RaldaTor.Shared.Enum;
using RaldaTor.Shared.Response;
using RaldaTor.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using System.Security.Claims;
using System.Net.Http.Json;

namespace RaldaTor.Services.ClientNest.ClientMasterExpenseService
{
    public class ClientMasterExpenseService : IClientMasterExpenseService
    {
        private readonly HttpClient _http;
        private readonly NavigationManager _navigationManager;
        private readonly ModifiedSnackBar _modifiedSnackBar;
        /// <summary>
        /// This is read on every CreateExpense call to find the current user's role claim.
        /// </summary>
        private readonly AuthenticationStateProvider _authStateProvider;


        public ClientMasterExpenseService(HttpClient http, NavigationManager navigationManager, ModifiedSnackBar modifiedSnackBar, AuthenticationStateProvider AuthStateProvider)
        {
            _http = http;
            _navigationManager = navigationManager;
            _modifiedSnackBar = modifiedSnackBar;
            _authStateProvider = AuthStateProvider;

        }


        public async Task<int> CreateExpense(CreateMasterExpenseDTO payload)
        {
            var authState = await _authStateProvider.GetAuthenticationStateAsync();
            // Only the first role claim is used; if there is none, role stays null, the
            // BranchAccountant checks below are false and no navigation happens.
            var roleClaim = authState.User.Claims.FirstOrDefault(claim => claim.Type == ClaimTypes.Role);
            string role = roleClaim?.Value!;
            // The role is resolved before the POST so that one value drives navigation on both the
            // success and the failure branch.
            var response = await _http.PostAsJsonAsync("api/masterexpense/create-expense", payload);

            if (response.IsSuccessStatusCode)
            {
                var result = await response.Content.ReadFromJsonAsync<int>();
                // A zero body on success returns before the snackbar and before any navigation, so
                // the user stays on the current page.
                if (result == 0)
                {
                    return 0;
                }
                _modifiedSnackBar.ShowMessage("Expense Created Successfully", MudBlazor.Severity.Success);

                if (role == UserRole.BranchAccountant.ToString())
                {
                    // Passing false keeps NavigateTo from forcing a full page reload.
                    _navigationManager.NavigateTo("all-expense", false);
                }

                return result;
            }
            else
            {
                _modifiedSnackBar.ShowMessage("Failed to Create Expense", MudBlazor.Severity.Error);

                if (role == UserRole.BranchAccountant.ToString())
                {
                    _navigationManager.NavigateTo("all-expense", false);
                }

                return 0;
            }

        }
        public async Task<GetMasterExpenseDTO> GetSingleExpense(int id)
        {
            var response = await _http.GetAsync($"api/masterexpense/{id}");
            // Only a 404 is turned into null; other statuses go on to parse the body as the DTO.
            if (response.StatusCode == System.Net.HttpStatusCode.NotFound)
            {
                return null;
            }
            var reesult = await response.Content.ReadFromJsonAsync<GetMasterExpenseDTO>();
            return reesult;
        }
        public async Task<int> ApproveExpense(int id)
        {
            var response = await _http.PutAsync($"api/masterexpense/approve-expense/{id}", null);
            if (response.IsSuccessStatusCode)
            {
                var result = await response.Content.ReadFromJsonAsync<int>();
                if (result == 0)
                {
                    return 0;
                }
                _modifiedSnackBar.ShowMessage("Expense Successfully Approved", MudBlazor.Severity.Success);
                // Navigation follows the message on success and on failure alike, except when the
                // body is 0, which returns above without either.
                _navigationManager.NavigateTo("all-expense-approval", false);
                return result;
            }
            else
            {
                _modifiedSnackBar.ShowMessage("Failed to Approve Expense", MudBlazor.Severity.Error);
                _navigationManager.NavigateTo("all-expense-approval", false);
                return 0;
            }

        }
        public async Task<int> RejectExpense(int id)
        {
            // This follows the same flow as ApproveExpense, with the reject route and messages.
            var response = await _http.PutAsync($"api/masterexpense/reject-expense/{id}", null);
            if (response.IsSuccessStatusCode)
            {
                var result = await response.Content.ReadFromJsonAsync<int>();
                if (result == 0)
                {
                    return 0;
                }
                _modifiedSnackBar.ShowMessage("Expense Successfully Rejected", MudBlazor.Severity.Success);
                _navigationManager.NavigateTo("all-expense-approval", false);
                return result;
            }
            else
            {
                _modifiedSnackBar.ShowMessage("Failed to Reject Expense", MudBlazor.Severity.Error);
                _navigationManager.NavigateTo("all-expense-approval", false);
                return 0;
            }
        }

        /// <summary>
        /// Builds four tab counts by running GetAllExpensesPaginated four times. Each copy of the
        /// request keeps Take, Skip and Status and sets only ApprovalStatus: null for all, then
        /// Pending, Approved and Rejected. Each count is the Count of its response. If any call
        /// throws, the whole method throws and no counts are returned.
        /// </summary>
        public async Task<PaginatedCountsResponse> GetApprovalStatusCounts(GetPaginatedDTO request)
        {
            //ApprovalStatus Null
            var allRequest = new GetPaginatedDTO
            {
                Take = request.Take,
                Skip = request.Skip,
                Status = request.Status,
                ApprovalStatus = null
            };

            //ApprovalStatus Pending
            var pendingRequest = new GetPaginatedDTO
            {
                Take = request.Take,
                Skip = request.Skip,
                Status = request.Status,
                ApprovalStatus = ApprovalStatus.Pending

            };
            //ApprovalStatus Approved

            var approvedRequest = new GetPaginatedDTO
            {
                Take = request.Take,
                Skip = request.Skip,
                Status = request.Status,
                ApprovalStatus = ApprovalStatus.Approved

            };
            //ApprovalStatus Rejected
            var rejectedRequest = new GetPaginatedDTO
            {
                Take = request.Take,
                Skip = request.Skip,
                Status = request.Status,
                ApprovalStatus = ApprovalStatus.Rejected

            };
            // The four calls are awaited one after another, so the total time is the sum of four
            // round trips.
            var allResponse = await GetAllExpensesPaginated(allRequest);
            int allCount = allResponse.Count;

            var pendingResponse = await GetAllExpensesPaginated(pendingRequest);
            int pendingCount = pendingResponse.Count;

            var approvedResponse = await GetAllExpensesPaginated(approvedRequest);
            int approvedCount = approvedResponse.Count;

            var rejectedResponse = await GetAllExpensesPaginated(rejectedRequest);
            int rejectedCount = rejectedResponse.Count;

            var response = new PaginatedCountsResponse
            {
                AllCount = allCount,
                PendingCount = pendingCount,
                ApprovedCount = approvedCount,
                RejectedCount = rejectedCount
            };
            return response;

        }

        public async Task<PaginatedTableResponse<GetMasterExpenseDTO>> GetAllExpensesPaginated(GetPaginatedDTO payload)
        {

            // When ApprovalStatus is null it interpolates as an empty string, so the filter goes
            // out as ApprovalStatus= with no value; GetFromJsonAsync throws on a non-success
            // status, leaving the fallback for a JSON null body only.
            var result = await _http.GetFromJsonAsync<PaginatedTableResponse<GetMasterExpenseDTO>>($"api/masterexpense/all-expense-paginated?Take={payload.Take}&Skip={payload.Skip}&Status={payload.Status}&ApprovalStatus={payload.ApprovalStatus}");
            return result != null ? result : new PaginatedTableResponse<GetMasterExpenseDTO>();
        }
        public async Task<PaginatedTableResponse<GetMasterExpenseDTO>> GetAllPendingExpensesPaginated(GetPaginatedDTO payload)
        {

            // Only Take and Skip are sent and the pending filter lies in the route, so Status and
            // ApprovalStatus on the payload are ignored.
            var result = await _http.GetFromJsonAsync<PaginatedTableResponse<GetMasterExpenseDTO>>($"api/masterexpense/all-pending-expense-paginated?Take={payload.Take}&Skip={payload.Skip}");
            return result != null ? result : new PaginatedTableResponse<GetMasterExpenseDTO>();
        }

        public async Task<PaginatedTableResponse<GetMasterExpenseDTO>> SearchExpenses(GetPaginatedDTO payload)
        {

            // The Status query value is taken from payload.ApprovalStatus, and Take and Skip are
            // not sent; a null SearchValue is sent as an empty string.
            var result = await _http.GetFromJsonAsync<PaginatedTableResponse<GetMasterExpenseDTO>>($"api/masterexpense/search-expense?SearchValue={Uri.EscapeDataString(payload.SearchValue ?? string.Empty)}&Status={payload.ApprovalStatus}");
            return result != null ? result : new PaginatedTableResponse<GetMasterExpenseDTO>();
        }

        public async Task<PaginatedTableResponse<GetMasterExpenseDTO>> SearchPendingExpenses(GetPaginatedDTO payload)
        {

            // Only the escaped search text is sent, against the pending-only search route.
            var result = await _http.GetFromJsonAsync<PaginatedTableResponse<GetMasterExpenseDTO>>($"api/masterexpense/search-pending-expense?SearchValue={Uri.EscapeDataString(payload.SearchValue ?? string.Empty)}");
            return result != null ? result : new PaginatedTableResponse<GetMasterExpenseDTO>();
        }
    }
}
