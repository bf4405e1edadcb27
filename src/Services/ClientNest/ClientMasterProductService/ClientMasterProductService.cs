/*
 * Client for the master product API on the app's HttpClient. Brand and category lookups are
 * fetched into two public lists that stay on the instance. Paged reads fall back to an empty
 * response when the body is null. Every write goes through Send, which turns the reply into an int
 * and shows a snackbar.
 */
using RaldaTor.Shared.DTOs.MasterProductDTO;
using RaldaTor.Shared.Models.Products;
using RaldaTor.Shared.Response;
using RaldaTor.Utilities;
using System.Net.Http.Json;

namespace RaldaTor.Services.ClientNest.ClientMasterProductService
{
    /// <summary>
    /// Calls the master product endpoints. Writes show a snackbar notice and return the server's
    /// int, with 0 on failure.
    /// </summary>
    public class ClientMasterProductService : IClientMasterProductService
    {
        private readonly HttpClient _http;
        private readonly ModifiedSnackBar _modifiedSnackBar;

        /// <summary>
        /// Empty until GetAllBrands or GetAllCategories runs. The instance is scoped, so the lists
        /// stay filled for later callers of the same instance.
        /// </summary>
        public List<ProductBrand> getBrands { get; set; } = new();
        public List<ProductCategory> getCategories { get; set; } = new();

        public ClientMasterProductService(HttpClient http, ModifiedSnackBar modifiedSnackBar)
        {
            _http = http;
            _modifiedSnackBar = modifiedSnackBar;
        }

        public async Task GetAllBrands()
            => getBrands = await _http.GetFromJsonAsync<List<ProductBrand>>("api/productbrand/all-brands") ?? new();

        public async Task GetAllCategories()
            => getCategories = await _http.GetFromJsonAsync<List<ProductCategory>>("api/productcategory/all-categories") ?? new();

        public async Task<GetMasterProduct?> GetSingleMasterProduct(int id)
        {
            var result = await _http.GetAsync($"api/masterproduct/{id}");
            // Only 404 maps to null; any other status, errors included, goes on to parse the body
            // as a product.
            if (result.StatusCode == System.Net.HttpStatusCode.NotFound)
            {
                return null;
            }
            return await result.Content.ReadFromJsonAsync<GetMasterProduct>();
        }

        public async Task<int> CreateMasterProduct(CreateMasterProduct payload)
            => await Send(_http.PostAsJsonAsync("api/masterproduct/add-product", payload), "Product Created Successfully", "Failed to Create Product");

        public async Task<int> UpdateMasterProduct(int id, CreateMasterProduct payload)
            => await Send(_http.PutAsJsonAsync($"api/masterproduct/update-product/{id}", payload), "Product Updated Successfully", "Failed to Update Product");

        /// <summary>
        /// Same endpoint as the overload above; the payload type alone picks the overload.
        /// </summary>
        public async Task<int> UpdateMasterProduct(int id, UpdateMasterProduct payload)
            => await Send(_http.PutAsJsonAsync($"api/masterproduct/update-product/{id}", payload), "Product Updated Successfully", "Failed to Update Product");

        public async Task<int> UpdateMasterInventory(int id, UpdateMasterInventory payload)
            => await Send(_http.PutAsJsonAsync($"api/masterproduct/update-inventory/{id}", payload), "Inventory Updated Successfully", "Failed to Update Inventory");

        /// <summary>
        /// A PUT with no body; the id in the path selects the product.
        /// </summary>
        public async Task<int> EnableProduct(int id)
            => await Send(_http.PutAsync($"api/masterproduct/enable-product/{id}", null), "Product Enabled", "Failed to Enable Product");

        public async Task<int> DisableProduct(int id)
            => await Send(_http.PutAsync($"api/masterproduct/disable-product/{id}", null), "Product Disabled", "Failed to Disable Product");

        public async Task<PaginatedTableResponse<GetMasterProduct>> GetAllProductPaginated(GetPaginatedDTO payload)
            => await _http.GetFromJsonAsync<PaginatedTableResponse<GetMasterProduct>>($"api/masterproduct/all-product-paginated?Take={payload.Take}&Skip={payload.Skip}") ?? new();

        public async Task<PaginatedTableResponse<GetMasterProduct>> SearchProduct(GetPaginatedDTO payload)
            => await _http.GetFromJsonAsync<PaginatedTableResponse<GetMasterProduct>>($"api/masterproduct/search-product?Take={payload.Take}&Skip={payload.Skip}&SearchValue=" + Uri.EscapeDataString(payload.SearchValue ?? string.Empty)) ?? new();

        /// <summary>
        /// Receives a request the caller has already started and only awaits it. A non-success
        /// status gives 0 without reading the body, while a success body is read as an int. Only a
        /// value above 0 counts as success, so a 200 reply of 0 shows the failure notice and
        /// returns 0. An exception from the request or from parsing passes through with no
        /// snackbar.
        /// </summary>
        private async Task<int> Send(Task<HttpResponseMessage> request, string success, string failure)
        {
            var result = await request;
            var response = result.IsSuccessStatusCode ? await result.Content.ReadFromJsonAsync<int>() : 0;
            _modifiedSnackBar.ShowMessage(response > 0 ? success : failure, response > 0 ? MudBlazor.Severity.Success : MudBlazor.Severity.Error);
            return response;
        }
    }
}
