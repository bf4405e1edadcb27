/*
 * Declares the client calls for master products: brand and category lists kept in shared
 * properties, a single product that may come back null, create, update, inventory update, enable
 * and disable calls returning an int, and paged or searched product tables.
 */
using RaldaTor.Shared.DTOs.MasterProductDTO;
using RaldaTor.Shared.Models.Products;
using RaldaTor.Shared.Response;

namespace RaldaTor.Services.ClientNest.ClientMasterProductService
{
    /// <summary>
    /// GetAllBrands and GetAllCategories fill getBrands and getCategories, which the product
    /// form reads for its drop-downs.
    /// </summary>
    public interface IClientMasterProductService
    {
        List<ProductBrand> getBrands { get; set; }
        List<ProductCategory> getCategories { get; set; }
        Task GetAllBrands();
        Task GetAllCategories();
        Task<GetMasterProduct?> GetSingleMasterProduct(int id);
        Task<int> CreateMasterProduct(CreateMasterProduct payload);
        /// <summary>
        /// These two overloads share a name and an id parameter, so the payload's static type alone
        /// decides the target: a CreateMasterProduct reaches this one and an UpdateMasterProduct
        /// the next.
        /// </summary>
        Task<int> UpdateMasterProduct(int id, CreateMasterProduct payload);
        Task<int> UpdateMasterProduct(int id, UpdateMasterProduct payload);
        Task<int> UpdateMasterInventory(int id, UpdateMasterInventory payload);
        Task<int> EnableProduct(int id);
        Task<int> DisableProduct(int id);
        Task<PaginatedTableResponse<GetMasterProduct>> GetAllProductPaginated(GetPaginatedDTO payload);
        Task<PaginatedTableResponse<GetMasterProduct>> SearchProduct(GetPaginatedDTO payload);
    }
}
