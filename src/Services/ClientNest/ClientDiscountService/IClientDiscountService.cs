/*
 * Declares discount calls: fetch one by int id, create and update with the same CreateDiscountDTO,
 * page or search through GetPaginatedDTO, and enable or disable by id.
 */
using RaldaTor.Shared.DTOs.DiscountDTO;
using RaldaTor.Shared.Response;
using System.Threading.Tasks;

namespace RaldaTor.Services.ClientNest.ClientDiscountService
{
    public interface IClientDiscountService
    {
        Task<GetDiscountDTO> GetSingleDiscount(int id);
        Task<int> CreateDiscount(CreateDiscountDTO payload);
        Task<int> UpdateDiscount(int id, CreateDiscountDTO payload);
        Task<PaginatedTableResponse<GetDiscountDTO>> GetAllDiscountPaginated(GetPaginatedDTO payload);
        Task<PaginatedTableResponse<GetDiscountDTO>> SearchDiscount(GetPaginatedDTO payload);
        Task<int> EnableDiscount(int id);
        Task<int> DisableDiscount(int id);
    }
}
