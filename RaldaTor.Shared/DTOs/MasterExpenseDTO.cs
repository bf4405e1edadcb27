/*
 * Expense data: a create payload, and a read model that adds Id. Each expense has an amount, a
 * category enum, an optional date, the paid company, and a receipt number and image.
 */
using RaldaTor.Shared.Enum;

namespace RaldaTor.Shared.DTOs.MasterExpenseDTO;

public class CreateMasterExpenseDTO
{
    public decimal Amount { get; set; }
    public string Description { get; set; } = string.Empty;
    public ExpenseCategory ExpenseCategory { get; set; }
    /// <summary>
    /// Nullable, so a form can start with no date chosen.
    /// </summary>
    public DateTime? ExpenseDate { get; set; }
    public string PaidCompany { get; set; } = string.Empty;
    public string ReceiptImage { get; set; } = string.Empty;
    public string ReceiptNo { get; set; } = string.Empty;
}

public class GetMasterExpenseDTO
{
    public decimal Amount { get; set; }
    public string Description { get; set; } = string.Empty;
    public ExpenseCategory ExpenseCategory { get; set; }
    public DateTime? ExpenseDate { get; set; }
    public int Id { get; set; }
    public string PaidCompany { get; set; } = string.Empty;
    public string ReceiptImage { get; set; } = string.Empty;
    public string ReceiptNo { get; set; } = string.Empty;
}
