/*
 * Declares two calls: fetch the project a user availed by its id, and add a text comment to an
 * availed record by id.
 */
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.ZALRIVOCoreDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;

namespace RaldaTor.Services.ClientRaldaTor.ClientZALRIVOProjectService
{
    public interface IClientZALRIVOProjectService
    {
        Task<GetProjectAvailedDTO> GetProjectAvailed(int UserAvailedId);
        
        Task<int> CreateComment(int AvailedId, string Comment);
        
    }
}
