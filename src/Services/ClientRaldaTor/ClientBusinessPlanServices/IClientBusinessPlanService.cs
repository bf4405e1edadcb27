/*
 * Declares one call that creates a business plan from a CreateBizPlanDTO and returns an int.
 */
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;

namespace RaldaTor.Services.ClientRaldaTor.ClientBusinessPlanServices
{
    public interface IClientBusinessPlanService
    {
        Task<int> CreateBizPlan(CreateBizPlanDTO bizPlanDTO);
    }
}
