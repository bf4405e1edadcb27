/*
 * Purchase order delivery data. SetDeliveryDTO sends notes, an optional ETA and image URLs.
 * GetPODeliveryDTO returns the same data with each image wrapped in a carousel item.
 */
namespace RaldaTor.Shared.DTOs.PaymentCycleDTO.PODeliveryDTO;

public class GetPODeliveryDTO
{
    public List<GetPODeliveryCarouselDTO> DeliveryCarousels { get; set; } = new();
    public string DeliveryNotes { get; set; } = string.Empty;
    public DateTime? ETA { get; set; }
}

public class SetDeliveryDTO
{
    public string DeliveryNotes { get; set; } = string.Empty;
    public DateTime? ETA { get; set; }
    public List<string> ImageURLs { get; set; } = new();
}

public class GetPODeliveryCarouselDTO
{
    public string ImageURL { get; set; } = string.Empty;
}
