/*
 * Declares purchase-order delivery calls: status counts, details by id, paged listing and search
 * of GetPODeliveryDTO rows, and setting a delivery.
 */
using RaldaTor.Shared.DTOs.PaymentCycleDTO.PODeliveryDTO;
using RaldaTor.Shared.Response;
using System.Threading.Tasks;

namespace RaldaTor.Services.ClientNest.ClientPODeliveryService
{
    public interface IClientPODeliveryService
    {
        Task<PaginatedCountsResponse> GetApprovalStatusCounts(GetPaginatedDTO request);
        Task<GetPODeliveryDTO> GetDeliveryDetails(int id);
        Task<PaginatedTableResponse<GetPODeliveryDTO>> GetAllDeliveryPaginated(GetPaginatedDTO payload);
        Task<PaginatedTableResponse<GetPODeliveryDTO>> SearchDelivery(GetPaginatedDTO payload);
        /// <summary>
        /// The target id and its SetDeliveryDTO are passed as separate arguments, and the result is
        /// an int.
        /// </summary>
        Task<int> SetDelivery(int id, SetDeliveryDTO payload);
    }
}
