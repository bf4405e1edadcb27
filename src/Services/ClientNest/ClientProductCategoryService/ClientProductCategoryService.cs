/*
 * Sends category create, update, single-read, paged-list and search requests to the
 * productcategory API through the injected HttpClient. Create and update both pass their started
 * request to Send, which reads the returned int, may show a snackbar and then moves to the
 * category list. The reads return the deserialized body, or an empty table when that body
 * deserializes to null.
 */
using Microsoft.AspNetCore.Components;
using RaldaTor.Shared.DTOs.MasterProductDTO;
using RaldaTor.Shared.Models.Products;
using RaldaTor.Shared.Response;
using RaldaTor.Utilities;
using System.Net.Http.Json;

namespace RaldaTor.Services.ClientNest.ClientProductCategoryService
{
    /// <summary>
    /// Calls the product category endpoints, as ClientProductBrandService does for brands.
    /// </summary>
    public class ClientProductCategoryService : IClientProductCategoryService
    {
        private readonly HttpClient _http;
        private readonly NavigationManager _navigationManager;
        private readonly ModifiedSnackBar _modifiedSnackBar;

        public ClientProductCategoryService(HttpClient http, NavigationManager navigationManager, ModifiedSnackBar modifiedSnackBar)
        {
            _http = http;
            _navigationManager = navigationManager;
            _modifiedSnackBar = modifiedSnackBar;
        }

        public async Task<int> CreateProductCategory(CreateProductCategoryDTO payload)
            => await Send(_http.PostAsJsonAsync("api/productcategory/add-category", payload), "Category Created Successfully", "Failed to Create Category");

        public async Task<int> UpdateProductCategory(int id, CreateProductCategoryDTO payload)
            => await Send(_http.PutAsJsonAsync($"api/productcategory/update-category/{id}", payload), "Category Updated Successfully", "Failed to Update Category");

        public async Task<ProductCategory?> GetSingleProductCategory(int id)
        {
            // Only a 404 is turned into null; any other failing status is not checked here and
            // goes on to ReadFromJsonAsync.
            var result = await _http.GetAsync($"api/productcategory/{id}");
            if (result.StatusCode == System.Net.HttpStatusCode.NotFound)
            {
                return null;
            }
            return await result.Content.ReadFromJsonAsync<ProductCategory>();
        }

        public async Task<PaginatedTableResponse<ProductCategory>> GetAllProductCategoryPaginated(GetPaginatedDTO payload)
            => await _http.GetFromJsonAsync<PaginatedTableResponse<ProductCategory>>($"api/productcategory/all-category-paginated?Take={payload.Take}&Skip={payload.Skip}") ?? new();

        /// <summary>
        /// Only SearchValue goes into the query here. A null value is sent as an empty string, and
        /// escaping keeps characters such as &amp; or spaces inside that one parameter.
        /// </summary>
        public async Task<PaginatedTableResponse<ProductCategory>> SearchProductCategory(GetPaginatedDTO payload)
            => await _http.GetFromJsonAsync<PaginatedTableResponse<ProductCategory>>("api/productcategory/search-category?SearchValue=" + Uri.EscapeDataString(payload.SearchValue ?? string.Empty)) ?? new();

        /// <summary>
        /// The caller has already started the request; Send only awaits it, so the HTTP call runs
        /// even if Send later fails.
        /// </summary>
        private async Task<int> Send(Task<HttpResponseMessage> request, string success, string failure)
        {
            var result = await request;
            // A failing status never reads the body and counts as 0.
            var response = result.IsSuccessStatusCode ? await result.Content.ReadFromJsonAsync<int>() : 0;
            // The snackbar is shown unless a success status carries 0. For example, 200 with 5
            // shows the success message, 200 with 0 shows nothing, and a 500 shows the failure
            // message.
            if (!result.IsSuccessStatusCode || response != 0)
                _modifiedSnackBar.ShowMessage(response != 0 ? success : failure, response != 0 ? MudBlazor.Severity.Success : MudBlazor.Severity.Error);
            // This runs after every call, success or not, so a failed save also leaves the form
            // for all-categories. Passing false navigates inside the app without a full page
            // reload.
            _navigationManager.NavigateTo("all-categories", false);
            return response;
        }
    }
}
