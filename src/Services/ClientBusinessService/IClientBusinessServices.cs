/*
 * Contract for the client's business calls. The async members fetch, create and update businesses,
 * along with the AddBizLocal and RemoveBizLocal pair. The synchronous Convert members only reshape
 * data from one DTO or model form into another.
 */
using RaldaTor.Shared.DTOs.BizDTO;
using RaldaTor.Shared.Models.Company;

namespace RaldaTor.Services.ClientBusinessService
{
    public interface IClientBusinessServices
    {
        Task<List<GetBizDTO>> GetAllBiz();
        Task<GetBizDTO> GetBiz(int BizId);
        Task<GetBizForBinding> GetBizForBinding(int BizId);
        Task<GetBizDTO> CreateBiz(RegisterBizDTO bizDTO);
        /// <summary>
        /// Returns an int rather than the updated business.
        /// </summary>
        Task<int> UpdateBizDetails(int bizId, UpdateBizProfileDTO bizDTO);
        Task AddBizLocal(GetBizDTO biz);
        Task RemoveBizLocal();
        /// <summary>
        /// Team members, awards and products convert both ways between Create and Get lists, and
        /// also into the Company model lists. Branches, franchise, financial, BizOpt and manpower
        /// data convert only from Get to Create.
        /// </summary>
        List<CreateTeamMemberDTO> ConvertCreateMember(List<GetTeamMemberDTO> member);
        List<GetTeamMemberDTO> ConvertGetMember(List<CreateTeamMemberDTO> member);
        List<CreateCompanyAwardsDTO> ConvertCreateAward(List<GetAwardsDTO> award);
        List<GetAwardsDTO> ConvertGetAward(List<CreateCompanyAwardsDTO> award);
        List<CreateCompanyProductOrServiceDTO> ConvertCreateProduct(List<GetProductOrServiceDTO> product);
        List<GetProductOrServiceDTO> ConvertGetProduct(List<CreateCompanyProductOrServiceDTO> product);
        List<CompanyProductOrServices> ConvertProductToModel(List<CreateCompanyProductOrServiceDTO> product);
        List<CompanyAwards> ConvertAwardToModel(List<CreateCompanyAwardsDTO> award);
        List<TeamMember> ConvertMemberToModel(List<CreateTeamMemberDTO> member);
        List<CreateCompanyBranchDTO> ConvertGetBranchToCreate(List<GetBranchesDTO> branch);
        CreateFranchiseDevelopmentDTO ConvertGetFranchiseToCreate(GetFranchiseDevDTO franchise);
        CreateFinancialDTO ConvertGetFinancialsToCreate(GetFinancialDTO financial);
        CreateBizOperationDTO ConvertGetBizOptToCreate(GetBizOptDTO bizOpt);
        List<CreateManpowerDTO> ConvertManpowerToCreate(List<GetManpowerDTO> manpower);
    }
}
