/*
 * Sends brand create, update, lookup, paging and search requests over the injected HttpClient and
 * turns the replies into typed results. Create and update read an integer from a successful reply
 * and treat zero as a silent failure. Any other value shows a success snackbar and moves to the
 * brand list, and an HTTP error shows an error snackbar and also moves there. Lookup maps 404 to
 * null, and paging and search fall back to an empty response object when the body deserializes to
 * null.
 */
using Microsoft.AspNetCore.Components;
using RaldaTor.Shared.DTOs.MasterProductDTO;
using RaldaTor.Shared.Models.Products;
using RaldaTor.Shared.Response;
using RaldaTor.Utilities;
using System.Net.Http.Json;

namespace RaldaTor.Services.ClientNest.ClientProductBrandService
{
    public class ClientProductBrandService : IClientProductBrandService
    {
        private readonly HttpClient _http;
        private readonly NavigationManager _navigationManager;
        private readonly ModifiedSnackBar _modifiedSnackBar;

        /// <summary>
        /// All three dependencies are injected, and the snackbar and navigation manager are used
        /// only by create and update.
        /// </summary>
        public ClientProductBrandService(HttpClient http, NavigationManager navigationManager, ModifiedSnackBar modifiedSnackBar)
        {
            _http = http;
            _navigationManager = navigationManager;
            _modifiedSnackBar = modifiedSnackBar;
        }

        public async Task<int> CreateProductBrand(CreateProductBrandDTO payload)
        {
            var result = await _http.PostAsJsonAsync("api/productbrand/add-brand", payload);
            if (result.IsSuccessStatusCode)
            {
                var response = await result.Content.ReadFromJsonAsync<int>();
                // A successful status with a zero body returns quietly, with no message and no
                // navigation, so the caller stays on the current page and must handle the zero
                // itself.
                if (response == 0)
                {
                    return 0;
                }
                else
                {
                    _modifiedSnackBar.ShowMessage("Brand Created Successfully", MudBlazor.Severity.Success);
                    // Passing false leaves forceLoad off, so the router switches pages without
                    // reloading the app.
                    _navigationManager.NavigateTo("all-brands", false);
                    return response;
                }
            }
            else
            {
                // A non-success status still navigates to the list, so the user leaves the form
                // even though nothing was saved.
                _modifiedSnackBar.ShowMessage("Failed to Create Brand", MudBlazor.Severity.Error);
                _navigationManager.NavigateTo("all-brands", false);
                return 0;
            }
        }

        public async Task<ProductBrand?> GetSingleProductBrand(int id)
        {
            var result = await _http.GetAsync($"api/productbrand/{id}");
            // Only 404 maps to null, and any other status goes on to ReadFromJsonAsync, whose
            // result then depends on the body.
            if (result.StatusCode == System.Net.HttpStatusCode.NotFound)
            {
                return null;
            }
            return await result.Content.ReadFromJsonAsync<ProductBrand>();
        }

        public async Task<int> UpdateProductBrand(int id, CreateProductBrandDTO payload)
        {
            var result = await _http.PutAsJsonAsync($"api/productbrand/update-brand/{id}", payload);
            if (result.IsSuccessStatusCode)
            {
                var response = await result.Content.ReadFromJsonAsync<int>();
                if (response == 0)
                {
                    return 0;
                }
                else
                {
                    _modifiedSnackBar.ShowMessage("Brand Updated Successfully", MudBlazor.Severity.Success);
                    _navigationManager.NavigateTo("all-brands", false);
                    return response;
                }
            }
            else
            {
                _modifiedSnackBar.ShowMessage("Failed to Update Brand", MudBlazor.Severity.Error);
                _navigationManager.NavigateTo("all-brands", false);
                return 0;
            }
        }

        public async Task<PaginatedTableResponse<ProductBrand>> GetAllProductBrandPaginated(GetPaginatedDTO payload)
        {
            // GetFromJsonAsync throws HttpRequestException on a non-success status, so the ??
            // new() covers only a null body.
            return await _http.GetFromJsonAsync<PaginatedTableResponse<ProductBrand>>($"api/productbrand/all-brand-paginated?Take={payload.Take}&Skip={payload.Skip}") ?? new();
        }

        public async Task<PaginatedTableResponse<ProductBrand>> SearchProductBrand(GetPaginatedDTO payload)
        {
            // Escaping keeps characters such as & or spaces from breaking the query, so "a&b" is
            // sent as a%26b, and a null search value is sent as an empty one.
            return await _http.GetFromJsonAsync<PaginatedTableResponse<ProductBrand>>("api/productbrand/search-brand?SearchValue=" + Uri.EscapeDataString(payload.SearchValue ?? string.Empty)) ?? new();
        }
    }
}
