/*
 * Declares the category calls the client makes: read one category, which may be null, create or
 * update with the same DTO, and fetch a paged or searched table.
 */
using RaldaTor.Shared.DTOs.MasterProductDTO;
using RaldaTor.Shared.Models.Products;
using RaldaTor.Shared.Response;

namespace RaldaTor.Services.ClientNest.ClientProductCategoryService
{
    /// <summary>
    /// The category twin of IClientProductBrandService.
    /// </summary>
    public interface IClientProductCategoryService
    {
        Task<ProductCategory?> GetSingleProductCategory(int id);

        Task<int> CreateProductCategory(CreateProductCategoryDTO payload);

        Task<int> UpdateProductCategory(int id, CreateProductCategoryDTO payload);

        Task<PaginatedTableResponse<ProductCategory>> GetAllProductCategoryPaginated(GetPaginatedDTO payload);

        Task<PaginatedTableResponse<ProductCategory>> SearchProductCategory(GetPaginatedDTO payload);
    }
}
