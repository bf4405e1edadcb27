/*
 * Sends company profile requests to the api/companyprofile endpoints and turns their plain-text
 * integer replies into return values. A status update also shows a snackbar.
 */
using MudBlazor;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;
using System.Net.Http.Json;

namespace RaldaTor.Services.ClientRaldaTor;

public class ClientCompanyProfileService : IClientCompanyProfileService
{
    private readonly HttpClient _httpClient;
    private readonly ISnackbar _snackbar;

    public ClientCompanyProfileService(HttpClient httpClient, ISnackbar snackbar)
    {
        _httpClient = httpClient;
        _snackbar = snackbar;
    }

    public async Task<int> CreateCompanyProfile(CreateCompanyProfileDTO request)
    {
        var response = await _httpClient.PostAsJsonAsync("api/companyprofile/create-company-profile", request);
        // The integer comes from the response body whatever the HTTP status is. A body that is not
        // an integer makes int.Parse throw FormatException.
        var statusCode = await response.Content.ReadAsStringAsync();
        return int.Parse(statusCode);

    }

    public async Task<GetCProfileDTO?> GeneratedCProfile(int bizId)
    {
       // GetFromJsonAsync throws HttpRequestException on a non-success status, and a JSON null
       // body yields null.
       var result = await _httpClient.GetFromJsonAsync<GetCProfileDTO?>($"api/companyprofile/generated-company-profile/{bizId}");
        if (result is null)
            return null;

        return result;

    }

    public async Task<int> UpdateStatus(UpdateStatusDTO request)
    {
        var response = await _httpClient.PutAsJsonAsync("api/companyprofile", request);

        var statusCode = await response.Content.ReadAsStringAsync();

        var result = int.Parse(statusCode);

        // 1 maps to Success, 0 to Warning, and any other value, for example -1, to Error. The
        // message below is shown in every case.
        var severity = result switch
        {
            1 => Severity.Success,
            0 => Severity.Warning,
            _ => Severity.Error,
        };

        _snackbar.Add($"{request.ServiceName} is now {request.Status}", severity);
        return result;
    }
}
