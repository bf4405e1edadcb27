/*
 * Declares appointment calls: read the available slots for a date, add an appointment, and list or
 * search appointments. Listing and search use GetZALRIVOPaginatedDTO rather than GetPaginatedDTO.
 */
using RaldaTor.Client.Response;
using RaldaTor.Response;
using RaldaTor.Shared.DTOs.AppoinmentDTO;
using RaldaTor.Shared.DTOs.AuthDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;
using RaldaTor.Shared.Response;
using System.Net.Http.Json;
using static System.Net.WebRequestMethods;
using Token = RaldaTor.Client.Response.Token;

namespace RaldaTor.Services.ClientRaldaTor.ClientZALRIVOAppointmentSevices
{
    public interface IClientAppointmentService
    {
        /// <summary>
        /// Through the alias above, Token is RaldaTor.Client.Response.Token, not any other Token
        /// type in the imported namespaces, and callers may both read and set it.
        /// </summary>
        Token Token { get; set; }
        Task<List<GetSlotsDTO>> GetAvailableSlots(DateTime requestDate);
        Task<AppointmentResponse> AddAppointment(CreateAppointmentDTO appointment);
        Task<PaginatedTableResponse<GetAppointmentDTO>> GetAllAppointments(GetZALRIVOPaginatedDTO payload);
        Task<PaginatedTableResponse<GetAppointmentDTO>> SearchAppointments(GetZALRIVOPaginatedDTO payload);
    }
}
