/*
 * Discount data: a create payload, and a read model that adds Id and IsActive. Both carry a fixed
 * Amount and a Percentage beside a DiscType string.
 */
using System.ComponentModel.DataAnnotations;

namespace RaldaTor.Shared.DTOs.DiscountDTO;

public class CreateDiscountDTO
{
    public decimal Amount { get; set; }
    public string Code { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
    public string DiscType { get; set; } = string.Empty;
    /// <summary>
    /// Required is placed on a nullable DateTime, so validation fails while the date is still null,
    /// even though the type lets a form start empty.
    /// </summary>
    [Required]
    public DateTime? From { get; set; }
    public decimal Percentage { get; set; }
    [Required]
    public DateTime? To { get; set; }
}

public class GetDiscountDTO
{
    public decimal Amount { get; set; }
    public string Code { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
    public string DiscType { get; set; } = string.Empty;
    public DateTime? From { get; set; }
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public decimal Percentage { get; set; }
    public DateTime? To { get; set; }
}
