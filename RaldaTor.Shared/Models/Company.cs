/*
 * Model classes for a company profile's awards, products or services, and team members. Each has
 * an int Id and text fields that default to empty. IClientBusinessServices declares converters
 * that turn the matching Create DTO lists into lists of these.
 */
namespace RaldaTor.Shared.Models.Company;

public class CompanyAwards
{
    public string AwardPhoto { get; set; } = string.Empty;
    public string Details { get; set; } = string.Empty;
    public int Id { get; set; }
    public string Title { get; set; } = string.Empty;
}

public class CompanyProductOrServices
{
    public string Description { get; set; } = string.Empty;
    public int Id { get; set; }
    public string ImgUrl { get; set; } = string.Empty;
    public string ProductOrServiceName { get; set; } = string.Empty;
    public float Rates { get; set; }
}

public class TeamMember
{
    public int Id { get; set; }
    public string ImgUrl { get; set; } = string.Empty;
    public string MemberProfile { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
}
