// Stand-in for the back-end's offered-services API: the catalogue (Data/offered-services.json),
// availing a service (company profile, business plan, ZALRIVO Core), the client's availed
// services, their outputs and comments, and the SignalR hub that pushes new comments. It stands in
// for the staff's work too: outputs are built from what was entered, and a revision is delivered
// at once. Not the real server; everything is kept in memory.
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.SignalR;
using RaldaTor.Shared.DTOs.BizDTO;
using RaldaTor.Shared.DTOs.BuilderDTO.TimelineDTO;
using RaldaTor.Shared.DTOs.CommentDTO;
using RaldaTor.Shared.DTOs.ZALRIVOInvoiceDTO;
using RaldaTor.Shared.DTOs.ZALRIVOPaymentDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.ZALRIVOCoreDTO;
using RaldaTor.Shared.Enum;
using RaldaTor.Shared.Response;
using System.Collections.Concurrent;
using System.Globalization;
using System.Net;
using System.Security.Claims;
using System.Text;
using static RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.ZALRIVOServiceDTO;

namespace RaldaTor.Api;

/// <summary>Pages hold one connection each; new comments are pushed to every connection.</summary>
public class ServiceHub : Hub { }

/// <summary>One service a client availed for one of their businesses, with what they entered.</summary>
public class StoredAvailed
{
    public int Id { get; init; }
    public int BizId { get; init; }
    public Guid OwnerId { get; init; }
    public GetZALRIVOServiceDTO Service { get; init; } = new();
    public RegisterBizDTO Details { get; init; } = new();
    public DateTime AvailedDate { get; init; } = DateTime.Now;
    public DocumentServiceStatus Status { get; set; }
    public int Revisions { get; set; }
    public List<string> RevisionDetails { get; } = new();
    /// <summary>Timeline items done so far, with the date each was done.</summary>
    public List<GetZALRIVOProjectStatusItemDTO> Progress { get; } = new();
    public List<GetCommentsDTO> Comments { get; } = new();
    /// <summary>Names the output's preview and file in their URLs, which browsers open without the token.</summary>
    public Guid FileKey { get; } = Guid.NewGuid();
    /// <summary>The output can be downloaded once it is paid for.</summary>
    public bool Paid => Status is DocumentServiceStatus.PAID or DocumentServiceStatus.APPROVED or DocumentServiceStatus.FOR_REVISION;
}

public static class ServicesEndpoints
{
    public static void MapServicesEndpoints(this WebApplication app)
    {
        app.MapHub<ServiceHub>("/service-hub");

        // Paying an availed service's invoice (BillingEndpoints) unlocks its output.
        var stubData = app.Services.GetRequiredService<StubData>();
        stubData.AvailedServicePaid = id =>
        {
            if (stubData.Availed.TryGetValue(id, out var availed) && !availed.Paid)
                availed.Status = DocumentServiceStatus.PAID;
        };

        // The catalogue is public, like the /services page that shows it.
        app.MapGet("api/offeredservices/get-offered-services", (StubData data)
            => data.OfferedServices.Where(s => s.IsActive).ToList());

        // Result codes as ServiceResponseDialog reads them: 1 availed, 2 already availed,
        // 5 service not offered, 8 details missing.
        app.MapPost("api/companyprofile/create-company-profile", (CreateCompanyProfileDTO request, ClaimsPrincipal user, StubData data) =>
        {
            // The /avail/Company Profile page sends no business: its form describes a new one.
            var biz = data.Business(request.BizId, user)
                ?? (string.IsNullOrWhiteSpace(request.RegisterBizDTO.BusinessName) ? null : data.AddBusiness(user.UserId(), request.RegisterBizDTO));
            return Results.Text(data.Avail(biz, request.ServiceId, request.RegisterBizDTO, alreadyAvailed: 2, notOffered: 5, missing: 8).ToString());
        }).RequireAuthorization();

        app.MapPost("api/businessplan/create-biz-plan", (CreateBizPlanDTO request, ClaimsPrincipal user, StubData data)
            => data.Avail(data.Business(request.BizId, user), request.ServiceId, request.RegisterBiz, alreadyAvailed: 2, notOffered: 5, missing: 8)).RequireAuthorization();

        // ZALRIVO Core's codes: 1 availed, 0 no business chosen, 3 details missing, 5 not availed.
        app.MapPost("api/sbccore/create-zalrivo-core", (CreateZALRIVOCoreDTO request, ClaimsPrincipal user, StubData data)
            => data.Business(request.BizId, user) is { } biz
                ? data.Avail(biz, request.ServiceId, request.RegisterBiz, alreadyAvailed: 5, notOffered: 5, missing: 3)
                : 0).RequireAuthorization();

        app.MapGet("api/companyprofile/generated-company-profile/{bizId:int}", (int bizId, ClaimsPrincipal user, StubData data) =>
        {
            if (data.Business(bizId, user) is not { } biz || data.LatestAvailed(bizId, "Company Profile") is not { } availed)
                return Results.NotFound();
            var details = availed.Details;
            return Results.Ok(new GetCProfileDTO
            {
                AvailedService = data.ToDto(availed),
                GetBizDTO = biz.As<GetBizDTO>(),
                Introduction = details.USP,
                Background = details.Background,
                Mission = details.Mission,
                Vision = details.Vision,
                Awards = details.CompanyAwards,
                ProductOrService = details.CompanyProductOrServices,
                TeamMembers = details.TeamMember,
                Revisions = availed.Revisions,
                CPLink = $"/api/companyprofile/view/{availed.FileKey}",
                CPFileUrl = availed.Paid ? $"/api/companyprofile/pdf/{availed.FileKey}" : string.Empty,
            });
        }).RequireAuthorization();

        // The profile built from what was entered: a page for the preview, a PDF once paid for.
        app.MapGet("api/companyprofile/view/{key:guid}", (Guid key, StubData data)
            => data.AvailedByKey(key) is { } availed ? Page(ProfileLines(availed)) : Results.NotFound());

        app.MapGet("api/companyprofile/pdf/{key:guid}", (Guid key, StubData data)
            => data.AvailedByKey(key) is { Paid: true } availed
                ? Results.File(Pdf(ProfileLines(availed)), "application/pdf", "company-profile.pdf")
                : Results.NotFound());

        // Approve or ask for a revision of a paid output: 1 done, 0 not found or not paid yet,
        // 2 no revisions left (two per service). Standing in for the staff's work, a revision is
        // delivered at once: the output is issued again with the note in it, and is PAID again.
        app.MapPut("api/companyprofile", (UpdateStatusDTO request, ClaimsPrincipal user, StubData data) =>
        {
            if (!data.Availed.TryGetValue(request.ServiceItemId, out var availed) || availed.OwnerId != user.UserId()
                || availed.Status != DocumentServiceStatus.PAID
                || request.Status is not (DocumentServiceStatus.APPROVED or DocumentServiceStatus.FOR_REVISION))
                return Results.Text("0");
            if (request.Status == DocumentServiceStatus.FOR_REVISION)
            {
                if (availed.Revisions >= 2)
                    return Results.Text("2");
                availed.RevisionDetails.Add(request.RevisionDetails);
            }
            availed.Revisions++;
            availed.Status = request.Status == DocumentServiceStatus.FOR_REVISION ? DocumentServiceStatus.PAID : request.Status;
            return Results.Text("1");
        }).RequireAuthorization();

        var availedServices = app.MapGroup("api/availedservices").RequireAuthorization();

        availedServices.MapGet("availed-services", (int bizId, int take, int skip, ClaimsPrincipal user, StubData data)
            => data.Page(data.AvailedOf(bizId, user), take, skip));

        availedServices.MapGet("search-availed-service", (int bizId, int take, int skip, string? searchValue, ClaimsPrincipal user, StubData data)
            => data.Page(data.AvailedOf(bizId, user).Where(a => string.IsNullOrWhiteSpace(searchValue)
                || $"{a.Id} {a.AvailedService} {a.Email} {a.FullName} {a.Status}".Contains(searchValue.Trim(), StringComparison.OrdinalIgnoreCase)), take, skip));

        // A retainer's documents, for the business's latest availing of that service: a page for
        // each preview, and its PDF once paid for.
        availedServices.MapGet("availed-service-output", (string serviceName, int bizId, ClaimsPrincipal user, StubData data) =>
        {
            if (data.Business(bizId, user) is not { } biz || data.LatestAvailed(bizId, serviceName) is not { } availed)
                return Results.NotFound();
            string Link(string document) => $"/api/availedservices/document/{availed.FileKey}/{document}";
            string FileUrl(string document) => availed.Paid ? Link(document) + "/pdf" : string.Empty;
            return Results.Ok(new GetZALRIVOServiceOutput
            {
                AvailedServicesDTO = data.ToDto(availed),
                BusinessName = biz.As<GetBizDTO>().BusinessName ?? string.Empty,
                RevisionCount = availed.Revisions,
                BizPlanFileLink = Link("BizPlan"), BizPlanFileUrl = FileUrl("BizPlan"),
                BizOpsInternalLink = Link("BizOpsInternal"), BizOpsInternalUrl = FileUrl("BizOpsInternal"),
                BizOpsFranchiseeLink = Link("BizOpsFranchisee"), BizOpsFranchiseeUrl = FileUrl("BizOpsFranchisee"),
                FranchiseAgreementLink = Link("FranchiseAgreement"), FranchiseAgreementUrl = FileUrl("FranchiseAgreement"),
                FranchiseProposalLink = Link("FranchiseProposal"), FranchiseProposalUrl = FileUrl("FranchiseProposal"),
            });
        });

        // The page asks for a document's preview with HEAD before it shows it.
        app.MapMethods("api/availedservices/document/{key:guid}/{document}", ["GET", "HEAD"], (Guid key, string document, StubData data)
            => data.AvailedByKey(key) is { } availed && Documents.ContainsKey(document)
                ? Page(DocumentLines(availed, document)) : Results.NotFound());

        app.MapGet("api/availedservices/document/{key:guid}/{document}/pdf", (Guid key, string document, StubData data)
            => data.AvailedByKey(key) is { Paid: true } availed && Documents.ContainsKey(document)
                ? Results.File(Pdf(DocumentLines(availed, document)), "application/pdf", $"{document}.pdf")
                : Results.NotFound());

        app.MapGet("api/sbccore/get-zalrivo-core-output/{bizId:int}", (int bizId, ClaimsPrincipal user, StubData data) =>
        {
            if (data.Business(bizId, user) is null || data.LatestAvailed(bizId, "ZALRIVO Core") is not { } availed)
                return Results.NotFound();
            var start = availed.AvailedDate.Date;
            var days = Math.Max(availed.Service.DurationInDays, 4);
            return Results.Ok(new GetZALRIVOCoreDTO
            {
                AvailedServiceId = availed.Id,
                ProjectStatus = ProjectStatus.MeetingScheduled,
                FirstDraft = start.AddDays(days / 4),
                SecondPresentation = start.AddDays(days / 2),
                TrainingSupport = start.AddDays(days * 3 / 4),
                DateOfCompletion = start.AddDays(days),
                Comments = availed.Comments.ToList(),
            });
        }).RequireAuthorization();

        app.MapGet("api/sbcproject/availed", (int businessId, int availedId, ClaimsPrincipal user, StubData data) =>
        {
            if (data.Business(businessId, user) is not { } biz || !data.Availed.TryGetValue(availedId, out var availed) || availed.BizId != businessId)
                return Results.NotFound();
            var business = biz.As<GetBizDTO>();
            var owner = data.FindUser(availed.OwnerId);
            return Results.Ok(new GetProjectAvailedDTO
            {
                Id = availed.Id,
                ServiceName = availed.Service.Name,
                Amount = (float)availed.Service.Price,
                DateAvailed = availed.AvailedDate,
                LastUpdateDate = availed.Progress.Max(p => p.DateCompletion) ?? availed.AvailedDate,
                ProjectStatusTitle = data.ProjectStatusTitle(availed),
                ClientName = $"{owner?.FirstName} {owner?.LastName}".Trim(),
                ClientEmail = owner?.Email ?? string.Empty,
                ClientContact = business.Phone ?? string.Empty,
                ClientBusinessName = business.BusinessName ?? string.Empty,
                ClientNatureOfBusiness = business.NatureOfBusiness ?? string.Empty,
                Comments = availed.Comments.ToList(),
                Timeline = new GetTimelineDTO { TimelineItems = data.ProjectTimeline },
                ZALRIVOProject = new GetZALRIVOProjectDTO { ZALRIVOProjectStatusItems = availed.Progress.ToList() },
            });
        }).RequireAuthorization();

        app.MapPost("api/sbccore/create-comment", PostComment).RequireAuthorization();
        app.MapPost("api/sbcproject/create-comment", PostComment).RequireAuthorization();
    }

    private static IEnumerable<string> ProfileLines(StoredAvailed availed)
    {
        var d = availed.Details;
        yield return d.BusinessName;
        foreach (var (title, text) in new[] { ("About the company", d.Background), ("Vision", d.Vision), ("Mission", d.Mission), ("What sets us apart", d.USP) })
            if (!string.IsNullOrWhiteSpace(text))
                yield return $"{title}: {text}";
        foreach (var product in d.CompanyProductOrServices)
            yield return $"Product or service: {product.ProductOrServiceName} {product.Description}".TrimEnd();
        foreach (var member in d.TeamMember)
            yield return $"Team: {member.Name} {member.MemberProfile}".TrimEnd();
        foreach (var award in d.CompanyAwards)
            yield return $"Award: {award.Title} {award.Details}".TrimEnd();
        foreach (var line in RevisionLines(availed))
            yield return line;
    }

    private static IEnumerable<string> RevisionLines(StoredAvailed availed)
        => availed.RevisionDetails.Select((note, i) => $"Revision {i + 1}: {note}");

    /// <summary>A retainer's documents by the names of their links, each with what it is built from.</summary>
    private static readonly Dictionary<string, (string Title, Func<RegisterBizDTO, (string Label, object Value)[]> Fields)> Documents = new()
    {
        ["BizPlan"] = ("Business Strategy Plan", d => [("Objectives", d.Objectives), ("Long-term goal", d.LongTermGoal), ("Mission", d.Mission),
            ("Vision", d.Vision), ("Target market", d.TargetMarket), ("Market size", d.MarketSize), ("Competitors", d.Competitors),
            ("Strengths", d.Strengths), ("Weaknesses", d.Weaknesses), ("Opportunities", d.Opportunities), ("Threats", d.Threats)]),
        ["BizOpsInternal"] = ("Operations Manual Internal", d => [("Inventory process", d.BizOperationDTO.InventoryProcess),
            ("Pricing strategy", d.BizOperationDTO.PricingStrategy), ("Sales strategy", d.BizOperationDTO.SalesStrategy),
            ("Promotion", d.BizOperationDTO.Promotion), ("Product menu", string.Join(", ", d.BizOperationDTO.ProductMenu)),
            ("Permits", string.Join(", ", d.BizOperationDTO.BizPermit)),
            ("Manpower", string.Join(", ", d.BizOperationDTO.Manpowers.Select(m => $"{m.NumberOfEmployees} {m.Position}".Trim())))]),
        ["BizOpsFranchisee"] = ("Operations Manual Franchisee", d => [("Product menu", string.Join(", ", d.BizOperationDTO.ProductMenu)),
            ("Inventory process", d.BizOperationDTO.InventoryProcess), ("Pricing strategy", d.BizOperationDTO.PricingStrategy),
            ("Promotion", d.BizOperationDTO.Promotion), ("Franchise inclusions", d.BizFranchise.FranchiseInclusions)]),
        ["FranchiseAgreement"] = ("Franchise Agreement", d => [("Term of franchise", d.BizFranchise.TermOfFranchise),
            ("Term of renewal", d.BizFranchise.TermOfRenewal), ("Franchise fee", d.BizFranchise.FranchiseFee), ("Royalty fee", d.BizFranchise.RoyaltyFee),
            ("Renewal fee", d.BizFranchise.RenewalFee), ("Reservation fee", d.BizFranchise.ReservationFee), ("Down payment", d.BizFranchise.DownPayment)]),
        ["FranchiseProposal"] = ("Franchise Proposal", d => [("Franchise inclusions", d.BizFranchise.FranchiseInclusions),
            ("Franchise fee", d.BizFranchise.FranchiseFee), ("Down payment", d.BizFranchise.DownPayment), ("Initial capital", d.BizFinancial.InitialCapital),
            ("Monthly gross sales", d.BizFinancial.MonthlyGrossSales), ("Monthly net income", d.BizFinancial.MonthlyNetIncome),
            ("Annual net profit", d.BizFinancial.AnnualNetProfit)]),
    };

    /// <summary>The business and the document's title, each field that was entered, then the revisions asked.</summary>
    private static IEnumerable<string> DocumentLines(StoredAvailed availed, string document)
    {
        var (title, fields) = Documents[document];
        return fields(availed.Details).Select(f => (f.Label, Text: Convert.ToString(f.Value, CultureInfo.InvariantCulture)))
            .Where(f => f.Text is not ("" or "0")).Select(f => $"{f.Label}: {f.Text}")
            .Prepend($"{availed.Details.BusinessName}: {title}").Concat(RevisionLines(availed));
    }

    /// <summary>An output's page: its first line as the heading, each other line a paragraph.</summary>
    private static IResult Page(IEnumerable<string> lines)
        => Results.Content("<html><body style=\"font-family:sans-serif;padding:40px\">" + string.Concat(lines
            .Select((line, i) => i == 0 ? $"<h1>{WebUtility.HtmlEncode(line)}</h1>" : $"<p>{WebUtility.HtmlEncode(line)}</p>")) + "</body></html>", "text/html");

    /// <summary>A one-page PDF with each line as a line of text.</summary>
    private static byte[] Pdf(IEnumerable<string> lines)
    {
        static string Escape(string text) => new string(text.Select(c => c > 255 || c < 32 ? '?' : c).ToArray())
            .Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
        var content = "BT /F1 12 Tf 50 760 Td 18 TL\n" + string.Concat(lines.Select(line => $"({Escape(line)}) Tj T*\n")) + "ET";
        string[] objects =
        [
            "<< /Type /Catalog /Pages 2 0 R >>",
            "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
            "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
            $"<< /Length {content.Length} >>\nstream\n{content}\nendstream",
            "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
        ];
        var pdf = new StringBuilder("%PDF-1.4\n");
        var offsets = new List<int>();
        for (var i = 0; i < objects.Length; i++)
        {
            offsets.Add(pdf.Length);
            pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
        }
        var xref = pdf.Length;
        pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
        foreach (var offset in offsets)
            pdf.Append($"{offset:D10} 00000 n \n");
        pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF");
        return Encoding.Latin1.GetBytes(pdf.ToString());
    }

    /// <summary>1 when the comment was stored (and pushed to every open page), 0 otherwise.</summary>
    private static async Task<int> PostComment([FromQuery] int availedId, [FromQuery] string? comment, ClaimsPrincipal user, StubData data, IHubContext<ServiceHub> hub)
    {
        if (string.IsNullOrWhiteSpace(comment) || !data.Availed.TryGetValue(availedId, out var availed) || availed.OwnerId != user.UserId())
            return 0;
        // In Manila time, as the client reads comment times (Helpers.GetTimeElapsed).
        var stored = new GetCommentsDTO { SenderId = user.UserId(), CommentMessage = comment,
            DateCreated = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, TimeZoneInfo.FindSystemTimeZoneById("Asia/Manila")) };
        lock (availed.Comments)
            availed.Comments.Add(stored);
        await hub.Clients.All.SendAsync("ReceiveMessage", new GetCommentDTO
        {
            UserAvailedServiceId = availed.Id,
            SenderId = stored.SenderId,
            Message = stored.CommentMessage,
            DateCreated = stored.DateCreated,
        });
        return 1;
    }
}

public partial class StubData
{
    private int lastAvailedId;
    public List<GetZALRIVOServiceDTO> OfferedServices { get; } = LoadJson<GetZALRIVOServiceDTO>("offered-services.json");
    public List<TimelineItemDTO> ProjectTimeline { get; } = LoadJson<TimelineItemDTO>("project-timeline.json");
    public ConcurrentDictionary<int, StoredAvailed> Availed { get; } = new();

    /// <summary>
    /// Stores an availing of an offered service for the business, with the details entered for it;
    /// answers 1, or the caller's code for the reason it was refused.
    /// </summary>
    public int Avail(StoredBusiness? biz, int serviceId, RegisterBizDTO details, int alreadyAvailed, int notOffered, int missing)
    {
        if (biz == null || string.IsNullOrWhiteSpace(details.BusinessName))
            return missing;
        // The client sends no list where the business has none (a business without products).
        details.CompanyProductOrServices ??= [];
        details.TeamMember ??= [];
        details.CompanyAwards ??= [];
        if (OfferedServices.FirstOrDefault(s => s.Id == serviceId && s.IsActive) is not { } service)
            return notOffered;
        if (Availed.Values.Any(a => a.BizId == biz.Id && a.Service.Id == serviceId && a.Status != DocumentServiceStatus.APPROVED))
            return alreadyAvailed;
        var availed = new StoredAvailed
        {
            Id = Interlocked.Increment(ref lastAvailedId),
            BizId = biz.Id,
            OwnerId = biz.OwnerId,
            Service = service,
            Details = details,
            // The request is taken on at once: its output (still unpaid) can be opened.
            Status = DocumentServiceStatus.Accepted,
        };
        // Only a service whose output is the project page (as AvailedServices routes them) has a timeline.
        if (service.Name != "Company Profile" && service.ServiceType != ServiceType.Retainers)
            availed.Progress.Add(new GetZALRIVOProjectStatusItemDTO { Id = 1, TimelineItemId = ProjectTimeline[0].Id, DateCompletion = availed.AvailedDate });
        Availed[availed.Id] = availed;
        return 1;
    }

    /// <summary>The availed service whose output's URLs carry that key.</summary>
    public StoredAvailed? AvailedByKey(Guid key) => Availed.Values.FirstOrDefault(a => a.FileKey == key);

    public StoredAvailed? LatestAvailed(int bizId, string serviceName)
        => Availed.Values.Where(a => a.BizId == bizId && a.Service.Name.Equals(serviceName, StringComparison.OrdinalIgnoreCase))
            .OrderByDescending(a => a.Id).FirstOrDefault();

    public IEnumerable<GetAvailedServicesDTO> AvailedOf(int bizId, ClaimsPrincipal user)
        => Business(bizId, user) == null ? [] : Availed.Values.Where(a => a.BizId == bizId).OrderByDescending(a => a.Id).Select(ToDto);

    public PaginatedTableResponse<T> Page<T>(IEnumerable<T> rows, int take, int skip)
    {
        var list = rows.ToList();
        return new PaginatedTableResponse<T> { Count = list.Count, ResponseData = list.Skip(skip).Take(take).ToList() };
    }

    public string ProjectStatusTitle(StoredAvailed availed)
        => ProjectTimeline.FirstOrDefault(t => t.Id == availed.Progress.LastOrDefault()?.TimelineItemId)?.Title ?? string.Empty;

    public GetAvailedServicesDTO ToDto(StoredAvailed availed)
    {
        var owner = FindUser(availed.OwnerId);
        var biz = Businesses.TryGetValue(availed.BizId, out var b) ? b.As<GetBizDTO>() : new GetBizDTO();
        var dto = new GetAvailedServicesDTO
        {
            Id = availed.Id,
            AvailedService = availed.Service.Name,
            ServiceType = availed.Service.ServiceType,
            Price = (float)availed.Service.Price,
            AvailedDate = availed.AvailedDate,
            Email = owner?.Email ?? string.Empty,
            FullName = $"{owner?.FirstName} {owner?.LastName}".Trim(),
            Status = availed.Status,
            ProjectStatusTitle = ProjectStatusTitle(availed),
            Payment = ServicePayment(availed.Id),
        };
        // The invoice for an availed service bills its one service, and is the one its payment pays.
        dto.Invoice = new GetZALRIVOInvoiceDTO
        {
            Id = AddServiceInvoice(availed.BizId, dto).Id,
            DateCreated = availed.AvailedDate,
            FullName = dto.FullName,
            UserEmail = dto.Email,
            BusinessName = biz.BusinessName ?? string.Empty,
            BusinessEmail = biz.CompanyEmail ?? string.Empty,
            BusinessPhone = biz.Phone ?? string.Empty,
            BusinessAddress = biz.Address ?? string.Empty,
            TotalAmount = dto.Price,
            Payment = dto.Payment,
            InvoiceItems = [new GetZALRIVOInvoiceItemDTO { Description = availed.Service.Name, Quantity = 1, UnitPrice = availed.Service.Price, TotalPrice = availed.Service.Price }],
        };
        return dto;
    }
}
