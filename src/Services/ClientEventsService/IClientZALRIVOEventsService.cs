/*
 * Contract for reading events, either the weekly set or all of them.
 */
using RaldaTor.Shared.DTOs.EventsDTO;

namespace RaldaTor.Services.ClientEventsService
{
    public interface IClientZALRIVOEventsService
    {
        Task<List<GetEventsDTO>> GetWeeklyEvents();
        Task<List<GetEventsDTO>> GetAllEvents();
    }
}
