/*
 * Sends purchase order listing, search, approval, rejection and cancellation requests over the
 * injected HttpClient. The listing calls build their query string from a GetPaginatedDTO and fall
 * back to an empty response when the body is null. GetApprovalStatusCounts calls GetAllPOPaginated
 * four times to collect a count for each approval filter. Approve, reject and cancel read an
 * integer from a successful reply, treat zero as a silent failure and otherwise raise a snackbar,
 * and they never navigate.
 */
using Microsoft.AspNetCore.Components;
using RaldaTor.Shared.DTOs.PaymentCycleDTO.PurchaseOrderDTO;
using RaldaTor.Shared.Response;
using RaldaTor.Utilities;
using System.Net.Http.Json;

namespace RaldaTor.Services.ClientNest.ClientPurchaseOrderService
{
    public class ClientPurchaseOrderService : IClientPurchaseOrderService
    {
        private readonly HttpClient _http;
        private readonly ModifiedSnackBar _modifiedSnackBar;

        /// <summary>
        /// The snackbar is used only by the approve, reject and cancel methods.
        /// </summary>
        public ClientPurchaseOrderService(HttpClient http, ModifiedSnackBar modifiedSnackBar)
        {
            _http = http;
            _modifiedSnackBar = modifiedSnackBar;
        }

        public async Task<PaginatedCountsResponse> GetApprovalStatusCounts(GetPaginatedDTO request)
        {
            // The four requests copy Take, Skip and Status from the caller and differ only in
            // ApprovalStatus, and the null here is sent as an empty ApprovalStatus parameter.
            var allPORequest = new GetPaginatedDTO()
            {
                Take = request.Take,
                Skip = request.Skip,
                Status = request.Status,
                ApprovalStatus = null
            };
            var pendingPORequest = new GetPaginatedDTO()
            {
                Take = request.Take,
                Skip = request.Skip,
                Status = request.Status,
                ApprovalStatus = Shared.Enum.ApprovalStatus.Pending
            };
            var approvedPORequest = new GetPaginatedDTO()
            {
                Take = request.Take,
                Skip = request.Skip,
                Status = request.Status,
                ApprovalStatus = Shared.Enum.ApprovalStatus.Approved
            };
            var rejectedPORequest = new GetPaginatedDTO()
            {
                Take = request.Take,
                Skip = request.Skip,
                Status = request.Status,
                ApprovalStatus = Shared.Enum.ApprovalStatus.Rejected
            };

            // The four calls are awaited one after another, so the total time is four round trips.
            // If any call throws on a non-success status, the whole method fails.
            var poData = await GetAllPOPaginated(allPORequest);
            var pendingPOData = await GetAllPOPaginated(pendingPORequest);
            var approvedPOData = await GetAllPOPaginated(approvedPORequest);
            var rejectedPOData = await GetAllPOPaginated(rejectedPORequest);

            // Each figure is the Count property of its own response, so only the approval filter
            // separates the four numbers.
            var allCount = poData.Count;
            var pendingCount = pendingPOData.Count;
            var approvedCount = approvedPOData.Count;
            var rejectedCount = rejectedPOData.Count;

            return new PaginatedCountsResponse()
            {
                AllCount = allCount,
                PendingCount = pendingCount,
                ApprovedCount = approvedCount,
                RejectedCount = rejectedCount
            };
        }

        public async Task<GetOrderDTO> GetPOItems(int orderId)
        {
            var result = await _http.GetAsync($"api/purchaseorder/get-po-items?orderId={orderId}");
            // Only 404 yields null, and any other status goes on to deserialization.
            if (result.StatusCode == System.Net.HttpStatusCode.NotFound)
            {
                return null;
            }
            return await result.Content.ReadFromJsonAsync<GetOrderDTO>();
        }

        public async Task<PaginatedTableResponse<GetOrderDTO>> GetAllPOPaginated(GetPaginatedDTO payload)
        {
            // With Take=10, Skip=20 and ApprovalStatus=Pending, the query ends in Skip=20, then
            // Status, then ApprovalStatus=Pending. A null Status or ApprovalStatus becomes an
            // empty value such as "ApprovalStatus=". These values are not escaped, unlike
            // SearchValue.
            return await _http.GetFromJsonAsync<PaginatedTableResponse<GetOrderDTO>>($"api/purchaseorder/all-po-paginated?Take={payload.Take}&Skip={payload.Skip}&Status={payload.Status}&ApprovalStatus={payload.ApprovalStatus}") ?? new();
        }

        public async Task<PaginatedTableResponse<GetOrderDTO>> GetAllPendingPOPaginated(GetPaginatedDTO payload)
        {
            // This has the same query shape as GetAllPOPaginated but targets the pending-list
            // endpoint.
            return await _http.GetFromJsonAsync<PaginatedTableResponse<GetOrderDTO>>($"api/purchaseorder/all-pending-po-paginated?Take={payload.Take}&Skip={payload.Skip}&Status={payload.Status}&ApprovalStatus={payload.ApprovalStatus}") ?? new();
        }

        public async Task<PaginatedTableResponse<GetOrderDTO>> SearchPO(GetPaginatedDTO payload)
        {
            // Only SearchValue is sent, so Take, Skip and the status filters in the payload have
            // no effect. Escaping turns null into an empty value and & into %26.
            return await _http.GetFromJsonAsync<PaginatedTableResponse<GetOrderDTO>>("api/purchaseorder/search-po?SearchValue=" + Uri.EscapeDataString(payload.SearchValue ?? string.Empty)) ?? new();
        }

        public async Task<PaginatedTableResponse<GetOrderDTO>> SearchPendingPO(GetPaginatedDTO payload)
        {
            return await _http.GetFromJsonAsync<PaginatedTableResponse<GetOrderDTO>>("api/purchaseorder/search-pending-po?SearchValue=" + Uri.EscapeDataString(payload.SearchValue ?? string.Empty)) ?? new();
        }

        public async Task<int> ApprovePO(int id)
        {
            // Approval sends no request body, and the id in the route alone identifies the order.
            var result = await _http.PutAsync($"api/purchaseorder/approve-po/{id}", null);
            if (result.IsSuccessStatusCode)
            {
                // A zero body on success returns 0 without a message, which leaves the caller to
                // report it.
                var response = await result.Content.ReadFromJsonAsync<int>();
                if (response == 0)
                {
                    return 0;
                }
                else
                {
                    _modifiedSnackBar.ShowMessage("Order Successfully Approved", MudBlazor.Severity.Success);
                    return response;
                }
            }
            else
            {
                _modifiedSnackBar.ShowMessage("Failed to Approved Order", MudBlazor.Severity.Error);
                return 0;
            }
        }
        public async Task<int> RejectPO(int id, RejectPODTO payload)
        {
            // The RejectPODTO payload is serialized as the JSON body, and the id goes in the
            // route.
            var result = await _http.PutAsJsonAsync($"api/purchaseorder/reject-po/{id}", payload);
            if (result.IsSuccessStatusCode)
            {
                var response = await result.Content.ReadFromJsonAsync<int>();
                if (response == 0)
                {
                    return 0;
                }
                else
                {
                    _modifiedSnackBar.ShowMessage("Order Successfully Rejected", MudBlazor.Severity.Success);
                    return response;
                }
            }
            else
            {
                _modifiedSnackBar.ShowMessage("Failed to Reject Order", MudBlazor.Severity.Error);
                return 0;
            }
        }
        public async Task<int> CancelPO(int id, RejectPODTO payload)
        {
            // Cancel reuses RejectPODTO as its body and handles the reply the same way as reject.
            var result = await _http.PutAsJsonAsync($"api/purchaseorder/cancel-po/{id}", payload);
            if (result.IsSuccessStatusCode)
            {
                var response = await result.Content.ReadFromJsonAsync<int>();
                if (response == 0)
                {
                    return 0;
                }
                else
                {
                    _modifiedSnackBar.ShowMessage("Order Successfully Cancelled", MudBlazor.Severity.Success);
                    return response;
                }
            }
            else
            {
                // An HTTP failure shows the error snackbar and returns 0, which is the same value
                // as a silent zero result, so callers cannot tell the two apart from the return
                // value alone.
                _modifiedSnackBar.ShowMessage("Failed to Cancel Order", MudBlazor.Severity.Error);
                return 0;
            }
        }
    }
}
