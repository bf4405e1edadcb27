/*
 * Contract for attendance: time-in, state updates, image lookup and email-and-PIN validation. It
 * also has a list call and a search call for each period: daily, weekly, monthly, yearly and all.
 */
using RaldaTor.Shared.DTOs.AttendanceDTO;
using RaldaTor.Shared.Response;

namespace RaldaTor.Services.ClientNest.ClientAttendanceService
{
    public interface IClientAttendanceService
    {
        Task<int> TimeIn(CreateTimeInDTO payload);
        Task<int> UpdateAttendanceState(UpdateTimeOutDTO payload);
        Task<GetAttendanceImageDTO> GetAttendanceImage(int attendanceId);
        Task<CredValidationDTO> CredentialValidation(string email, string pin);
        /// <summary>
        /// Each pair takes the same GetPaginatedDTO and returns a PaginatedTableResponse. A page
        /// can therefore pick the search call when SearchValue is set and the list call otherwise,
        /// as PaymentTable does for payments.
        /// </summary>
        Task<PaginatedTableResponse<GetAttendanceDTO>> GetAllDailyAttendancePaginated(GetPaginatedDTO payload);
        Task<PaginatedTableResponse<GetAttendanceDTO>> SearchDailyAttendance(GetPaginatedDTO payload);
        Task<PaginatedTableResponse<GetAttendanceDTO>> GetAllWeeklyAttendancePaginated(GetPaginatedDTO payload);
        Task<PaginatedTableResponse<GetAttendanceDTO>> SearchWeeklyAttendance(GetPaginatedDTO payload);
        Task<PaginatedTableResponse<GetAttendanceDTO>> GetAllMonthlyAttendancePaginated(GetPaginatedDTO payload);
        Task<PaginatedTableResponse<GetAttendanceDTO>> SearchMonthlyAttendance(GetPaginatedDTO payload);
        Task<PaginatedTableResponse<GetAttendanceDTO>> GetAllYearlyAttendancePaginated(GetPaginatedDTO payload);
        Task<PaginatedTableResponse<GetAttendanceDTO>> SearchYearlyAttendance(GetPaginatedDTO payload);
        Task<PaginatedTableResponse<GetAttendanceDTO>> GetAllAttendancePaginated(GetPaginatedDTO payload);
        Task<PaginatedTableResponse<GetAttendanceDTO>> SearchAllAttendance(GetPaginatedDTO payload);
    }
}
