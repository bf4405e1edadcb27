/*
 * Wraps the discount API for the client: each method makes one HTTP call through the injected
 * HttpClient against a relative api/discount route and turns the reply into an int id, a DTO or a
 * paginated table. Create, update, enable and disable share one pattern. On a success status they
 * read an int from the body and, when it is non-zero, show a success snackbar. On any other status
 * they show an error snackbar and return 0. The read methods show no messages and fall back to
 * null or an empty table instead.
 */
using RaldaTor.Shared.DTOs.DiscountDTO;
using RaldaTor.Utilities;
using RaldaTor.Shared.Response;
using System.Net.Http.Json;

namespace RaldaTor.Services.ClientNest.ClientDiscountService
{
    public class ClientDiscountService : IClientDiscountService
    {
        /// <summary>
        /// The routes below are relative, so this client needs a BaseAddress, and the same instance
        /// serves every call in the class.
        /// </summary>
        private readonly HttpClient _http;
        private readonly ModifiedSnackBar _modifiedSnackBar;
        
        public ClientDiscountService(HttpClient http, ModifiedSnackBar modifiedSnackBar)
        {
            _http = http;
            _modifiedSnackBar = modifiedSnackBar;
        }

        public async Task<int> CreateDiscount(CreateDiscountDTO payload)
        {
            
            var response = await _http.PostAsJsonAsync("api/discount/add-discount", payload);
            if (response.IsSuccessStatusCode)
            {
                var result = await response.Content.ReadFromJsonAsync<int>();
                // A success status with a zero body returns 0 without any snackbar, so callers get
                // the same 0 as for an HTTP failure and must read 0 as nothing done.
                if (result == 0)
                {
                    return 0;
                }
                _modifiedSnackBar.ShowMessage("Discount Created Successfully", MudBlazor.Severity.Success);
                return result;
            }
            else
            {
                _modifiedSnackBar.ShowMessage("Failed to Create Discount", MudBlazor.Severity.Error);
                return 0;
            }
        }

        public async Task<int> UpdateDiscount(int id, CreateDiscountDTO payload)
        {
            // The id travels in the route while the body reuses the create DTO; the reply is
            // handled the same way as in CreateDiscount.
            var response = await _http.PutAsJsonAsync($"api/discount/update-discount/{id}", payload);
            if (response.IsSuccessStatusCode)
            {
                var result = await response.Content.ReadFromJsonAsync<int>();
                if (result == 0)
                {
                    return 0;
                }
                _modifiedSnackBar.ShowMessage("Discount Updated Successfully", MudBlazor.Severity.Success);
                return result;
            }
            else
            {
                _modifiedSnackBar.ShowMessage("Failed to Update Discount", MudBlazor.Severity.Error);
                return 0;
            }
        }
        public async Task<GetDiscountDTO> GetSingleDiscount(int id)
        {
            var response = await _http.GetAsync($"api/discount/{id}");
            // Only a 404 is turned into null; any other status, including other errors, falls
            // through and the body is parsed as the DTO.
            if (response.StatusCode == System.Net.HttpStatusCode.NotFound)
            {
                return null;
            }
            var reesult = await response.Content.ReadFromJsonAsync<GetDiscountDTO>();
            return reesult;
        }


        public async Task<PaginatedTableResponse<GetDiscountDTO>> GetAllDiscountPaginated(GetPaginatedDTO payload)
        {

            // GetFromJsonAsync throws on a non-success status, so the empty-table fallback covers
            // only a JSON null body; for example Take=10 with Skip=20 asks for the third page of
            // ten.
            var result = await _http.GetFromJsonAsync<PaginatedTableResponse<GetDiscountDTO>>($"api/discount/all-discount-paginated?Take={payload.Take}&Skip={payload.Skip}");
            
            return result != null ? result : new PaginatedTableResponse<GetDiscountDTO>();
        }

        public async Task<PaginatedTableResponse<GetDiscountDTO>> SearchDiscount(GetPaginatedDTO payload)
        {

            // Only the escaped search text is sent, so Take and Skip on the payload are ignored
            // here; a null SearchValue is sent as an empty value.
            var result = await _http.GetFromJsonAsync<PaginatedTableResponse<GetDiscountDTO>>($"api/discount/search-discount?SearchValue={Uri.EscapeDataString(payload.SearchValue ?? string.Empty)}");
            return result != null ? result : new PaginatedTableResponse<GetDiscountDTO>();
        }
        public async Task<int> EnableDiscount(int id)
        {
            // This is a PUT with no content and the id in the route; enabling and disabling differ
            // only in route and messages.
            var response = await _http.PutAsync($"api/discount/enable-discount/{id}", null);
            if (response.IsSuccessStatusCode)
            {
                var result = await response.Content.ReadFromJsonAsync<int>();
                if (result == 0)
                {
                    return 0;
                }
                _modifiedSnackBar.ShowMessage("Discount Successfully Enabled", MudBlazor.Severity.Success);
                return result;
            }
            else
            {
                _modifiedSnackBar.ShowMessage("Failed to Enable Discount", MudBlazor.Severity.Error);
                return 0;
            }
        }

        public async Task<int> DisableDiscount(int id)
        {
            var response = await _http.PutAsync($"api/discount/disable-discount/{id}", null);
            if (response.IsSuccessStatusCode)
            {
                var result = await response.Content.ReadFromJsonAsync<int>();
                if (result == 0)
                {
                    return 0;
                }
                _modifiedSnackBar.ShowMessage("Discount Successfully Disabled", MudBlazor.Severity.Success);
                return result;
            }
            else
            {
                _modifiedSnackBar.ShowMessage("Failed to Disable Discount", MudBlazor.Severity.Error);
                return 0;
            }
        }

    }
}
