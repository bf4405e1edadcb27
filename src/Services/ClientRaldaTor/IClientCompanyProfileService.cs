/*
 * Declares company profile calls: create one, fetch a generated profile by business id, and update
 * a status through UpdateStatusDTO.
 */
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;
using RaldaTor.Shared.Response;
using System.Net.Http.Json;


namespace RaldaTor.Services.ClientRaldaTor
{
    public interface IClientCompanyProfileService 
    {
        Task<int> CreateCompanyProfile(CreateCompanyProfileDTO request);
        Task<GetCProfileDTO> GeneratedCProfile(int bizId);
        Task<int> UpdateStatus(UpdateStatusDTO request);
    }
}
