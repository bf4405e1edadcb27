/*
 * Client-side wrapper for the appointment endpoints: fetching free slots for a date, booking an
 * appointment, and paging or searching a business's appointments. A successful booking is the one
 * call with side effects. It stores the returned business name, image and id in local storage
 * under "SelectedBiz", "BizImg" and "BizId", which other services read back, and keeps the
 * returned access token in the public Token property.
 */
using Blazored.LocalStorage;
using RaldaTor.Client.Response;
using RaldaTor.Response;
using RaldaTor.Services.ClientBusinessService;
using RaldaTor.Shared.DTOs.AppoinmentDTO;
using RaldaTor.Shared.DTOs.BizDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;
using RaldaTor.Shared.Response;
using System.Globalization;
using System.Net.Http.Json;

namespace RaldaTor.Services.ClientRaldaTor.ClientZALRIVOAppointmentSevices;

public class ClientAppointmentService : IClientAppointmentService
{
    private readonly HttpClient _httpClient;
    private readonly ILocalStorageService _localStorageService;
    private readonly IClientBusinessServices _bizService;

    /// <summary>
    /// Holds the access token from the last successful booking, and SetToken writes it.
    /// </summary>
    public Token Token { get; set; } = new Token();
    public ClientAppointmentService(HttpClient httpClient, ILocalStorageService localStorageService, IClientBusinessServices bizServices)
    {
        _httpClient = httpClient;
        _localStorageService = localStorageService;
        _bizService = bizServices;
    }

    public async Task<List<GetSlotsDTO>> GetAvailableSlots(DateTime requestDate)
    {
        // requestDate is formatted with the invariant culture, so its text does not follow the current
        // culture.
        var result = await _httpClient.GetAsync($"api/appointment/get-slots?Date={requestDate.ToString(CultureInfo.InvariantCulture)}");

        // Checking the status here, instead of using GetFromJsonAsync, makes a failed request
        // return null rather than raise an exception.
        if (!result.IsSuccessStatusCode)
        {
            return null;
        }
        return await result.Content.ReadFromJsonAsync<List<GetSlotsDTO>>();
    }
    public async Task<AppointmentResponse> AddAppointment(CreateAppointmentDTO appointment)
    {
        var result = new AppointmentResponse();

        var response = await _httpClient.PostAsJsonAsync("api/appointment/add-appointment", appointment);
     
        // The body is deserialized before the status is checked, so the caller also gets the
        // server's response on a failed booking.
        result = await response.Content.ReadFromJsonAsync<AppointmentResponse>();

        if (response.IsSuccessStatusCode)
        {
            // A null name or image becomes an empty string before being stored as a string in
            // local storage.
            result.BizResponse.BusinessName ??= string.Empty;
            result.BizResponse.CompanyImage ??= string.Empty;
            await _localStorageService.SetItemAsStringAsync("SelectedBiz", result.BizResponse.BusinessName);
            await _localStorageService.SetItemAsStringAsync("BizImg", result.BizResponse.CompanyImage);
            await _localStorageService.SetItemAsStringAsync("BizId", result.BizResponse.Id.ToString());
            SetToken(result.AccessToken);

        }
        return result;
    }
    public async Task<PaginatedTableResponse<GetAppointmentDTO>> GetAllAppointments(GetZALRIVOPaginatedDTO payload)
    {
        var output = await _httpClient.GetFromJsonAsync<PaginatedTableResponse<GetAppointmentDTO>>($"api/appointment/get-appointments?BizId={payload.BizId}&Take={payload.Take}&Skip={payload.Skip}");
        if (output != default)
        {
            return output;
        }
        return new PaginatedTableResponse<GetAppointmentDTO>();
    }
    public async Task<PaginatedTableResponse<GetAppointmentDTO>> SearchAppointments(GetZALRIVOPaginatedDTO payload)
    {
        // EscapeDataString keeps the search text from breaking the query, so "a&b" is sent as
        // "a%26b", and a null search value becomes an empty one.
        var output = await _httpClient.GetFromJsonAsync<PaginatedTableResponse<GetAppointmentDTO>>($"api/appointment/search-appointment?BizId={payload.BizId}&Take={payload.Take}&Skip={payload.Skip}&SearchValue={Uri.EscapeDataString(payload.SearchValue ?? string.Empty)}");
        if (output != default)
        {
            return output;
        }
        return new PaginatedTableResponse<GetAppointmentDTO>();
    }

    private string SetToken(string token)
    {
        // The token is stored even when null, and only the returned "success" or "failed" text
        // reflects that.
        Token.value = token;
        if (token != null)
            return "success";
        return "failed";
    }
}
