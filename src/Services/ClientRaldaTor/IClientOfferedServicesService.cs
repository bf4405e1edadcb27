/*
 * Declares a list of offered services and a current-service selection. SetServiceState is
 * synchronous and GetCurrentService is asynchronous, next to a settable ServiceState property.
 */
using RaldaTor.ObjectState;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;

namespace RaldaTor.Services.ClientRaldaTor
{
    public interface IClientOfferedServicesService
    {
        Task<List<GetZALRIVOServiceDTO>> GetAllOfferedServices();
        void SetServiceState(GetZALRIVOServiceDTO currentService);
        Task<GetZALRIVOServiceDTO> GetCurrentService();

        public ServiceState ServiceState { get; set; }

    }
}
