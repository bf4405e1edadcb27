/*
 * Request and read shapes for a company profile; both create requests pair a business id and a
 * service id with a RegisterBizDTO.
 */
using RaldaTor.Shared.DTOs.BizDTO;

namespace RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;

public class CreateBizPlanDTO
{
    public int BizId { get; set; }
    public RegisterBizDTO RegisterBiz { get; set; } = new();
    public int ServiceId { get; set; }
}

public class CreateCompanyProfileDTO
{
    public int BizId { get; set; }
    /// <summary>
    /// Named RegisterBizDTO here but RegisterBiz in CreateBizPlanDTO. System.Text.Json keys follow
    /// property names by default, so the two payloads are not interchangeable.
    /// </summary>
    public RegisterBizDTO RegisterBizDTO { get; set; } = new();
    public int ServiceId { get; set; }
}

public class GetCProfileDTO
{
    /// <summary>
    /// GetAvailedServicesDTO resolves from the enclosing ZALRIVOServiceDTO namespace without a
    /// using.
    /// </summary>
    public GetAvailedServicesDTO? AvailedService { get; set; }
    public List<CreateCompanyAwardsDTO> Awards { get; set; } = new();
    public string Background { get; set; } = string.Empty;
    public string CPFileUrl { get; set; } = string.Empty;
    public string? CPLink { get; set; }
    public GetBizDTO? GetBizDTO { get; set; }
    public string Introduction { get; set; } = string.Empty;
    public string Mission { get; set; } = string.Empty;
    public List<CreateCompanyProductOrServiceDTO> ProductOrService { get; set; } = new();
    public int Revisions { get; set; }
    public List<CreateTeamMemberDTO> TeamMembers { get; set; } = new();
    public string Vision { get; set; } = string.Empty;
}
