/*
 * Wraps the purchase-order delivery endpoints, using relative URLs resolved against the injected
 * HttpClient. The read methods (details, paged list, search) return the deserialized payload, or
 * an empty table when the body is null. The one write, SetDelivery, also shows a success or error
 * message through the shared snackbar. GetApprovalStatusCounts is built on
 * GetAllDeliveryPaginated, running it once per delivery state to gather four totals.
 */
using RaldaTor.Shared.DTOs.PaymentCycleDTO.PODeliveryDTO;
using RaldaTor.Shared.Enum;
using RaldaTor.Shared.Response;
using RaldaTor.Utilities;
using System.Net.Http.Json;

namespace RaldaTor.Services.ClientNest.ClientPODeliveryService
{
    public class ClientPODeliveryService : IClientPODeliveryService
    {
        private readonly HttpClient _http;
        private readonly ModifiedSnackBar _modifiedSnackBar;

        public ClientPODeliveryService(HttpClient http, ModifiedSnackBar modifiedSnackBar)
        {
            _http = http;
            _modifiedSnackBar = modifiedSnackBar;
        }

        /// <summary>
        /// Each of the four requests copies Take and Skip from the caller, so with Take=10 and
        /// Skip=20 every count query asks for the same page; only the DeliveryStatus filter differs
        /// between them.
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

            GetPaginatedDTO prepShipmentRequest = new GetPaginatedDTO
            {
                Take = request.Take,
                Skip = request.Skip,
                Status = request.Status,
                DeliveryStatus = DeliveryStatus.PrepShipment
            };

            GetPaginatedDTO inTransitRequest = new GetPaginatedDTO
            {
                Take = request.Take,
                Skip = request.Skip,
                Status = request.Status,
                DeliveryStatus = DeliveryStatus.InTransit
            };

            GetPaginatedDTO arrivedRequest = new GetPaginatedDTO
            {
                Take = request.Take,
                Skip = request.Skip,
                Status = request.Status,
                DeliveryStatus = DeliveryStatus.Arrived
            };

            // The four calls are awaited one after another, so this costs four sequential round
            // trips, and each keeps only the Count of its response, not its rows.
            // GetAllDeliveryPaginated puts only Take, Skip and DeliveryStatus into the query
            // string.
            int allCount = (await GetAllDeliveryPaginated(AllRequest)).Count;
            int prepShipmentCount = (await GetAllDeliveryPaginated(prepShipmentRequest)).Count;
            int inTransitCount = (await GetAllDeliveryPaginated(inTransitRequest)).Count;
            int arrivedCount = (await GetAllDeliveryPaginated(arrivedRequest)).Count;

            return new PaginatedCountsResponse
            {
                AllCount = allCount,
                PrepShipmentCount = prepShipmentCount,
                InTransitCount = inTransitCount,
                ArrivedCount = arrivedCount
            };
        }

        public async Task<GetPODeliveryDTO> GetDeliveryDetails(int id)
        {
            // GetAsync is used rather than GetFromJsonAsync so that a 404 can become null instead
            // of an exception.
            var result = await _http.GetAsync($"api/podelivery/get-delivery-details?id={id}");

            if (result.StatusCode == System.Net.HttpStatusCode.NotFound)
            {
                return null;
            }

            // Any other status, including other error codes, goes straight on to deserializing the
            // body.
            return await result.Content.ReadFromJsonAsync<GetPODeliveryDTO>();
        }

        public async Task<PaginatedTableResponse<GetPODeliveryDTO>> GetAllDeliveryPaginated(GetPaginatedDTO payload)
        {
            // GetFromJsonAsync throws on a non-success status, so the fallback below only covers a
            // body that deserializes to null. A null DeliveryStatus is interpolated as an empty
            // string, giving "DeliveryStatus=" with no value.
            var result = await _http.GetFromJsonAsync<PaginatedTableResponse<GetPODeliveryDTO>>($"api/podelivery/all-delivery-paginated?Take={payload.Take}&Skip={payload.Skip}" +
                    $"&DeliveryStatus={payload.DeliveryStatus}");

            if (result is not null)
            {
                return result;
            }

            return new PaginatedTableResponse<GetPODeliveryDTO>();
        }

        public async Task<PaginatedTableResponse<GetPODeliveryDTO>> SearchDelivery(GetPaginatedDTO payload)
        {
            var result = await _http.GetFromJsonAsync<PaginatedTableResponse<GetPODeliveryDTO>>($"api/podelivery/search-delivery?SearchValue=" + payload.SearchValue);

            if (result is not null)
            {
                return result;
            }

            return new PaginatedTableResponse<GetPODeliveryDTO>();
        }

        public async Task<int> SetDelivery(int id, SetDeliveryDTO payload)
        {
            var result = await _http.PutAsJsonAsync($"api/podelivery/set-delivery/{id}", payload);

            if (result.IsSuccessStatusCode)
            {
                // A zero from the server is returned without any snackbar message, so callers
                // should read 0 as "not updated" in both failure paths.
                var response = await result.Content.ReadFromJsonAsync<int>();

                if (response == 0)
                {
                    return 0;
                }

                _modifiedSnackBar.ShowMessage("Delivery Updated Successfully", MudBlazor.Severity.Success);

                return response;
            }
            else
            {
                _modifiedSnackBar.ShowMessage("Delivery Failed, Something went wrong.", MudBlazor.Severity.Error);
                return 0;
            }
        }
    }
}
