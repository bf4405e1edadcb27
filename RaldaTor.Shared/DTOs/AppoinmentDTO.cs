/*
 * Data carriers for booking appointments. CreateAppointmentDTO nests the user's registration
 * details, a business profile and the chosen slot, with flags that say whether the user is
 * registered and whether the business is new. GetAppointmentDTO returns a booked appointment with
 * its optional invoice and payment. GetSlotsDTO describes one dated slot window and its capacity
 * counts.
 */
using RaldaTor.Shared.DTOs.BizDTO;
using RaldaTor.Shared.DTOs.ZALRIVOInvoiceDTO;
using RaldaTor.Shared.DTOs.ZALRIVOPaymentDTO;
using RaldaTor.Shared.Enum;

namespace RaldaTor.Shared.DTOs.AppoinmentDTO;

public class AppointmentRegistrationDTO
{
    public string Email { get; set; } = string.Empty;
    public string Password { get; set; } = string.Empty;
    public string UserAddress { get; set; } = string.Empty;
    public string UserCity { get; set; } = string.Empty;
    public string UserFirstName { get; set; } = string.Empty;
    public string UserLastName { get; set; } = string.Empty;
    public string UserPhone { get; set; } = string.Empty;
    public string UserRegion { get; set; } = string.Empty;
}

/// <summary>
/// Each nested object starts as a new empty instance, so form fields can bind to them without null
/// checks.
/// </summary>
public class CreateAppointmentDTO
{
    public string BizConcern { get; set; } = string.Empty;
    public int BizId { get; set; }
    public CreateAppointmentBizDTO RegisterBizDTO { get; set; } = new();
    public DateTime? SelectedDate { get; set; }
    public AppointmentRegistrationDTO UserDetails { get; set; } = new();
    public GetSlotsDTO ZALRIVOAppointmentSlot { get; set; } = new();
    public AppointmentType appointmentType { get; set; }
    public bool isRegistered { get; set; }
    public bool newBiz { get; set; }
}

public class GetAppointmentDTO
{
    public AppointmentType AppointmentType { get; set; }
    public ApprovalStatus ApprovalStatus { get; set; }
    /// <summary>
    /// Nullable, so there is a third state besides true and false.
    /// </summary>
    public bool? Attendance { get; set; }
    public string BizConcern { get; set; } = string.Empty;
    public DateTime Date { get; set; }
    public TimeSpan? End { get; set; }
    public int Id { get; set; }
    public GetZALRIVOInvoiceDTO? Invoice { get; set; }
    public GetPaymentDTO? Payment { get; set; }
    public ApprovalStatus PaymentStatus { get; set; }
    public float Price { get; set; }
    public TimeSpan? Start { get; set; }
    public bool isPendingPayment { get; set; }
}

/// <summary>
/// Start and End are nullable TimeSpans held apart from Date, so either bound may be absent.
/// </summary>
public class GetSlotsDTO
{
    public int AvailableSlots { get; set; }
    public DateTime Date { get; set; }
    public TimeSpan? End { get; set; }
    public int ReservedSlots { get; set; }
    public TimeSpan? Start { get; set; }
    public int TotalSlots { get; set; }
}
