/*
 * Declares purchase order calls. They cover status counts, the items of one order, and paged
 * listing and search in all and pending-only variants. They also cover approve, reject and cancel
 * by id.
 */
using RaldaTor.Shared.DTOs.PaymentCycleDTO.PurchaseOrderDTO;
using RaldaTor.Shared.Response;
using System.Threading.Tasks;

namespace RaldaTor.Services.ClientNest.ClientPurchaseOrderService
{
    public interface IClientPurchaseOrderService
    {
        Task<PaginatedCountsResponse> GetApprovalStatusCounts(GetPaginatedDTO request);
        Task<GetOrderDTO> GetPOItems(int orderId);

        Task<PaginatedTableResponse<GetOrderDTO>> GetAllPOPaginated(GetPaginatedDTO payload);
        Task<PaginatedTableResponse<GetOrderDTO>> GetAllPendingPOPaginated(GetPaginatedDTO payload);
        Task<PaginatedTableResponse<GetOrderDTO>> SearchPO(GetPaginatedDTO payload); 
        Task<PaginatedTableResponse<GetOrderDTO>> SearchPendingPO(GetPaginatedDTO payload); 
        Task<int> ApprovePO(int id);
        /// <summary>
        /// Reject and cancel carry a RejectPODTO next to the order id, while approve takes only the
        /// id.
        /// </summary>
        Task<int> RejectPO(int id, RejectPODTO payload);
        Task<int> CancelPO(int id, RejectPODTO payload);
    }
}
