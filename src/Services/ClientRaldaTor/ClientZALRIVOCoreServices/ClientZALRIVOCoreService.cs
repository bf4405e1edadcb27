/*
 * Client calls for the core service record of a business: reading its output, creating it, and
 * adding a comment to an availed service. The read takes the business id from local storage. The
 * two writes return the integer code from the server and raise a warning or error snackbar for the
 * codes they recognise.
 */
using Blazored.LocalStorage;
using MudBlazor;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.ZALRIVOCoreDTO;
using RaldaTor.Utilities;
using System.Net.Http.Json;

namespace RaldaTor.Services.ClientRaldaTor.ClientZALRIVOCoreServices;
    public class ClientZALRIVOCoreService : IClientZALRIVOCoreService
   {
    private readonly HttpClient _httpClient;
    private readonly ModifiedSnackBar _modifiedSnackbar;
    private readonly ILocalStorageService _localStorageService;

    public ClientZALRIVOCoreService(HttpClient httpClient, ModifiedSnackBar modifiedSnackbar, ILocalStorageService localStorageService)
    {
        _httpClient = httpClient;
        _modifiedSnackbar = modifiedSnackbar;
        _localStorageService = localStorageService;
    }

    public async Task<GetZALRIVOCoreDTO> GetZALRIVOCoreOutput()
    {
        // A missing or non-numeric stored id gives 0, which is then placed in the route.
        int.TryParse(await _localStorageService.GetItemAsStringAsync("BizId"), out int bizId);
        var result = await _httpClient.GetFromJsonAsync<GetZALRIVOCoreDTO>($"api/sbccore/get-zalrivo-core-output/{bizId}");

        if (result == default)
        {
            return null;
        }
        return result;
    }

    public async Task<int> CreateZALRIVOCore(CreateZALRIVOCoreDTO request)
    {
        var response = await _httpClient.PostAsJsonAsync($"api/sbccore/create-zalrivo-core", request);
        var result = await response.Content.ReadFromJsonAsync<int>();

        // Codes 0, 3, 4 and 5 each map to one message, while 1 and any other code (for example 2)
        // show nothing, and the code is returned unchanged.
        if (result != 1)
        {
            if (result == 0)
            {
                _modifiedSnackbar.ShowMessage("Please try to relogin your business first.", Severity.Warning);
            }

            if (result == 3)
            {
                _modifiedSnackbar.ShowMessage("Please make sure to input all the necessary details.", Severity.Warning);
            }

            if (result == 4)
            {
                _modifiedSnackbar.ShowMessage("Failed to save changes.", Severity.Error);
            }

            if (result == 5)
            {
                _modifiedSnackbar.ShowMessage("Failed to avail this service.", Severity.Error);
            }
        }        
        return result;
    }

    public async Task<int> CreateComment(int AvailedId , string Comment)
    {
        // Both values travel in the query string, with the comment escaped and null sent as empty,
        // and AvailedId is also serialized as the JSON body.
        var response = await _httpClient.PostAsJsonAsync($"api/sbccore/create-comment?AvailedId={AvailedId}&Comment={Uri.EscapeDataString(Comment ?? string.Empty)}", AvailedId);

        if (response.IsSuccessStatusCode)
        {
            var result = await response.Content.ReadFromJsonAsync<int>();

            if (result != 1)
                _modifiedSnackbar.ShowMessage("Request failed!", Severity.Error);
            return result;
        }
        // A non-success status returns 0 without reading the body.
        _modifiedSnackbar.ShowMessage("Request failed!", Severity.Error);
        return 0;
    }
}
