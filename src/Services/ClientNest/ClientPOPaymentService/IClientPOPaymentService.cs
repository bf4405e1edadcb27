/*
 * Declares purchase-order payment calls. They cover status counts, details by id, and paged
 * listing and search in all and pending-only variants. They also cover the approve, reject and
 * cancel actions.
 */
using RaldaTor.Shared.DTOs.PaymentCycleDTO.POPaymentDTO;
using RaldaTor.Shared.DTOs.PaymentCycleDTO.PurchaseOrderDTO;
using RaldaTor.Shared.Response;
using System.Threading.Tasks;

namespace RaldaTor.Services.ClientNest.ClientPOPaymentService
{
    public interface IClientPOPaymentService
    {
        Task<PaginatedCountsResponse> GetApprovalStatusCounts(GetPaginatedDTO request);
        Task<GetPOPaymentDTO> GetPaymentDetails(int id);
        Task<PaginatedTableResponse<GetPOPaymentDTO>> GetAllPaymentPaginated(GetPaginatedDTO payload);
        Task<PaginatedTableResponse<GetPOPaymentDTO>> GetAllPendingPaymentPaginated(GetPaginatedDTO payload);
        Task<PaginatedTableResponse<GetPOPaymentDTO>> SearchPayment(GetPaginatedDTO payload);
        Task<PaginatedTableResponse<GetPOPaymentDTO>> SearchPendingPayment(GetPaginatedDTO payload);
        Task<int> ApprovePayment(int id);
        /// <summary>
        /// Reject and cancel both take a RejectPODTO from the purchase-order DTO namespace next to
        /// the id, while approve needs only the id.
        /// </summary>
        Task<int> RejectPayment(int id, RejectPODTO payload);
        Task<int> CancelPayment(int id, RejectPODTO payload);
    }
}
