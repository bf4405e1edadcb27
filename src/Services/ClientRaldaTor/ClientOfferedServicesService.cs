/*
 * Fetches the offered services from the API and keeps one chosen service in a ServiceState held on
 * this service instance, so anything sharing the instance can read it back later. SetServiceState
 * copies each field of the chosen DTO into a new ServiceState. GetCurrentService copies those
 * fields back into a new DTO, so it expects SetServiceState to have run first.
 */
using RaldaTor.ObjectState;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;
using System.Net.Http.Json;

namespace RaldaTor.Services.ClientRaldaTor;

public class ClientOfferedServicesService : IClientOfferedServicesService
{

    private readonly HttpClient _httpClient;

    public ClientOfferedServicesService(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    public ServiceState ServiceState { get; set; }

    public async Task<List<GetZALRIVOServiceDTO>?> GetAllOfferedServices()
    {
        // A JSON null body returns null. A non-success status makes GetFromJsonAsync throw instead
        // of returning.
        var result = await _httpClient.GetFromJsonAsync<List<GetZALRIVOServiceDTO>?>("api/offeredservices/get-offered-services");

        if (result is null)
            return null;
        return result;
    }

    public void SetServiceState(GetZALRIVOServiceDTO currentService)
    {
        ServiceState = new ServiceState
        {
            Id = currentService.Id,
            Name = currentService.Name,
            Description = currentService.Description,
            Price = currentService.Price,
            DurationInDays = currentService.DurationInDays,
            CreatedDate = currentService.CreatedDate,
            UpdatedDate = currentService.UpdatedDate,
            IsActive = currentService.IsActive,
            ServiceType = currentService.ServiceType,
            ServiceImage = currentService.ServiceImage,
            ServiceVideo = currentService.ServiceVideo
        };

    }

    public async Task<GetZALRIVOServiceDTO> GetCurrentService()
    {
        // The returned DTO is a new object, so changing it does not change the stored state.
        return new GetZALRIVOServiceDTO
        {
            Id = ServiceState.Id,
            Name = ServiceState.Name,
            Description = ServiceState.Description,
            Price = ServiceState.Price,
            DurationInDays = ServiceState.DurationInDays,
            CreatedDate = ServiceState.CreatedDate,
            UpdatedDate = ServiceState.UpdatedDate,
            IsActive = ServiceState.IsActive,
            ServiceType = ServiceState.ServiceType,
            ServiceImage = ServiceState.ServiceImage,
            ServiceVideo = ServiceState.ServiceVideo
        };

    }

}
