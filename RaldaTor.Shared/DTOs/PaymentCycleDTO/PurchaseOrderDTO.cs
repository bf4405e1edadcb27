/*
 * Purchase order data. GetOrderDTO gathers an order's branch, contact details and items with its
 * status tracks for order approval and receipt, payment approval and delivery. The order, payment,
 * delivery and invoice each have their own last-update time, and rejections of the order and of
 * the payment keep separate reasons. RejectPODTO carries only a reason.
 */
using RaldaTor.Shared.Enum;

namespace RaldaTor.Shared.DTOs.PaymentCycleDTO.PurchaseOrderDTO;

public class GetOrderDTO
{
    public int BranchId { get; set; }
    public string BranchLocation { get; set; } = string.Empty;
    public string BranchName { get; set; } = string.Empty;
    public string Comments { get; set; } = string.Empty;
    public string Contact { get; set; } = string.Empty;
    public DateTime CreatedAt { get; set; }
    public DateTime DeliveryLastUpdate { get; set; }
    public string DeliveryMethod { get; set; } = string.Empty;
    public string DeliveryNotes { get; set; } = string.Empty;
    public DeliveryStatus DeliveryStatus { get; set; }
    public string Deliveryaddress { get; set; } = string.Empty;
    /// <summary>
    /// ETA is the only nullable date; the last-update times are plain DateTime and read as
    /// DateTime.MinValue when unset.
    /// </summary>
    public DateTime? ETA { get; set; }
    public string Email { get; set; } = string.Empty;
    public string FullName { get; set; } = string.Empty;
    public DateTime InvoiceLastUpdate { get; set; }
    public ApprovalStatus OrderApprovalStatus { get; set; }
    public string OrderDescription { get; set; } = string.Empty;
    public int OrderId { get; set; }
    public List<GetOrderItemsDTO> OrderItems { get; set; } = new();
    public ReceiveStatus OrderReceiveStatus { get; set; }
    public string OrderRejectReason { get; set; } = string.Empty;
    public ApprovalStatus PaymentApproval { get; set; }
    public DateTime PaymentLastUpdate { get; set; }
    public string PaymentRejectReason { get; set; } = string.Empty;
}

/// <summary>
/// Subtotal is sent as its own value rather than computed here; for 3 units at 25.00, a consistent
/// sender gives 75.00.
/// </summary>
public class GetOrderItemsDTO
{
    public int OrderQty { get; set; }
    public decimal Price { get; set; }
    public string ProductName { get; set; } = string.Empty;
    public decimal Subtotal { get; set; }
}

public class RejectPODTO
{
    public string Reason { get; set; } = string.Empty;
}
