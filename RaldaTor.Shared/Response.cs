/*
 * Shared response and request types for paged tables and dashboard cards. GetPaginatedDTO gathers
 * the filters that several tables use. PaginatedTableResponse returns one page of rows plus the
 * total Count, which PaymentTable uses as its item count.
 */
using RaldaTor.Shared.Enum;

namespace RaldaTor.Shared.Response;

public class DashboardCardResponse
{
    public decimal Data { get; set; }
    /// <summary>
    /// Equal, Increase or Decrease, reported alongside the card's value and VaryTotal.
    /// </summary>
    public CardStatus Status { get; set; }
    public decimal VaryTotal { get; set; }
}

public class GetPaginatedDTO
{
    public ApprovalStatus? ApprovalStatus { get; set; }
    public DateTime? AttendanceDateEnd { get; set; }
    public DateTime? AttendanceDateStart { get; set; }
    public DeliveryStatus? DeliveryStatus { get; set; }
    public string EmployeeName { get; set; } = string.Empty;
    /// <summary>
    /// Nullable here, unlike in GetZALRIVOPaginatedDTO; ClientMasterProductService sends an empty
    /// string when it is null.
    /// </summary>
    public string? SearchValue { get; set; }
    public int Skip { get; set; }
    public string Status { get; set; } = string.Empty;
    public int Take { get; set; }
    public UserRole? UserRole { get; set; }
}

public class PaginatedCountsResponse
{
    public int AllCount { get; set; }
    public int ApprovedCount { get; set; }
    public int ArrivedCount { get; set; }
    public int InTransitCount { get; set; }
    public int PendingCount { get; set; }
    public int PrepShipmentCount { get; set; }
    public int RejectedCount { get; set; }
}

public class PaginatedTableResponse<T>
{
    public int Count { get; set; }
    public bool FreeAvailable { get; set; }
    public List<T> ResponseData { get; set; } = new();
}
