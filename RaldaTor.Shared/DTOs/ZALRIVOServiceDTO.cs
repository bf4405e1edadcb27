/*
 * Shapes for availed services, offered services, status updates and paged queries.
 * GetAvailedServicesDTO can nest a GetPaymentDTO, and GetAllPaymentsDTO in the payment namespace
 * nests a GetAvailedServicesDTO, so the two namespaces import each other. Both nested links are
 * nullable, so either side can be sent without the other.
 */
using RaldaTor.Shared.DTOs.ZALRIVOInvoiceDTO;
using RaldaTor.Shared.DTOs.ZALRIVOPaymentDTO;
using RaldaTor.Shared.Enum;

namespace RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;

public class GetAvailedServicesDTO
{
    public DateTime AvailedDate { get; set; }
    public string AvailedService { get; set; } = string.Empty;
    public string Email { get; set; } = string.Empty;
    public string FullName { get; set; } = string.Empty;
    public int Id { get; set; }
    public GetZALRIVOInvoiceDTO? Invoice { get; set; }
    public GetPaymentDTO? Payment { get; set; }
    public float Price { get; set; }
    public string ProjectStatusTitle { get; set; } = string.Empty;
    public ServiceType ServiceType { get; set; }
    public DocumentServiceStatus Status { get; set; }
}

/// <summary>
/// Paging request for the payment list. PaymentTable sets Skip to page index × page size and Take
/// to the page size, so page index 2 with 10 rows asks for Skip 20 and Take 10. A blank SearchValue
/// sends the request to the list call instead of the search call.
/// </summary>
public class GetZALRIVOPaginatedDTO
{
    public ApprovalStatus? ApprovalStatus { get; set; }
    public int BizId { get; set; }
    public string SearchValue { get; set; } = string.Empty;
    public int Skip { get; set; }
    public int Take { get; set; }
}

/// <summary>
/// Carries the same eleven properties, by name and type, as ServiceState.
/// </summary>
public class GetZALRIVOServiceDTO
{
    public DateTime CreatedDate { get; set; }
    public string Description { get; set; } = string.Empty;
    public int DurationInDays { get; set; }
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public string Name { get; set; } = string.Empty;
    public decimal Price { get; set; }
    public string ServiceImage { get; set; } = string.Empty;
    public ServiceType ServiceType { get; set; }
    public string ServiceVideo { get; set; } = string.Empty;
    public DateTime UpdatedDate { get; set; }
}

public class UpdateStatusDTO
{
    public string RevisionDetails { get; set; } = string.Empty;
    public int ServiceItemId { get; set; }
    public string ServiceName { get; set; } = string.Empty;
    public DocumentServiceStatus Status { get; set; }
}

/// <summary>
/// Only a container; its nested classes are written as ZALRIVOServiceDTO.GetServiceOutputPayload
/// and ZALRIVOServiceDTO.GetZALRIVOServiceOutput.
/// </summary>
public class ZALRIVOServiceDTO
{
    public class GetServiceOutputPayload
    {
        public int BizId { get; set; }
        public string ServiceName { get; set; } = string.Empty;
    }

    /// <summary>
    /// Each document appears twice, as a nullable Link and as a Url that defaults to empty. There
    /// are five such documents: BizOpsFranchisee, BizOpsInternal, BizPlanFile, FranchiseAgreement
    /// and FranchiseProposal.
    /// </summary>
    public class GetZALRIVOServiceOutput
    {
        public GetAvailedServicesDTO? AvailedServicesDTO { get; set; }
        public string? BizOpsFranchiseeLink { get; set; }
        public string BizOpsFranchiseeUrl { get; set; } = string.Empty;
        public string? BizOpsInternalLink { get; set; }
        public string BizOpsInternalUrl { get; set; } = string.Empty;
        public string? BizPlanFileLink { get; set; }
        public string BizPlanFileUrl { get; set; } = string.Empty;
        public string BusinessName { get; set; } = string.Empty;
        public string? FranchiseAgreementLink { get; set; }
        public string FranchiseAgreementUrl { get; set; } = string.Empty;
        public string? FranchiseProposalLink { get; set; }
        public string FranchiseProposalUrl { get; set; } = string.Empty;
        public int RevisionCount { get; set; }
    }
}
