/*
 * Wraps the API's availed-services endpoints. Two methods page through or search a business's
 * availed services using the BizId carried in the payload. A third fetches one service's output
 * for the business whose id is kept in local storage under "BizId". Each call is a single GET
 * whose JSON body is deserialized, with an empty page or null returned when the body is JSON null.
 */
using Blazored.LocalStorage;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;
using static RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.ZALRIVOServiceDTO;
using RaldaTor.Shared.Response;
using System.Net.Http.Json;

namespace RaldaTor.Services.ClientRaldaTor.ClientAvailedServiceServices;

public class ClientAvailedServicesService : IClientAvailedServicesService
{
    private readonly HttpClient _http;
    private readonly ILocalStorageService _localStorageService;

    public ClientAvailedServicesService(HttpClient http, ILocalStorageService localStorageService)
    {
        _http = http;
        _localStorageService = localStorageService;
    }
    public async Task<PaginatedTableResponse<GetAvailedServicesDTO>> GetAllASPaginated(GetZALRIVOPaginatedDTO payload)
    {
        // The business id, page size and offset come straight from the caller's payload, and local
        // storage is not read here.
        var output = await _http.GetFromJsonAsync<PaginatedTableResponse<GetAvailedServicesDTO>>($"api/availedservices/availed-services?BizId={payload.BizId}&Take={payload.Take}&Skip={payload.Skip}");

        if (output != default)
        {
            return output;
        }
        return new PaginatedTableResponse<GetAvailedServicesDTO>();
    }
    public async Task<PaginatedTableResponse<GetAvailedServicesDTO>> SearchAvailedService(GetZALRIVOPaginatedDTO payload)
    {
        var output = await _http.GetFromJsonAsync<PaginatedTableResponse<GetAvailedServicesDTO>>($"api/availedservices/search-availed-service?BizId={payload.BizId}&Take={payload.Take}&Skip={payload.Skip}&SearchValue={Uri.EscapeDataString(payload.SearchValue ?? string.Empty)}");

        if (output != default)
        {
            return output;
        }
        return new PaginatedTableResponse<GetAvailedServicesDTO>();
    }
    public async Task<GetZALRIVOServiceOutput> GetZALRIVOAvailedServiceOutput(GetServiceOutputPayload payload)
    {
        var bizIdStr = await _localStorageService.GetItemAsync<string>("BizId");
        // If the stored value is missing or not an integer, TryParse leaves bizId at 0 and the
        // request is sent with BizId=0. The caller's payload object is overwritten either way.
        int.TryParse(bizIdStr, out int bizId);
        payload.BizId = bizId;

        var output = await _http.GetFromJsonAsync<GetZALRIVOServiceOutput>($"api/availedservices/availed-service-output?ServiceName={payload.ServiceName}&BizId={payload.BizId}");

        if (output != default)
        {
            return output;
        }
        return null;
    }
}
