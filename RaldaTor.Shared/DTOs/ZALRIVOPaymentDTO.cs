/*
 * Data shapes for client payments: Create and Update carry what the client submits, GetPaymentDTO
 * returns one stored payment with its approval state, and GetAllPaymentsDTO is a table row. That
 * row joins a payment to the client's contact details and to the optional appointment and availed
 * service the payment belongs to. Receipt images travel as carousel items, and in the Create and
 * Update forms each item also holds the owning payment's id.
 */
using RaldaTor.Shared.DTOs.AppoinmentDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;
using RaldaTor.Shared.Enum;

namespace RaldaTor.Shared.DTOs.ZALRIVOPaymentDTO;

public class CreatePaymentDTO
{
    public float Amount { get; set; }
    public int AppointmentId { get; set; }
    public int AvailedServiceId { get; set; }
    public BankType BankType { get; set; }
    /// <summary>
    /// Nullable here, while UpdatePaymentDTO and GetPaymentDTO use a plain int Id.
    /// </summary>
    public int? Id { get; set; }
    public int InvoiceId { get; set; }
    public List<CreateZALRIVOPaymentCarouselDTO> PaymentCarousel { get; set; } = new();
    public List<string> PaymentImgs { get; set; } = new();
    public string RefNo { get; set; } = string.Empty;
}

/// <summary>
/// Links one receipt image URL to a payment by ZALRIVOPaymentId; GetPaymentCarouselDTO is the read
/// form and carries only the URL.
/// </summary>
public class CreateZALRIVOPaymentCarouselDTO
{
    public string PaymentImageUrl { get; set; } = string.Empty;
    public int ZALRIVOPaymentId { get; set; }
}

/// <summary>
/// PaymentTable lists these as rows and hands a single one to its detail dialog and its receipt
/// dialog.
/// </summary>
public class GetAllPaymentsDTO
{
    public string Address { get; set; } = string.Empty;
    public ApprovalStatus ApprovalStatus { get; set; }
    public BankType BankType { get; set; }
    public string Email { get; set; } = string.Empty;
    public string FullName { get; set; } = string.Empty;
    public string Phone { get; set; } = string.Empty;
    public string RefNo { get; set; } = string.Empty;
    public string RejectReason { get; set; } = string.Empty;
    public GetAvailedServicesDTO? UserAvailedService { get; set; }
    public GetAppointmentDTO? ZALRIVOAppointment { get; set; }
    public List<GetPaymentCarouselDTO> ZALRIVOPaymentCarousel { get; set; } = new();
}

public class GetPaymentCarouselDTO
{
    public string PaymentImageUrl { get; set; } = string.Empty;
}

public class GetPaymentDTO
{
    public float Amount { get; set; }
    public int AppointmentId { get; set; }
    public int AvailedServiceId { get; set; }
    public BankType BankType { get; set; }
    public int Id { get; set; }
    public List<GetPaymentCarouselDTO> PaymentCarousel { get; set; } = new();
    public List<string> PaymentImgs { get; set; } = new();
    public ApprovalStatus PaymentStatus { get; set; }
    public string RefNo { get; set; } = string.Empty;
}

public class UpdatePaymentDTO
{
    public float Amount { get; set; }
    public int AppointmentId { get; set; }
    public int AvailedServiceId { get; set; }
    public BankType BankType { get; set; }
    public int Id { get; set; }
    public List<CreateZALRIVOPaymentCarouselDTO> PaymentCarousel { get; set; } = new();
    public List<string> PaymentImgs { get; set; } = new();
    public string RefNo { get; set; } = string.Empty;
}
