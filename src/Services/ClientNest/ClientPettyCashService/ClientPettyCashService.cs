/*
 * Wraps the petty cash endpoints: adding an entry, reading a total, and listing or searching
 * entries in pages. AddPettyCash is the only member that uses the navigation manager. It sends the
 * user to "all-petty-cash" together with a snackbar message, both after a success and after a
 * failed status.
 */
using Microsoft.AspNetCore.Components;
using RaldaTor.Shared.DTOs.PettyCashDTO;
using RaldaTor.Shared.Response;
using RaldaTor.Utilities;
using System.Globalization;
using System.Net.Http.Json;

namespace RaldaTor.Services.ClientNest.ClientPettyCashService
{
    public class ClientPettyCashService : IClientPettyCashService
    {
        private readonly HttpClient _http;
        private readonly NavigationManager _navigationManager;
        private readonly ModifiedSnackBar _modifiedSnackBar;

        public ClientPettyCashService(HttpClient http, NavigationManager navigationManager, ModifiedSnackBar modifiedSnackBar)
        {
            _http = http;
            _navigationManager = navigationManager;
            _modifiedSnackBar = modifiedSnackBar;
        }

        /// <summary>
        /// A success status with a zero reply returns 0 with neither a message nor navigation,
        /// unlike the other two outcomes.
        /// </summary>
        public async Task<int> AddPettyCash(CreatePettyCash payload)
        {
            var result = await _http.PostAsJsonAsync("api/pettycash/add-petty-cash", payload);

            if (result.IsSuccessStatusCode)
            {
                var response = await result.Content.ReadFromJsonAsync<int>();

                if (response == 0)
                {
                    return 0;
                }

                _modifiedSnackBar.ShowMessage("Petty Cash Added Successfully", MudBlazor.Severity.Success);
                _navigationManager.NavigateTo("all-petty-cash");

                return response;
            }

            _modifiedSnackBar.ShowMessage("Failed to Add Petty Cash", MudBlazor.Severity.Error);
            _navigationManager.NavigateTo("all-petty-cash");
            return 0;
        }

        public async Task<decimal> PettyCashTotal()
        {
            // The total is read as raw text rather than JSON; anything that does not parse as a
            // decimal under the invariant culture yields 0.
            var result = await _http.GetStringAsync("api/pettycash/petty-cash-total");

            // NumberStyles.Number accepts a sign, a decimal point and thousands separators, so
            // "1,234.50" parses to 1234.50. Text wrapped in quotes, such as a JSON string, does
            // not parse and yields 0.
            if (decimal.TryParse(result, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal total))
            {
                return total;
            }

            return 0;
        }

        public async Task<PaginatedTableResponse<GetPettyCash>> GetAllPettyCashPaginated(GetPaginatedDTO payload)
        {
            // Only Take and Skip are sent. A JSON null body falls back to an empty table, while a
            // non-success status makes GetFromJsonAsync throw.
            var result = await _http.GetFromJsonAsync<PaginatedTableResponse<GetPettyCash>>($"api/pettycash/all-petty-cash-paginated?Take={payload.Take}&Skip={payload.Skip}");

            if (result is not null)
            {
                return result;
            }

            return new PaginatedTableResponse<GetPettyCash>();
        }

        public async Task<PaginatedTableResponse<GetPettyCash>> SearchPettyCash(GetPaginatedDTO payload)
        {
            // The search text goes into the query unchanged, and no Take or Skip is sent with it.
            var result = await _http.GetFromJsonAsync<PaginatedTableResponse<GetPettyCash>>($"api/pettycash/search-petty-cash?SearchValue=" + payload.SearchValue);

            if (result is not null)
            {
                return result;
            }

            return new PaginatedTableResponse<GetPettyCash>();
        }
    }
}
