using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;
using RaldaTor.Shared.Response;


namespace RaldaTor.Services.ClientRaldaTor.ClientAvailedServiceServices
{
    /// <summary>
    /// Paging here uses GetZALRIVOPaginatedDTO, not the GetPaginatedDTO used by the ClientNest
    /// services.
    /// </summary>
    public interface IClientAvailedServicesService
    {
        Task<PaginatedTableResponse<GetAvailedServicesDTO>> GetAllASPaginated(GetZALRIVOPaginatedDTO payload);
        Task<PaginatedTableResponse<GetAvailedServicesDTO>> SearchAvailedService(GetZALRIVOPaginatedDTO payload);
        /// <summary>
        /// Both the payload and the output types are nested inside ZALRIVOServiceDTO.
        /// </summary>
        Task<ZALRIVOServiceDTO.GetZALRIVOServiceOutput> GetZALRIVOAvailedServiceOutput(ZALRIVOServiceDTO.GetServiceOutputPayload payload);       

    }
}
