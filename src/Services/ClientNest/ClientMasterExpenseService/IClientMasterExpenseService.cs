/*
 * Declares expense calls: fetch one, create, and approve or reject by id. Paged listing and search
 * each come in all and pending-only variants returning GetMasterExpenseDTO rows.
 */
using RaldaTor.Shared.DTOs.MasterExpenseDTO;
using RaldaTor.Shared.Response;
using System.Threading.Tasks;

namespace RaldaTor.Services.ClientNest.ClientMasterExpenseService
{
    public interface IClientMasterExpenseService
    {
        Task<GetMasterExpenseDTO> GetSingleExpense(int id);
        Task<int> CreateExpense(CreateMasterExpenseDTO payload);
        Task<int> ApproveExpense(int id);
        Task<int> RejectExpense(int id);
        /// <summary>
        /// Returns per-status counts as a PaginatedCountsResponse, taking the same GetPaginatedDTO
        /// the list calls use.
        /// </summary>
        Task<PaginatedCountsResponse> GetApprovalStatusCounts(GetPaginatedDTO request);
        Task<PaginatedTableResponse<GetMasterExpenseDTO>> GetAllExpensesPaginated(GetPaginatedDTO payload);
        Task<PaginatedTableResponse<GetMasterExpenseDTO>> GetAllPendingExpensesPaginated(GetPaginatedDTO payload);
        Task<PaginatedTableResponse<GetMasterExpenseDTO>> SearchExpenses(GetPaginatedDTO payload);
        Task<PaginatedTableResponse<GetMasterExpenseDTO>> SearchPendingExpenses(GetPaginatedDTO payload);
    }
}
