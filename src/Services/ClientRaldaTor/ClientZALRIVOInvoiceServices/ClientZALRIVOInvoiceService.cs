/*
 * Reads a business's invoices from the API: one invoice by id, a page of invoices, and a search
 * over them. Every method takes the business id from local storage rather than from its arguments.
 * Each returns the deserialized body without substituting a default, so a JSON null body reaches
 * the caller as null.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components.Forms;
using RaldaTor.Shared.DTOs.ZALRIVOInvoiceDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;
using RaldaTor.Shared.Response;
using System.Net.Http.Json;

namespace RaldaTor.Services.ClientRaldaTor.ClientZALRIVOInvoiceServices;
public class ClientZALRIVOInvoiceService : IClientZALRIVOInvoiceService
{
    private readonly HttpClient _httpClient;
    private readonly ILocalStorageService _localStorageService;

    public ClientZALRIVOInvoiceService(HttpClient httpClient, ILocalStorageService localStorageService)
    {
        _httpClient = httpClient;
        _localStorageService = localStorageService;
    }

    public async Task<GetZALRIVOInvoiceDTO> GetZALRIVOInvoice(int InvoiceId)
    {
        // A missing or non-numeric stored id falls back to 0.
        int.TryParse(await _localStorageService.GetItemAsync<string>("BizId"), out int bizId);
        var result = await _httpClient.GetFromJsonAsync<GetZALRIVOInvoiceDTO>($"api/sbcinvoice/get-invoice?BizId={bizId}&InvoiceId={InvoiceId}");
        return result;
    }
    public async Task<PaginatedTableResponse<GetAllZALRIVOInvoiceDTO>> GetAllZALRIVOInvoice(GetZALRIVOPaginatedDTO request)
    {
        int.TryParse(await _localStorageService.GetItemAsync<string>("BizId"), out int bizId);
        // Only Skip and Take are taken from the request, and its BizId is not used.
        var result = await _httpClient.GetFromJsonAsync<PaginatedTableResponse<GetAllZALRIVOInvoiceDTO>>($"api/sbcinvoice/get-paginated-invoice?BizId={bizId}&Skip={request.Skip}&Take={request.Take}");
        return result;
    }

    public async Task<PaginatedTableResponse<GetAllZALRIVOInvoiceDTO>> SearchInvoice(GetZALRIVOPaginatedDTO request)
    {
        int.TryParse(await _localStorageService.GetItemAsStringAsync("BizId"), out int bizId);
        // The search text is escaped for the query, with null sent as an empty value.
        var result = await _httpClient.GetFromJsonAsync<PaginatedTableResponse<GetAllZALRIVOInvoiceDTO>>($"api/sbcinvoice/search-invoice?BizId={bizId}&Skip={request.Skip}&Take={request.Take}&SearchValue={Uri.EscapeDataString(request.SearchValue ?? string.Empty)}");
        return result;
    }
}
