/*
 * Read model for a purchase order payment: who paid, which order and branch, the bank type,
 * amount, reference number and description, and the attached images as a list of carousel items.
 */
using RaldaTor.Shared.Enum;

namespace RaldaTor.Shared.DTOs.PaymentCycleDTO.POPaymentDTO;

public class GetPOPaymentDTO
{
    public BankType BankType { get; set; }
    public string BranchName { get; set; } = string.Empty;
    public DateTime CreatedAt { get; set; }
    public string DeliveryMethod { get; set; } = string.Empty;
    public string Email { get; set; } = string.Empty;
    public string FullName { get; set; } = string.Empty;
    public int OrderId { get; set; }
    public decimal PaymentAmount { get; set; }
    public List<GetPOPaymentCarouselDTO> PaymentCarousels { get; set; } = new();
    public string PaymentDescription { get; set; } = string.Empty;
    public string RefNo { get; set; } = string.Empty;
}

public class GetPOPaymentCarouselDTO
{
    public string ImageURL { get; set; } = string.Empty;
}
