/*
 * Declares product brand calls that return the ProductBrand model itself rather than a Get DTO.
 * They fetch by id, create, update by id, and list or search page by page.
 */
using RaldaTor.Shared.DTOs.BranchDTO;
using RaldaTor.Shared.DTOs.MasterProductDTO;
using RaldaTor.Shared.Models.Products;
using RaldaTor.Shared.Response;
using System.Threading.Tasks;

namespace RaldaTor.Services.ClientNest.ClientProductBrandService
{
    public interface IClientProductBrandService
    {
        Task<ProductBrand> GetSingleProductBrand(int id);

        Task<int> CreateProductBrand(CreateProductBrandDTO payload);

        /// <summary>
        /// Update reuses CreateProductBrandDTO, with the brand to change given by the separate id.
        /// </summary>
        Task<int> UpdateProductBrand(int id, CreateProductBrandDTO payload);

        Task<PaginatedTableResponse<ProductBrand>> GetAllProductBrandPaginated(GetPaginatedDTO payload);

        Task<PaginatedTableResponse<ProductBrand>> SearchProductBrand(GetPaginatedDTO payload);
    }
}
