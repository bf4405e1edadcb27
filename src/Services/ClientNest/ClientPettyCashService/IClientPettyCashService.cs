/*
 * Declares petty cash calls: add an entry, read a decimal total with no arguments, and list or
 * search entries page by page.
 */
using RaldaTor.Shared.DTOs.PettyCashDTO;
using RaldaTor.Shared.Response;
using System.Threading.Tasks;

namespace RaldaTor.Services.ClientNest.ClientPettyCashService
{
    public interface IClientPettyCashService
    {
        Task<int> AddPettyCash(CreatePettyCash payload);
        Task<decimal> PettyCashTotal();
        Task<PaginatedTableResponse<GetPettyCash>> GetAllPettyCashPaginated(GetPaginatedDTO payload);
        Task<PaginatedTableResponse<GetPettyCash>> SearchPettyCash(GetPaginatedDTO payload);
    }
}
