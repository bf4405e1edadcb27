/*
 * Declares ZALRIVO payment calls: create and update, each with its own DTO type, paged listing and
 * search, and a count query.
 */
using RaldaTor.Shared.DTOs.ZALRIVOPaymentDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;
using RaldaTor.Shared.Response;

namespace RaldaTor.Services.ClientRaldaTor.ClientZALRIVOPaymentServices
{
    public interface IClientZALRIVOPaymentService
    {
        Task<int> CreatePayment(CreatePaymentDTO paymentRequest);
        Task<int> UpdatePayment(UpdatePaymentDTO paymentRequest);
        Task<PaginatedTableResponse<GetAllPaymentsDTO>> GetAllPayments(GetZALRIVOPaginatedDTO payload);
        Task<PaginatedTableResponse<GetAllPaymentsDTO>> SearchPayment(GetZALRIVOPaginatedDTO payload);
        /// <summary>
        /// This count call takes no arguments at all, unlike the paged list calls.
        /// </summary>
        Task<PaginatedCountsResponse> GetZALRIVOPaymentCounts();
    }
}
