/*
 * Wraps the purchase-order payment endpoints: paged lists and searches over all or only pending
 * payments, single-payment details, and the approve, reject and cancel actions. The list and
 * search methods return the server's table, or an empty one when the body is null. The three
 * actions share one pattern: a nonzero int from the server means success and shows a success
 * snackbar, zero returns silently, and a non-success status shows an error snackbar and returns 0.
 * GetApprovalStatusCounts reuses GetAllPaymentPaginated to tally payments per approval state.
 */
using RaldaTor.Shared.DTOs.PaymentCycleDTO.POPaymentDTO;
using RaldaTor.Shared.DTOs.PaymentCycleDTO.PurchaseOrderDTO;
using RaldaTor.Shared.Enum;
using RaldaTor.Shared.Response;
using RaldaTor.Utilities;
using System.Net.Http.Json;

namespace RaldaTor.Services.ClientNest.ClientPOPaymentService
{
    public class ClientPOPaymentService : IClientPOPaymentService
    {
        private readonly HttpClient _http;
        private readonly ModifiedSnackBar _modifiedSnackBar;

        public ClientPOPaymentService(HttpClient http, ModifiedSnackBar modifiedSnackBar)
        {
            _http = http;
            _modifiedSnackBar = modifiedSnackBar;
        }

        /// <summary>
        /// The four filter objects share the caller's Take, Skip and Status and differ only in
        /// ApprovalStatus: null for all payments, then Pending, Approved and Rejected.
        /// </summary>
        public async Task<PaginatedCountsResponse> GetApprovalStatusCounts(GetPaginatedDTO request)
        {
            GetPaginatedDTO AllRequest = new GetPaginatedDTO
            {
                Take = request.Take,
                Skip = request.Skip,
                Status = request.Status,
                ApprovalStatus = null
            };

            GetPaginatedDTO pendingRequest = new GetPaginatedDTO
            {
                Take = request.Take,
                Skip = request.Skip,
                Status = request.Status,
                ApprovalStatus = ApprovalStatus.Pending
            };

            GetPaginatedDTO approvedRequest = new GetPaginatedDTO
            {
                Take = request.Take,
                Skip = request.Skip,
                Status = request.Status,
                ApprovalStatus = ApprovalStatus.Approved
            };

            GetPaginatedDTO rejectedRequest = new GetPaginatedDTO
            {
                Take = request.Take,
                Skip = request.Skip,
                Status = request.Status,
                ApprovalStatus = ApprovalStatus.Rejected
            };

            // These are awaited in sequence, so the method makes four round trips, and only each
            // response's Count is kept.
            int allCount = (await GetAllPaymentPaginated(AllRequest)).Count;
            int pendingCount = (await GetAllPaymentPaginated(pendingRequest)).Count;
            int approvedCount = (await GetAllPaymentPaginated(approvedRequest)).Count;
            int rejectedCount = (await GetAllPaymentPaginated(rejectedRequest)).Count;

            return new PaginatedCountsResponse
            {
                AllCount = allCount,
                PendingCount = pendingCount,
                ApprovedCount = approvedCount,
                RejectedCount = rejectedCount
            };
        }

        public async Task<GetPOPaymentDTO> GetPaymentDetails(int id)
        {
            // GetAsync is used so that a 404 maps to null; every other status falls through to
            // reading the body as a payment.
            var result = await _http.GetAsync($"api/popayment/get-payment-details?id={id}");

            if (result.StatusCode == System.Net.HttpStatusCode.NotFound)
            {
                return null;
            }

            return await result.Content.ReadFromJsonAsync<GetPOPaymentDTO>();
        }

        public async Task<PaginatedTableResponse<GetPOPaymentDTO>> GetAllPaymentPaginated(GetPaginatedDTO payload)
        {
            // A null ApprovalStatus is interpolated as an empty string, so the all-payments query
            // sends "ApprovalStatus=" with no value, while the pending query ends in
            // "&ApprovalStatus=Pending". GetFromJsonAsync throws on a non-success status, so the
            // empty-table fallback only covers a JSON null body.
            var result = await _http.GetFromJsonAsync<PaginatedTableResponse<GetPOPaymentDTO>>($"api/popayment/all-payment-paginated?Take={payload.Take}&Skip={payload.Skip}" +
                   $"&Status={payload.Status}&ApprovalStatus={payload.ApprovalStatus}");

            if (result is not null)
            {
                return result;
            }

            return new PaginatedTableResponse<GetPOPaymentDTO>();
        }

        public async Task<PaginatedTableResponse<GetPOPaymentDTO>> GetAllPendingPaymentPaginated(GetPaginatedDTO payload)
        {
            // Works like the general list but calls the pending endpoint and sends no
            // ApprovalStatus parameter.
            var result = await _http.GetFromJsonAsync<PaginatedTableResponse<GetPOPaymentDTO>>($"api/popayment/all-pending-payment-paginated?Take={payload.Take}&Skip={payload.Skip}" +
                  $"&Status={payload.Status}");

            if (result is not null)
            {
                return result;
            }

            return new PaginatedTableResponse<GetPOPaymentDTO>();
        }

        public async Task<PaginatedTableResponse<GetPOPaymentDTO>> SearchPayment(GetPaginatedDTO payload)
        {
            // The search text is concatenated straight after SearchValue=, and no paging fields
            // are sent.
            var result = await _http.GetFromJsonAsync<PaginatedTableResponse<GetPOPaymentDTO>>($"api/popayment/search-payment?SearchValue=" + payload.SearchValue);

            if (result is not null)
            {
                return result;
            }

            return new PaginatedTableResponse<GetPOPaymentDTO>();
        }

        public async Task<PaginatedTableResponse<GetPOPaymentDTO>> SearchPendingPayment(GetPaginatedDTO payload)
        {
            var result = await _http.GetFromJsonAsync<PaginatedTableResponse<GetPOPaymentDTO>>($"api/popayment/search-pending-payment?SearchValue=" + payload.SearchValue);

            if (result is not null)
            {
                return result;
            }

            return new PaginatedTableResponse<GetPOPaymentDTO>();
        }

        public async Task<int> ApprovePayment(int id)
        {
            // Approval sends no request body; the id in the path is the whole request.
            var result = await _http.PutAsync($"api/popayment/approve-payment/{id}", null);

            if (result.IsSuccessStatusCode)
            {
                // The server replies with an int. Zero is returned without a message, so the
                // caller sees a failure but the user sees no snackbar.
                var response = await result.Content.ReadFromJsonAsync<int>();

                if (response == 0)
                {
                    return 0;
                }
                _modifiedSnackBar.ShowMessage("Payment Successfully Approved", MudBlazor.Severity.Success);
                return response;
            }

            // This is reached only on a non-success status; an exception thrown by the request
            // itself propagates to the caller instead.
            _modifiedSnackBar.ShowMessage("Failed to Approve Payment", MudBlazor.Severity.Error);
            return 0;
        }

        /// <summary>
        /// RejectPayment and CancelPayment both send a RejectPODTO as the JSON body, with the id in
        /// the path; they differ only in endpoint and messages.
        /// </summary>
        public async Task<int> RejectPayment(int id, RejectPODTO payload)
        {
            var result = await _http.PutAsJsonAsync($"api/popayment/reject-payment/{id}", payload);

            if (result.IsSuccessStatusCode)
            {
                var response = await result.Content.ReadFromJsonAsync<int>();

                if (response == 0)
                {
                    return 0;
                }
                _modifiedSnackBar.ShowMessage("Payment Successfully Rejected", MudBlazor.Severity.Success);
                return response;
            }

            _modifiedSnackBar.ShowMessage("Failed to Reject Payment", MudBlazor.Severity.Error);
            return 0;
        }

        public async Task<int> CancelPayment(int id, RejectPODTO payload)
        {
            var result = await _http.PutAsJsonAsync($"api/popayment/cancel-payment/{id}", payload);

            if (result.IsSuccessStatusCode)
            {
                var response = await result.Content.ReadFromJsonAsync<int>();

                if (response == 0)
                {
                    return 0;
                }
                _modifiedSnackBar.ShowMessage("Payment Successfully Cancelled", MudBlazor.Severity.Success);
                return response;
            }

            _modifiedSnackBar.ShowMessage("Failed to Canceled Payment", MudBlazor.Severity.Error);
            return 0;
        }
    }
}
