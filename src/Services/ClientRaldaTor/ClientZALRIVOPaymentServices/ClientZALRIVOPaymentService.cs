/*
 * Client calls for business payments. Create and update send a DTO and return the server's integer
 * result. Listing, searching and counting read the business id from local storage under "BizId",
 * and listing and searching write it into the request. A JSON null body turns into an empty page
 * for the list and search calls, and into null for the counts.
 */
using Blazored.LocalStorage;
using RaldaTor.Shared.DTOs.ZALRIVOPaymentDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;
using RaldaTor.Shared.Response;
using System.Net.Http.Json;

namespace RaldaTor.Services.ClientRaldaTor.ClientZALRIVOPaymentServices;
public class ClientZALRIVOPaymentService : IClientZALRIVOPaymentService
{
    private readonly HttpClient _httpClient;
    private readonly ILocalStorageService _localStorageService;

    public ClientZALRIVOPaymentService(HttpClient httpClient, ILocalStorageService localStorageService)
    {
        _httpClient = httpClient;
        _localStorageService = localStorageService;
    }

    public async Task<int> CreatePayment(CreatePaymentDTO paymentRequest)
    {
        var response = await _httpClient.PostAsJsonAsync("api/sbcpayment/create-payment", paymentRequest);
        // The integer body is read without checking the status code.
        var result = await response.Content.ReadFromJsonAsync<int>();
        return result;
    }

    public async Task<int> UpdatePayment(UpdatePaymentDTO paymentRequest)
    {
        var response = await _httpClient.PutAsJsonAsync("api/sbcpayment/update-payment", paymentRequest);

        if (response != default)
        {
            var output = await response.Content.ReadFromJsonAsync<int>();
            return output;
        }
        return 3;
    }

    public async Task<PaginatedTableResponse<GetAllPaymentsDTO>> GetAllPayments(GetZALRIVOPaginatedDTO payload)
    {
        var bizIdStr = await _localStorageService.GetItemAsync<string>("BizId");
        int bizId = 0;

        // With no stored value bizId stays 0, and a stored value is parsed with int.Parse.
        if (bizIdStr != null)
        {
            bizId = int.Parse(bizIdStr);
        }
        // The caller's payload is overwritten, so the BizId it came with is never sent.
        payload.BizId = bizId;

        // Only this call sends ApprovalStatus, while SearchPayment filters by the search text
        // alone.
        var output = await _httpClient.GetFromJsonAsync<PaginatedTableResponse<GetAllPaymentsDTO>>($"api/sbcpayment/get-payments?BizId={payload.BizId}&Take={payload.Take}&Skip={payload.Skip}&ApprovalStatus={payload.ApprovalStatus}");
        if (output != default)
        {
            return output;
        }
        return new PaginatedTableResponse<GetAllPaymentsDTO>();
    }
    public async Task<PaginatedTableResponse<GetAllPaymentsDTO>> SearchPayment(GetZALRIVOPaginatedDTO payload)
    {
        var bizIdStr = await _localStorageService.GetItemAsync<string>("BizId");
        // Unlike GetAllPayments, this uses TryParse, so a non-numeric stored value also yields 0.
        int.TryParse(bizIdStr, out int bizId);
        payload.BizId = bizId;

        var output = await _httpClient.GetFromJsonAsync<PaginatedTableResponse<GetAllPaymentsDTO>>($"api/sbcpayment/search-payment?BizId={payload.BizId}&Take={payload.Take}&Skip={payload.Skip}&SearchValue={Uri.EscapeDataString(payload.SearchValue ?? string.Empty)}");
        if (output != default)
        {
            return output;
        }
        return new PaginatedTableResponse<GetAllPaymentsDTO>();
    }

    public async Task<PaginatedCountsResponse> GetZALRIVOPaymentCounts()
    {
        var bizIdStr = await _localStorageService.GetItemAsync<string>("BizId");
        int bizId = 0;

        if (bizIdStr != null)
        {
            bizId = int.Parse(bizIdStr);
        }

        // The business id goes in the route, not the query string.
        var result = await _httpClient.GetFromJsonAsync<PaginatedCountsResponse>($"api/sbcpayment/paginated-counts/{bizId}");

        if (result != default)
        {
            return result;
        }
        return null;
    }
}
