/*
 * Invoice data: a list row with id, date, total and payment approval, and a full invoice with
 * customer and business contact details, line items and an optional payment.
 */
using RaldaTor.Shared.DTOs.AppoinmentDTO;
using RaldaTor.Shared.DTOs.ZALRIVOPaymentDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;
using RaldaTor.Shared.Enum;

namespace RaldaTor.Shared.DTOs.ZALRIVOInvoiceDTO;

public class GetAllZALRIVOInvoiceDTO
{
    public DateTime DateCreated { get; set; }
    public int Id { get; set; }
    public ApprovalStatus PaymentApproval { get; set; }
    public decimal TotalAmount { get; set; }
}

public class GetZALRIVOInvoiceDTO
{
    public string Address { get; set; } = string.Empty;
    public DateTime ApprovalDate { get; set; }
    public string BusinessAddress { get; set; } = string.Empty;
    public string BusinessEmail { get; set; } = string.Empty;
    public string BusinessName { get; set; } = string.Empty;
    public string BusinessPhone { get; set; } = string.Empty;
    public string Contact { get; set; } = string.Empty;
    public DateTime DateCreated { get; set; }
    public string FullName { get; set; } = string.Empty;
    public int Id { get; set; }
    public List<GetZALRIVOInvoiceItemDTO> InvoiceItems { get; set; } = new();
    public GetPaymentDTO? Payment { get; set; }
    public DateTime? PaymentDate { get; set; }
    /// <summary>
    /// TotalAmount is a float here but a decimal in GetAllZALRIVOInvoiceDTO and in the item prices.
    /// </summary>
    public float TotalAmount { get; set; }
    public string UserEmail { get; set; } = string.Empty;
}

/// <summary>
/// One invoice line, which may point to an appointment or an availed service (both nullable);
/// TotalPrice is sent alongside UnitPrice and Quantity rather than computed here.
/// </summary>
public class GetZALRIVOInvoiceItemDTO
{
    public GetAppointmentDTO? AppointmentDTO { get; set; }
    public GetAvailedServicesDTO? AvailedServicesDTO { get; set; }
    public string Description { get; set; } = string.Empty;
    public int Quantity { get; set; }
    public decimal TotalPrice { get; set; }
    public decimal UnitPrice { get; set; }
}
