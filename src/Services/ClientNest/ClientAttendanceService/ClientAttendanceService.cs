/*
 * Sends attendance requests to the server over the injected HttpClient and turns the replies into
 * values for the UI. The two write calls send JSON and read back an integer. They show a success
 * or error snackbar, and a zero result is passed back without any message. The read calls build
 * their query strings by hand and escape the text values. The paginated ones replace a null body
 * with an empty PaginatedTableResponse, so callers get an object back unless the request itself
 * throws.
 */
using RaldaTor.Services.ClientNest.ClientAttendanceService;
using RaldaTor.Shared.DTOs.AttendanceDTO;
using RaldaTor.Shared.Response;
using RaldaTor.Utilities;
using System.Globalization;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;

namespace RaldaTor.Services.ClientNest.ClientAttendanceService
{
    public class ClientAttendanceService : IClientAttendanceService
    {
        private readonly HttpClient _http;
        /// <summary>
        /// Used only by TimeIn and UpdateAttendanceState to report the outcome to the user.
        /// </summary>
        private readonly ModifiedSnackBar _modifiedSnackBar;

        public ClientAttendanceService(HttpClient http, ModifiedSnackBar modifiedSnackBar)
        {
            _http = http;
            _modifiedSnackBar = modifiedSnackBar;
        }

        /// <summary>
        /// Returns the server's integer on success. It returns 0 both when the request fails and
        /// when the server answers 0, so callers cannot tell the two cases apart from the value
        /// alone.
        /// </summary>
        public async Task<int> TimeIn(CreateTimeInDTO payload)
        {
            var req = await _http.PostAsJsonAsync("api/attendance/time-in", payload);

            if (req.IsSuccessStatusCode)
            {
                int result = await req.Content.ReadFromJsonAsync<int>();

                // A zero body skips both snackbars, so the user sees nothing for this case.
                if (result == 0) return 0;
                _modifiedSnackBar.ShowMessage("Time In Successful", MudBlazor.Severity.Success);
                return result;
            }

            _modifiedSnackBar.ShowMessage("Time In Has Failed", MudBlazor.Severity.Error);
            return 0;
        }

        /// <summary>
        /// Uses the same flow as TimeIn, but sends a PUT to the state-update endpoint with its own
        /// messages.
        /// </summary>
        public async Task<int> UpdateAttendanceState(UpdateTimeOutDTO payload)
        {
            var req = await _http.PutAsJsonAsync("api/attendance/user-update-state", payload);

            if (req.IsSuccessStatusCode)
            {
                int result = await req.Content.ReadFromJsonAsync<int>();

                if (result == 0) return 0;
                _modifiedSnackBar.ShowMessage("Attendance Submitted", MudBlazor.Severity.Success);
                return result;
            }

            _modifiedSnackBar.ShowMessage("Attendance Submit Has Failed", MudBlazor.Severity.Error);
            return 0;
        }

        /// <summary>
        /// Only a 404 maps to null. Every other status, including other errors, still goes on to
        /// parse the body as GetAttendanceImageDTO.
        /// </summary>
        public async Task<GetAttendanceImageDTO> GetAttendanceImage(int attendanceId)
        {
            var req = await _http.GetAsync($"api/attendance/get-attendance-image/{attendanceId}");

            if (req.StatusCode == HttpStatusCode.NotFound)
            {
                return null!;
            }

            return await req.Content.ReadFromJsonAsync<GetAttendanceImageDTO>();
        }

        public async Task<CredValidationDTO> CredentialValidation(string email, string pin)
        {
            // Null email or pin is sent as an empty value. Escaping keeps characters such as '&',
            // '=' and '+' from splitting or changing the query, for example a pin "1+2" is sent as
            // "1%2B2". A non-success status throws HttpRequestException here.
            var validate = await _http.GetFromJsonAsync<CredValidationDTO>($"api/attendance/credential-validation?Email={Uri.EscapeDataString(email ?? string.Empty)}&Pin={Uri.EscapeDataString(pin ?? string.Empty)}");
            // A JSON null body deserializes to null and is returned as is.
            if (validate is null) return null!;
            return validate;
        }

        public async Task<PaginatedTableResponse<GetAttendanceDTO>> GetAllDailyAttendancePaginated(GetPaginatedDTO payload)
        {
            // Take and Skip are integers, so they go in unescaped. For example, Take 10 and Skip
            // 20 give "?Take=10&Skip=20".
            var result = await _http.GetFromJsonAsync<PaginatedTableResponse<GetAttendanceDTO>>($"api/attendance/all-daily-attendance?Take={payload.Take}&Skip={payload.Skip}");
            if (result is not null) return result;
            // A null body becomes an empty response so pages can bind to it without a null check.
            // HTTP errors still throw from GetFromJsonAsync.
            return new PaginatedTableResponse<GetAttendanceDTO>();
        }

        public async Task<PaginatedTableResponse<GetAttendanceDTO>> SearchDailyAttendance(GetPaginatedDTO payload)
        {
            // The search variants add SearchValue before Take and Skip. A null search term is sent
            // as an empty string rather than being left out.
            var result = await _http.GetFromJsonAsync<PaginatedTableResponse<GetAttendanceDTO>>($"api/attendance/search-daily-attendance?SearchValue={Uri.EscapeDataString(payload.SearchValue ?? string.Empty)}&Take={payload.Take}&Skip={payload.Skip}");
            if (result is not null) return result;
            return new PaginatedTableResponse<GetAttendanceDTO>();
        }

        public async Task<PaginatedTableResponse<GetAttendanceDTO>> GetAllWeeklyAttendancePaginated(GetPaginatedDTO payload)
        {
            // This endpoint name differs from the daily, monthly and yearly ones by its
            // "-paginated" suffix.
            var result = await _http.GetFromJsonAsync<PaginatedTableResponse<GetAttendanceDTO>>($"api/attendance/all-weekly-attendance-paginated?Take={payload.Take}&Skip={payload.Skip}");
            if (result is not null) return result;
            return new PaginatedTableResponse<GetAttendanceDTO>();
        }

        public async Task<PaginatedTableResponse<GetAttendanceDTO>> SearchWeeklyAttendance(GetPaginatedDTO payload)
        {
            var result = await _http.GetFromJsonAsync<PaginatedTableResponse<GetAttendanceDTO>>($"api/attendance/search-weekly-attendance?SearchValue={Uri.EscapeDataString(payload.SearchValue ?? string.Empty)}&Take={payload.Take}&Skip={payload.Skip}");
            if (result is not null) return result;
            return new PaginatedTableResponse<GetAttendanceDTO>();
        }

        public async Task<PaginatedTableResponse<GetAttendanceDTO>> GetAllMonthlyAttendancePaginated(GetPaginatedDTO payload)
        {
            // Uses the same query shape and empty-response fallback as the daily list.
            var result = await _http.GetFromJsonAsync<PaginatedTableResponse<GetAttendanceDTO>>($"api/attendance/all-monthly-attendance?Take={payload.Take}&Skip={payload.Skip}");
            if (result is not null) return result;
            return new PaginatedTableResponse<GetAttendanceDTO>();
        }

        public async Task<PaginatedTableResponse<GetAttendanceDTO>> SearchMonthlyAttendance(GetPaginatedDTO payload)
        {
            var result = await _http.GetFromJsonAsync<PaginatedTableResponse<GetAttendanceDTO>>($"api/attendance/search-monthly-attendance?SearchValue={Uri.EscapeDataString(payload.SearchValue ?? string.Empty)}&Take={payload.Take}&Skip={payload.Skip}");
            if (result is not null) return result;
            return new PaginatedTableResponse<GetAttendanceDTO>();
        }

        public async Task<PaginatedTableResponse<GetAttendanceDTO>> GetAllYearlyAttendancePaginated(GetPaginatedDTO payload)
        {
            // Works the same way, against the yearly endpoint.
            var result = await _http.GetFromJsonAsync<PaginatedTableResponse<GetAttendanceDTO>>($"api/attendance/all-yearly-attendance?Take={payload.Take}&Skip={payload.Skip}");
            if (result is not null) return result;
            return new PaginatedTableResponse<GetAttendanceDTO>();
        }

        public async Task<PaginatedTableResponse<GetAttendanceDTO>> SearchYearlyAttendance(GetPaginatedDTO payload)
        {
            // Uses the same search pattern as the daily, weekly and monthly searches, with
            // SearchValue escaped and defaulting to empty.
            var result = await _http.GetFromJsonAsync<PaginatedTableResponse<GetAttendanceDTO>>($"api/attendance/search-yearly-attendance?SearchValue={Uri.EscapeDataString(payload.SearchValue ?? string.Empty)}&Take={payload.Take}&Skip={payload.Skip}");
            if (result is not null) return result;
            return new PaginatedTableResponse<GetAttendanceDTO>();
        }

        public async Task<PaginatedTableResponse<GetAttendanceDTO>> GetAllAttendancePaginated(GetPaginatedDTO payload)
        {
            // The dates are formatted with the invariant culture, and the filter values are escaped.
            // The server has to parse that format for the date filter to apply.
            var result = await _http.GetFromJsonAsync<PaginatedTableResponse<GetAttendanceDTO>>($"api/attendance/all-attendance?Take={payload.Take}&Skip={payload.Skip}&AttendanceDateStart={Uri.EscapeDataString(Convert.ToString(payload.AttendanceDateStart, CultureInfo.InvariantCulture) ?? string.Empty)}&AttendanceDateEnd={Uri.EscapeDataString(Convert.ToString(payload.AttendanceDateEnd, CultureInfo.InvariantCulture) ?? string.Empty)}&EmployeeName={Uri.EscapeDataString(payload.EmployeeName ?? string.Empty)}");
            if (result is not null) return result;
            return new PaginatedTableResponse<GetAttendanceDTO>();
        }

        public async Task<PaginatedTableResponse<GetAttendanceDTO>> SearchAllAttendance(GetPaginatedDTO payload)
        {
            // Unlike GetAllAttendancePaginated, this sends no date range or employee name. Only
            // SearchValue, Take and Skip reach the server.
            var result = await _http.GetFromJsonAsync<PaginatedTableResponse<GetAttendanceDTO>>($"api/attendance/search-all-attendance?SearchValue={Uri.EscapeDataString(payload.SearchValue ?? string.Empty)}&Take={payload.Take}&Skip={payload.Skip}");
            if (result is not null) return result;
            return new PaginatedTableResponse<GetAttendanceDTO>();
        }
    }
}
