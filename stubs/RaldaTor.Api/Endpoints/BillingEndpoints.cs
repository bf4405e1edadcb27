// Stand-in for the back-end's invoice and payment APIs (api/sbcinvoice, api/sbcpayment): an
// invoice for each paid appointment and availed service, its items and total from stored data,
// and the client's payments with their receipt images and approval status, kept in memory.
using RaldaTor.Shared.DTOs.ZALRIVOInvoiceDTO;
using RaldaTor.Shared.DTOs.ZALRIVOPaymentDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;
using RaldaTor.Shared.DTOs.BizDTO;
using RaldaTor.Shared.Enum;
using RaldaTor.Shared.Response;
using System.Collections.Concurrent;
using System.Security.Claims;

namespace RaldaTor.Api;

public class StoredInvoiceItem
{
    public string Description { get; init; } = string.Empty;
    public int Quantity { get; init; } = 1;
    public decimal UnitPrice { get; init; }
}

public class StoredInvoice
{
    public int Id { get; init; }
    public int BizId { get; init; }
    public DateTime DateCreated { get; init; } = DateTime.Now;
    public int? AppointmentId { get; init; }
    public int? AvailedServiceId { get; init; }
    /// <summary>The availed service as its owner's stub described it when the invoice was issued.</summary>
    public GetAvailedServicesDTO? AvailedService { get; init; }
    public List<StoredInvoiceItem> Items { get; } = new();
    public decimal Total => Items.Sum(i => i.UnitPrice * i.Quantity);
}

public class StoredPayment
{
    public int Id { get; init; }
    public int BizId { get; init; }
    public int InvoiceId { get; init; }
    public int AppointmentId { get; init; }
    public int AvailedServiceId { get; init; }
    public BankType BankType { get; set; }
    public float Amount { get; set; }
    public string RefNo { get; set; } = string.Empty;
    public List<string> Receipts { get; set; } = new();
    public ApprovalStatus Status { get; set; } = ApprovalStatus.Pending;
    public string RejectReason { get; set; } = string.Empty;
    public DateTime DateCreated { get; set; } = DateTime.Now;
}

public static class BillingEndpoints
{
    public static void MapBillingEndpoints(this WebApplication app)
    {
        var invoice = app.MapGroup("api/sbcinvoice").RequireAuthorization();

        // An invoice that is not the caller's answers JSON null, which the invoice page shows as "Page not found."
        invoice.MapGet("get-invoice", (int BizId, int InvoiceId, ClaimsPrincipal principal, StubData data)
            => data.Business(BizId, principal) != null && data.Invoices.TryGetValue(InvoiceId, out var found) && found.BizId == BizId
                ? Results.Ok(data.InvoiceDTO(found)) : Results.Text("null", "application/json"));

        invoice.MapGet("get-paginated-invoice", (int BizId, int Skip, int Take, ClaimsPrincipal principal, StubData data)
            => data.InvoicePage(BizId, principal, Take, Skip, null));

        invoice.MapGet("search-invoice", (int BizId, int Skip, int Take, string? SearchValue, ClaimsPrincipal principal, StubData data)
            => data.InvoicePage(BizId, principal, Take, Skip, SearchValue));

        var payment = app.MapGroup("api/sbcpayment").RequireAuthorization();

        // The new payment's id, or 0 when it cannot be taken: not the caller's invoice, already paid
        // (a payment waiting or approved), less than the total, or without reference or receipt.
        payment.MapPost("create-payment", (CreatePaymentDTO request, ClaimsPrincipal principal, StubData data) =>
        {
            var found = data.InvoiceFor(request.InvoiceId, request.AppointmentId, request.AvailedServiceId);
            if (found == null || data.Business(found.BizId, principal) == null
                || data.LastPayment(found.Id) is { Status: not ApprovalStatus.Rejected }
                || !StubData.PaymentIsComplete(request.Amount, request.RefNo, request.PaymentImgs, found))
                return 0;
            var stored = new StoredPayment
            {
                Id = data.NextId(), BizId = found.BizId, InvoiceId = found.Id,
                AppointmentId = found.AppointmentId ?? 0, AvailedServiceId = found.AvailedServiceId ?? 0,
                BankType = request.BankType, Amount = request.Amount, RefNo = request.RefNo, Receipts = request.PaymentImgs.ToList(),
            };
            data.Payments[stored.Id] = stored;
            if (stored.AvailedServiceId != 0)
                data.AvailedServicePaid?.Invoke(stored.AvailedServiceId);
            return stored.Id;
        });

        // 1 resubmitted, 0 not found, 2 refused (only a rejected payment can be resubmitted, complete).
        payment.MapPut("update-payment", (UpdatePaymentDTO request, ClaimsPrincipal principal, StubData data) =>
        {
            if (!data.Payments.TryGetValue(request.Id, out var stored) || data.Business(stored.BizId, principal) == null)
                return 0;
            if (stored.Status != ApprovalStatus.Rejected || !data.Invoices.TryGetValue(stored.InvoiceId, out var found)
                || !StubData.PaymentIsComplete(request.Amount, request.RefNo, request.PaymentImgs, found))
                return 2;
            stored.BankType = request.BankType;
            stored.Amount = request.Amount;
            stored.RefNo = request.RefNo;
            stored.Receipts = request.PaymentImgs.ToList();
            stored.Status = ApprovalStatus.Pending;
            stored.RejectReason = string.Empty;
            stored.DateCreated = DateTime.Now;
            if (stored.AvailedServiceId != 0)
                data.AvailedServicePaid?.Invoke(stored.AvailedServiceId);
            return 1;
        });

        payment.MapGet("get-payments", (int BizId, int Take, int Skip, string? ApprovalStatus, ClaimsPrincipal principal, StubData data)
            => data.PaymentPage(BizId, principal, Take, Skip, Enum.TryParse<ApprovalStatus>(ApprovalStatus, out var status) ? status : null, null));

        payment.MapGet("search-payment", (int BizId, int Take, int Skip, string? SearchValue, ClaimsPrincipal principal, StubData data)
            => data.PaymentPage(BizId, principal, Take, Skip, null, SearchValue));

        payment.MapGet("paginated-counts/{bizId:int}", (int bizId, ClaimsPrincipal principal, StubData data) =>
        {
            var payments = data.Business(bizId, principal) == null ? new List<StoredPayment>() : data.Payments.Values.Where(p => p.BizId == bizId).ToList();
            return new PaginatedCountsResponse
            {
                AllCount = payments.Count,
                PendingCount = payments.Count(p => p.Status == ApprovalStatus.Pending),
                ApprovedCount = payments.Count(p => p.Status == ApprovalStatus.Approved),
                RejectedCount = payments.Count(p => p.Status == ApprovalStatus.Rejected),
            };
        });
    }
}

public partial class StubData
{
    /// <summary>The layout's badges: the business's appointments still to come and its payments awaiting approval.</summary>
    partial void CountPending(int bizId, ref int appointments, ref int payments)
    {
        appointments = Appointments.Values.Count(a => a.BizId == bizId && a.Date.Date >= DateTime.Today);
        payments = Payments.Values.Count(p => p.BizId == bizId && p.Status == ApprovalStatus.Pending);
    }

    public ConcurrentDictionary<int, StoredInvoice> Invoices { get; } = new();
    public ConcurrentDictionary<int, StoredPayment> Payments { get; } = new();

    /// <summary>
    /// Raised with the availed service's id when a payment for it is stored: the availed-services
    /// stand-in marks that service PAID, which unlocks its deliverable.
    /// </summary>
    public Action<int>? AvailedServicePaid { get; set; }

    public StoredInvoice AddInvoice(int bizId, string description, decimal price, int? appointmentId = null, GetAvailedServicesDTO? availedService = null)
    {
        var invoice = new StoredInvoice { Id = NextId(), BizId = bizId, AppointmentId = appointmentId, AvailedServiceId = availedService?.Id, AvailedService = availedService };
        invoice.Items.Add(new StoredInvoiceItem { Description = description, UnitPrice = price });
        Invoices[invoice.Id] = invoice;
        return invoice;
    }

    /// <summary>Issues the invoice of an availed service (for the availed-services stand-in to call when a service is availed).</summary>
    public StoredInvoice AddServiceInvoice(int bizId, GetAvailedServicesDTO service)
        => ServiceInvoice(service.Id) ?? AddInvoice(bizId, service.AvailedService, (decimal)service.Price, availedService: service);

    public StoredInvoice? ServiceInvoice(int availedServiceId) => Invoices.Values.FirstOrDefault(i => i.AvailedServiceId == availedServiceId);

    /// <summary>The last payment stored for an availed service, as GetAvailedServicesDTO.Payment carries it.</summary>
    public GetPaymentDTO? ServicePayment(int availedServiceId)
        => ServiceInvoice(availedServiceId) is { } invoice && LastPayment(invoice.Id) is { } payment ? PaymentDTO(payment) : null;

    public StoredInvoice? InvoiceFor(int invoiceId, int appointmentId, int availedServiceId)
        => Invoices.TryGetValue(invoiceId, out var invoice) ? invoice
           : Invoices.Values.FirstOrDefault(i => (appointmentId != 0 && i.AppointmentId == appointmentId) || (availedServiceId != 0 && i.AvailedServiceId == availedServiceId));

    public StoredPayment? LastPayment(int invoiceId)
        => Payments.Values.Where(p => p.InvoiceId == invoiceId).MaxBy(p => p.Id);

    public static bool PaymentIsComplete(float amount, string? refNo, List<string>? receipts, StoredInvoice invoice)
        => (decimal)amount >= invoice.Total && !string.IsNullOrWhiteSpace(refNo) && receipts is { Count: > 0 };

    public GetPaymentDTO PaymentDTO(StoredPayment p) => new()
    {
        Id = p.Id, Amount = p.Amount, AppointmentId = p.AppointmentId, AvailedServiceId = p.AvailedServiceId, BankType = p.BankType,
        RefNo = p.RefNo, PaymentStatus = p.Status, PaymentImgs = p.Receipts.ToList(),
        PaymentCarousel = p.Receipts.Select(url => new GetPaymentCarouselDTO { PaymentImageUrl = url }).ToList(),
    };

    private StubUser? OwnerOf(int bizId) => Businesses.TryGetValue(bizId, out var b) ? FindUser(b.OwnerId) : null;

    public GetZALRIVOInvoiceDTO InvoiceDTO(StoredInvoice invoice)
    {
        var business = Businesses.TryGetValue(invoice.BizId, out var b) ? b.As<GetBizDTO>() : new GetBizDTO();
        var owner = OwnerOf(invoice.BizId) ?? new StubUser();
        var payment = LastPayment(invoice.Id);
        var appointment = invoice.AppointmentId is { } appointmentId && Appointments.TryGetValue(appointmentId, out var a) ? AppointmentDTO(a, withInvoice: false) : null;
        var service = invoice.AvailedService;
        if (service != null)
            service.Payment = payment == null ? null : PaymentDTO(payment);
        return new GetZALRIVOInvoiceDTO
        {
            Id = invoice.Id, DateCreated = invoice.DateCreated, ApprovalDate = invoice.DateCreated,
            BusinessName = business.BusinessName ?? string.Empty, BusinessAddress = business.Address, BusinessEmail = business.CompanyEmail, BusinessPhone = business.Phone,
            FullName = $"{owner.FirstName} {owner.LastName}".Trim(), Address = owner.Address, Contact = owner.Phone, UserEmail = owner.Email,
            InvoiceItems = invoice.Items.Select(i => new GetZALRIVOInvoiceItemDTO
            {
                Description = i.Description, Quantity = i.Quantity, UnitPrice = i.UnitPrice, TotalPrice = i.UnitPrice * i.Quantity,
                AppointmentDTO = appointment, AvailedServicesDTO = service,
            }).ToList(),
            Payment = payment == null ? null : PaymentDTO(payment),
            PaymentDate = payment?.DateCreated,
            TotalAmount = (float)invoice.Total,
        };
    }

    public PaginatedTableResponse<GetAllZALRIVOInvoiceDTO> InvoicePage(int bizId, ClaimsPrincipal principal, int take, int skip, string? search)
    {
        var found = Business(bizId, principal) == null ? new List<GetAllZALRIVOInvoiceDTO>()
            : Invoices.Values.Where(i => i.BizId == bizId).OrderByDescending(i => i.Id)
                .Select(i => (Row: new GetAllZALRIVOInvoiceDTO { Id = i.Id, DateCreated = i.DateCreated, TotalAmount = i.Total, PaymentApproval = LastPayment(i.Id)?.Status ?? ApprovalStatus.Pending }, Items: string.Join(" ", i.Items.Select(item => item.Description))))
                .Where(i => BackOfficePaging.Matches(search, i.Row.Id, i.Row.PaymentApproval, i.Row.TotalAmount, i.Row.DateCreated.ToString("MMMM dd, yyyy"), i.Items))
                .Select(i => i.Row).ToList();
        return BackOfficePaging.Page(found, take, skip);
    }

    public PaginatedTableResponse<GetAllPaymentsDTO> PaymentPage(int bizId, ClaimsPrincipal principal, int take, int skip, ApprovalStatus? status, string? search)
    {
        var owner = OwnerOf(bizId) ?? new StubUser();
        var found = Business(bizId, principal) == null ? new List<GetAllPaymentsDTO>()
            : Payments.Values.Where(p => p.BizId == bizId && (status == null || p.Status == status)).OrderByDescending(p => p.Id)
                .Select(p => new GetAllPaymentsDTO
                {
                    ApprovalStatus = p.Status, BankType = p.BankType, RefNo = p.RefNo, RejectReason = p.RejectReason,
                    FullName = $"{owner.FirstName} {owner.LastName}".Trim(), Email = owner.Email, Phone = owner.Phone, Address = owner.Address,
                    ZALRIVOAppointment = Appointments.TryGetValue(p.AppointmentId, out var a) ? AppointmentDTO(a, withInvoice: false) : null,
                    UserAvailedService = ServiceInvoice(p.AvailedServiceId)?.AvailedService,
                    ZALRIVOPaymentCarousel = p.Receipts.Select(url => new GetPaymentCarouselDTO { PaymentImageUrl = url }).ToList(),
                })
                .Where(p => BackOfficePaging.Matches(search, p.RefNo, p.ApprovalStatus, p.BankType, p.ZALRIVOAppointment?.BizConcern, p.ZALRIVOAppointment?.AppointmentType, p.UserAvailedService?.AvailedService))
                .ToList();
        return BackOfficePaging.Page(found, take, skip);
    }
}
