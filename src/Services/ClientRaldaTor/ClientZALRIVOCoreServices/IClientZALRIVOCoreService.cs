using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.ZALRIVOCoreDTO;

namespace RaldaTor.Services.ClientRaldaTor.ClientZALRIVOCoreServices
{
    /// <summary>
    /// CreateComment has the same signature as the one in IClientZALRIVOProjectService.
    /// </summary>
    public interface IClientZALRIVOCoreService
    {
        /// <summary>
        /// The core output is fetched without an id or any other argument.
        /// </summary>
        Task<GetZALRIVOCoreDTO> GetZALRIVOCoreOutput();
        Task<int>CreateZALRIVOCore(CreateZALRIVOCoreDTO request);
        Task<int> CreateComment(int AvailedId, string Comment);
    }
}
