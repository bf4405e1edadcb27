/*
 * Holds one offered service's details. Its eleven properties match GetZALRIVOServiceDTO by name
 * and type, so an instance can be filled from that DTO one property at a time.
 */
using RaldaTor.Shared.Enum;

namespace RaldaTor.ObjectState;

public class ServiceState
{
    public DateTime CreatedDate { get; set; }
    public string Description { get; set; } = string.Empty;
    public int DurationInDays { get; set; }
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public string Name { get; set; } = string.Empty;
    public decimal Price { get; set; }
    public string ServiceImage { get; set; } = string.Empty;
    public ServiceType ServiceType { get; set; }
    public string ServiceVideo { get; set; } = string.Empty;
    public DateTime UpdatedDate { get; set; }
}
