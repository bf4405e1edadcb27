/*
 * Sales summary for a branch session: cash and e-cash totals, gross, discount and net totals, and
 * one row per product with its purchase count and subtotal.
 */
namespace RaldaTor.Shared.DTOs.BranchSessionDTO;

/// <summary>
/// The totals are stored as given; nothing here derives NetTotal or PurchaseCountTotal from the
/// order rows.
/// </summary>
public class GetBranchSessionDTO
{
    public decimal CashTotal { get; set; }
    public decimal DiscountTotal { get; set; }
    public decimal ECashTotal { get; set; }
    public decimal GrossTotal { get; set; }
    public decimal NetTotal { get; set; }
    public List<GetSessionOrderDTO> OrderItems { get; set; } = new();
    public int PurchaseCountTotal { get; set; }
}

public class GetSessionOrderDTO
{
    public string ImageUrl { get; set; } = string.Empty;
    public string ProductName { get; set; } = string.Empty;
    public int PurchaseCount { get; set; }
    public decimal SubTotal { get; set; }
}
