/*
 * Business profile data in three shapes. Create* types are sent when registering or editing a
 * business, and Get* types come back for display. GetBizForBinding mirrors RegisterBizDTO for
 * forms that load and edit the whole profile. The profile nests financials, franchise terms,
 * operations with manpower rows, branches, awards, products or services, and team members.
 * UpdateBizProfileDTO carries only the public-facing part, plus id lists naming awards, members
 * and products to delete. ImageUpdateDTO pairs any payload with an optional file picked in a
 * Blazor form.
 */
using Microsoft.AspNetCore.Components.Forms;
using RaldaTor.Shared.Enum;

namespace RaldaTor.Shared.DTOs.BizDTO;

/// <summary>
/// A reduced business record taken during appointment booking: contact and location fields plus one
/// image string, with no plan, financial or franchise sections.
/// </summary>
public class CreateAppointmentBizDTO
{
    public string Address { get; set; } = string.Empty;
    public string BusinessName { get; set; } = string.Empty;
    public string City { get; set; } = string.Empty;
    public string CompanyEmail { get; set; } = string.Empty;
    public string CompanyImage { get; set; } = string.Empty;
    public string NatureOfBusiness { get; set; } = string.Empty;
    public string Phone { get; set; } = string.Empty;
    public string Region { get; set; } = string.Empty;
    public string Website { get; set; } = string.Empty;
}

/// <summary>
/// BizPermit, OrganizationalChart and ProductMenu are string lists, allowing several entries each;
/// Manpowers holds one row per position.
/// </summary>
public class CreateBizOperationDTO
{
    public List<string> BizPermit { get; set; } = new();
    public int Id { get; set; }
    public string InventoryProcess { get; set; } = string.Empty;
    public List<CreateManpowerDTO> Manpowers { get; set; } = new();
    public List<string> OrganizationalChart { get; set; } = new();
    public string PricingStrategy { get; set; } = string.Empty;
    public List<string> ProductMenu { get; set; } = new();
    public string Promotion { get; set; } = string.Empty;
    public string SalesStrategy { get; set; } = string.Empty;
}

/// <summary>
/// Id is nullable, unlike the branch and manpower ids, so an award can be sent with no id at all.
/// </summary>
public class CreateCompanyAwardsDTO
{
    public string AwardPhoto { get; set; } = string.Empty;
    public string Details { get; set; } = string.Empty;
    public int? Id { get; set; }
    public string Title { get; set; } = string.Empty;
}

/// <summary>
/// Id is a plain int, so a branch that has never been given an id carries 0 rather than null.
/// </summary>
public class CreateCompanyBranchDTO
{
    public string BranchAddress { get; set; } = string.Empty;
    public string BranchName { get; set; } = string.Empty;
    public string BranchPhoto { get; set; } = string.Empty;
    public int Id { get; set; }
}

/// <summary>
/// Rates is a float, while the financial sections use decimal.
/// </summary>
public class CreateCompanyProductOrServiceDTO
{
    public string Description { get; set; } = string.Empty;
    public int? Id { get; set; }
    public string ImgUrl { get; set; } = string.Empty;
    public string ProductOrServiceName { get; set; } = string.Empty;
    public float Rates { get; set; }
}

/// <summary>
/// Every money field is a decimal that defaults to 0; the monthly and annual figures are separate
/// inputs, and none is computed from another here.
/// </summary>
public class CreateFinancialDTO
{
    public decimal AnnualGrossRevenue { get; set; }
    public decimal AnnualNetProfit { get; set; }
    public int Id { get; set; }
    public decimal InitialCapital { get; set; }
    public decimal MonthlyBusinessExpense { get; set; }
    public decimal MonthlyCostOfGoods { get; set; }
    public decimal MonthlyGrossSales { get; set; }
    public decimal MonthlyNetIncome { get; set; }
}

/// <summary>
/// FranchiseFee and the two terms are free text, while the down payment, renewal, reservation and
/// royalty fees are decimals.
/// </summary>
public class CreateFranchiseDevelopmentDTO
{
    public decimal DownPayment { get; set; }
    public string FranchiseFee { get; set; } = string.Empty;
    public string FranchiseInclusions { get; set; } = string.Empty;
    public int Id { get; set; }
    public decimal RenewalFee { get; set; }
    public decimal ReservationFee { get; set; }
    public decimal RoyaltyFee { get; set; }
    public string TermOfFranchise { get; set; } = string.Empty;
    public string TermOfRenewal { get; set; } = string.Empty;
}

/// <summary>
/// Salary and head count are nullable, so either can be absent; AnnualAnd13thMonth is free text.
/// </summary>
public class CreateManpowerDTO
{
    public string AnnualAnd13thMonth { get; set; } = string.Empty;
    public int Id { get; set; }
    public float? MontlySalary { get; set; }
    public int? NumberOfEmployees { get; set; }
    public string Position { get; set; } = string.Empty;
}

/// <summary>
/// Id is nullable, as it is for awards and products, so a member can be sent without one.
/// </summary>
public class CreateTeamMemberDTO
{
    public int? Id { get; set; }
    public string ImgUrl { get; set; } = string.Empty;
    public string MemberProfile { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
}

/// <summary>
/// Read-side award: nullable text fields and a non-nullable int Id.
/// </summary>
public class GetAwardsDTO
{
    public string? AwardPhoto { get; set; }
    public string? Details { get; set; }
    public int Id { get; set; }
    public string? Title { get; set; }
}

/// <summary>
/// Public-facing business view with contact data, social links, mission and vision text, and the
/// award, product and team lists; it has no financial, franchise or plan fields.
/// </summary>
public class GetBizDTO
{
    public string Address { get; set; } = string.Empty;
    public List<GetAwardsDTO> Awards { get; set; } = new();
    public string Background { get; set; } = string.Empty;
    public string? BusinessName { get; set; }
    public string CSR { get; set; } = string.Empty;
    public string City { get; set; } = string.Empty;
    public string CompanyEmail { get; set; } = string.Empty;
    public string? CompanyImage { get; set; }
    public string Facebook { get; set; } = string.Empty;
    public int Id { get; set; }
    public string Instagram { get; set; } = string.Empty;
    public string? Mission { get; set; }
    public string NatureOfBusiness { get; set; } = string.Empty;
    public string OtherContactInfo { get; set; } = string.Empty;
    public string Phone { get; set; } = string.Empty;
    public List<GetProductOrServiceDTO> ProductOrService { get; set; } = new();
    public string Region { get; set; } = string.Empty;
    public List<GetTeamMemberDTO> TeamMember { get; set; } = new();
    public string Tiktok { get; set; } = string.Empty;
    public string USP { get; set; } = string.Empty;
    public string? Vision { get; set; }
    public string Website { get; set; } = string.Empty;
}

/// <summary>
/// Edit-form counterpart of RegisterBizDTO with the same plan and contact fields. It uses read-side
/// nested types and has no DocumentAction fields.
/// </summary>
public class GetBizForBinding
{
    public string Address { get; set; } = string.Empty;
    public List<GetAwardsDTO> Awards { get; set; } = new();
    public string Background { get; set; } = string.Empty;
    /// <summary>
    /// These three sections are nullable and have no initializer, so they default to null, and
    /// readers must check them before use.
    /// </summary>
    public GetFinancialDTO? BizFinancial { get; set; }
    public GetFranchiseDevDTO? BizFranchise { get; set; }
    public GetBizOptDTO? BizOperationDTO { get; set; }
    public string BizOwner { get; set; } = string.Empty;
    public List<GetBranchesDTO> Branches { get; set; } = new();
    public string BusinessName { get; set; } = string.Empty;
    public string CRM { get; set; } = string.Empty;
    public string CSR { get; set; } = string.Empty;
    public string City { get; set; } = string.Empty;
    public string CompanyEmail { get; set; } = string.Empty;
    public string CompanyImage { get; set; } = string.Empty;
    public string Competitors { get; set; } = string.Empty;
    public string Facebook { get; set; } = string.Empty;
    public string FinancialManagement { get; set; } = string.Empty;
    public string Instagram { get; set; } = string.Empty;
    public string LongTermGoal { get; set; } = string.Empty;
    public string MarketSize { get; set; } = string.Empty;
    public string Mission { get; set; } = string.Empty;
    public string NatureOfBusiness { get; set; } = string.Empty;
    public int NumberofEmployee { get; set; }
    public string Objectives { get; set; } = string.Empty;
    public string Opportunities { get; set; } = string.Empty;
    public string OtherContactInfo { get; set; } = string.Empty;
    public string POS { get; set; } = string.Empty;
    public string Phone { get; set; } = string.Empty;
    public List<GetProductOrServiceDTO> ProductOrService { get; set; } = new();
    public string Region { get; set; } = string.Empty;
    public string Scope { get; set; } = string.Empty;
    public string Strengths { get; set; } = string.Empty;
    public string TargetMarket { get; set; } = string.Empty;
    public List<GetTeamMemberDTO> TeamMember { get; set; } = new();
    public string Threats { get; set; } = string.Empty;
    public string Tiktok { get; set; } = string.Empty;
    public string USP { get; set; } = string.Empty;
    public string Vision { get; set; } = string.Empty;
    public string Weaknesses { get; set; } = string.Empty;
    public string Website { get; set; } = string.Empty;
    public int YearsOfOperation { get; set; }
}

/// <summary>
/// The permits list is called BusinessPermits here but BizPermit in CreateBizOperationDTO, so
/// copying between the two by property name skips that pair.
/// </summary>
public class GetBizOptDTO
{
    public List<string> BusinessPermits { get; set; } = new();
    public int Id { get; set; }
    public string InventoryProcess { get; set; } = string.Empty;
    public List<GetManpowerDTO> Manpowers { get; set; } = new();
    public List<string> OrganizationalChart { get; set; } = new();
    public string PricingStrategy { get; set; } = string.Empty;
    public List<string> ProductMenu { get; set; } = new();
    public string Promotion { get; set; } = string.Empty;
    public string SalesStrategy { get; set; } = string.Empty;
}

public class GetBranchesDTO
{
    public string BranchAddress { get; set; } = string.Empty;
    public string BranchName { get; set; } = string.Empty;
    public string BranchPhoto { get; set; } = string.Empty;
    public int Id { get; set; }
}

/// <summary>
/// Read-side financial figures, all decimals that default to 0.
/// </summary>
public class GetFinancialDTO
{
    public decimal AnnualNetProfit { get; set; }
    public decimal AnualGrossRevenue { get; set; }
    public int Id { get; set; }
    public decimal InitialCapital { get; set; }
    public decimal MonthlyBusinessExpense { get; set; }
    public decimal MonthlyCostOfGoods { get; set; }
    public decimal MonthlyGrossSales { get; set; }
    public decimal MonthlyNetIncome { get; set; }
}

/// <summary>
/// The create type names the renewal term TermOfRenewal, while this type names it RenewalTerm.
/// </summary>
public class GetFranchiseDevDTO
{
    public decimal DownPayment { get; set; }
    public string FranchiseFee { get; set; } = string.Empty;
    public string FranchiseInclusions { get; set; } = string.Empty;
    public int Id { get; set; }
    public decimal RenewalFee { get; set; }
    public string RenewalTerm { get; set; } = string.Empty;
    public decimal ReservationFee { get; set; }
    public decimal RoyaltyFee { get; set; }
    public string TermOfFranchise { get; set; } = string.Empty;
}

/// <summary>
/// Same shape as CreateManpowerDTO, field for field.
/// </summary>
public class GetManpowerDTO
{
    public string AnnualAnd13thMonth { get; set; } = string.Empty;
    public int Id { get; set; }
    public float? MontlySalary { get; set; }
    public int? NumberOfEmployees { get; set; }
    public string Position { get; set; } = string.Empty;
}

/// <summary>
/// Read-side product or service; its text fields are nullable, unlike the create type, whose
/// strings default to empty.
/// </summary>
public class GetProductOrServiceDTO
{
    public string? Description { get; set; }
    public int Id { get; set; }
    public string? ImgUrl { get; set; }
    public string? ProductOrServiceName { get; set; }
    public float Rates { get; set; }
}

/// <summary>
/// Read-side team member with nullable text fields and a non-nullable Id.
/// </summary>
public class GetTeamMemberDTO
{
    public int Id { get; set; }
    public string? ImgUrl { get; set; }
    public string? MemberProfile { get; set; }
    public string? Name { get; set; }
}

/// <summary>
/// Pairs any payload T with an optional IBrowserFile from the Blazor forms library, so an image
/// choice can be held together with the data it belongs to.
/// </summary>
public class ImageUpdateDTO<T>
{
    public T Data { get; set; }
    public IBrowserFile? FileData { get; set; }
}

/// <summary>
/// Full business registration payload. Seven text sections (background, CSR, long-term goal,
/// mission, objectives, USP and vision) each have a DocumentAction beside them. Every nested
/// section and list starts as an empty instance, so a form can bind to any of them directly.
/// </summary>
public class RegisterBizDTO
{
    public string Address { get; set; } = string.Empty;
    public string Background { get; set; } = string.Empty;
    /// <summary>
    /// Each DocumentAction field holds the enum's zero value when it is not set.
    /// </summary>
    public DocumentAction BackgroundAction { get; set; }
    public CreateFinancialDTO BizFinancial { get; set; } = new();
    public CreateFranchiseDevelopmentDTO BizFranchise { get; set; } = new();
    public CreateBizOperationDTO BizOperationDTO { get; set; } = new();
    public string BizOwner { get; set; } = string.Empty;
    /// <summary>
    /// Branches, awards, products and team members are lists, so one request can register several
    /// of each.
    /// </summary>
    public List<CreateCompanyBranchDTO> Branches { get; set; } = new();
    public string BusinessName { get; set; } = string.Empty;
    public string CRM { get; set; } = string.Empty;
    public string CSR { get; set; } = string.Empty;
    public DocumentAction CSRAction { get; set; }
    public string City { get; set; } = string.Empty;
    public List<CreateCompanyAwardsDTO> CompanyAwards { get; set; } = new();
    public string CompanyEmail { get; set; } = string.Empty;
    public string CompanyImage { get; set; } = string.Empty;
    public List<CreateCompanyProductOrServiceDTO> CompanyProductOrServices { get; set; } = new();
    public string Competitors { get; set; } = string.Empty;
    public string Facebook { get; set; } = string.Empty;
    public string FinancialManagement { get; set; } = string.Empty;
    public string Instagram { get; set; } = string.Empty;
    public string LongTermGoal { get; set; } = string.Empty;
    public DocumentAction LongTermGoalAction { get; set; }
    public string MarketSize { get; set; } = string.Empty;
    public string Mission { get; set; } = string.Empty;
    public DocumentAction MissionAction { get; set; }
    public string NatureOfBusiness { get; set; } = string.Empty;
    /// <summary>
    /// A single count kept apart from the Manpowers rows, which carry their own per-position head
    /// counts; nothing here keeps the two consistent.
    /// </summary>
    public int NumberofEmployee { get; set; }
    public string Objectives { get; set; } = string.Empty;
    public DocumentAction ObjectivesAction { get; set; }
    public string Opportunities { get; set; } = string.Empty;
    public string OtherContactInfo { get; set; } = string.Empty;
    public string POS { get; set; } = string.Empty;
    public string Phone { get; set; } = string.Empty;
    public string Region { get; set; } = string.Empty;
    public string Scope { get; set; } = string.Empty;
    public string Strengths { get; set; } = string.Empty;
    public string TargetMarket { get; set; } = string.Empty;
    public List<CreateTeamMemberDTO> TeamMember { get; set; } = new();
    public string Threats { get; set; } = string.Empty;
    public string Tiktok { get; set; } = string.Empty;
    public string USP { get; set; } = string.Empty;
    public DocumentAction USPAction { get; set; }
    public string Vision { get; set; } = string.Empty;
    public DocumentAction VisionAction { get; set; }
    public string Weaknesses { get; set; } = string.Empty;
    public string Website { get; set; } = string.Empty;
    public int YearsOfOperation { get; set; }
}

/// <summary>
/// Partial update of the public profile. Awards, products and team members are sent as full lists.
/// Three separate id lists name existing items to remove. The plan, financial, franchise and
/// operations sections are not included.
/// </summary>
public class UpdateBizProfileDTO
{
    public string Address { get; set; } = string.Empty;
    /// <summary>
    /// Ids of awards to delete; an empty list removes none.
    /// </summary>
    public List<int> AwardIdToBeRemove { get; set; } = new();
    public string BusinessName { get; set; } = string.Empty;
    public string City { get; set; } = string.Empty;
    public List<CreateCompanyAwardsDTO> CompanyAwards { get; set; } = new();
    /// <summary>
    /// Called CompanyBackground here, but Background in the other business types.
    /// </summary>
    public string CompanyBackground { get; set; } = string.Empty;
    public string CompanyEmail { get; set; } = string.Empty;
    public string CompanyImage { get; set; } = string.Empty;
    public List<CreateCompanyProductOrServiceDTO> CompanyProductOrServices { get; set; } = new();
    public string Facebook { get; set; } = string.Empty;
    public string Instagram { get; set; } = string.Empty;
    public List<int> MemberIdToBeRemove { get; set; } = new();
    public string Mission { get; set; } = string.Empty;
    public string NatureOfBusiness { get; set; } = string.Empty;
    public string OtherContactInfo { get; set; } = string.Empty;
    public string Phone { get; set; } = string.Empty;
    public string Region { get; set; } = string.Empty;
    public List<CreateTeamMemberDTO> TeamMember { get; set; } = new();
    public string Tiktok { get; set; } = string.Empty;
    public string Vision { get; set; } = string.Empty;
    public string Website { get; set; } = string.Empty;
    public List<int> productIdToBeRemove { get; set; } = new();
}
