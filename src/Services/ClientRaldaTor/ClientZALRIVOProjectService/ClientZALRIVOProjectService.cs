/*
 * Calls the api/sbcproject endpoints to load a user's availed project and to post comments on it,
 * and reports failures through a snackbar. The business id used for project lookups comes from
 * browser local storage, not from the caller.
 */
using Blazored.LocalStorage;
using MudBlazor;
using System.Net.Http.Json;

using RaldaTor.Utilities;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.ZALRIVOCoreDTO;

namespace RaldaTor.Services.ClientRaldaTor.ClientZALRIVOProjectService;

public class ClientZALRIVOProjectService : IClientZALRIVOProjectService
{
    private readonly HttpClient _httpClient;
    private readonly ModifiedSnackBar _modifiedSnackbar;
    private readonly ILocalStorageService _localStorageService;
    private readonly ModifiedSnackBar _modifiedSnackBar;

    public ClientZALRIVOProjectService(
        HttpClient httpClient,
        ModifiedSnackBar modifiedSnackbar,
        ILocalStorageService localStorageService,
        ModifiedSnackBar modifiedSnackBar)
    {
        _httpClient = httpClient;
        _modifiedSnackbar = modifiedSnackbar;
        _localStorageService = localStorageService;
        _modifiedSnackBar = modifiedSnackBar;
    }

    public async Task<GetProjectAvailedDTO> GetProjectAvailed(int UserAvailedId)
    {
        // If BizId is missing or not a number, TryParse leaves businessId at 0, and the request
        // still goes out with BusinessId=0.
        _ = int.TryParse(await _localStorageService.GetItemAsStringAsync("BizId"), out int businessId);

        var response = await _httpClient.GetFromJsonAsync<GetProjectAvailedDTO>($"api/sbcproject/availed?BusinessId={businessId}&AvailedId={UserAvailedId}");
        if (response != null)
        {
            return response;
        }
        else
        {
            _modifiedSnackBar.ShowMessage("Failed to Get CORE", Severity.Error);
            return null;
        }
    }

    public async Task<int> CreateComment(int AvailedId, string Comment)
    {
        // The comment travels in the query string, escaped so that "a b&c" becomes a%20b%26c, and
        // a null comment is sent as empty. AvailedId is also posted as the JSON body.
        var response = await _httpClient.PostAsJsonAsync($"api/sbcproject/create-comment?AvailedId={AvailedId}&Comment={Uri.EscapeDataString(Comment ?? string.Empty)}", AvailedId);

        if (response.IsSuccessStatusCode)
        {
            var result = await response.Content.ReadFromJsonAsync<int>();
            // Any reply other than 1 shows an error but is still returned to the caller. A
            // non-success status returns 0 instead.
            if (result != 1)
            {
                _modifiedSnackbar.ShowMessage("Request failed!", Severity.Error);
            }
            return result;
        }
        else
        {
            _modifiedSnackbar.ShowMessage("Request failed!", Severity.Error);
            return 0;
        }
    }

  
}
