// Stand-in for the back-end's appointment API: the weekday consultation slots of
// Data/appointment-slots.json, with their reserved counts computed from the appointments booked
// here, and bookings, which for a new visitor also register the account and the business.
using RaldaTor.Response;
using RaldaTor.Shared.DTOs.AppoinmentDTO;
using RaldaTor.Shared.DTOs.BizDTO;
using RaldaTor.Shared.Enum;
using RaldaTor.Shared.Response;
using System.Collections.Concurrent;
using System.Globalization;
using System.Security.Claims;

namespace RaldaTor.Api;

public record SlotTemplate(TimeSpan Start, TimeSpan End, int Capacity);
public record AppointmentTypeInfo(AppointmentType Type, string Description, decimal Price);

public class StoredAppointment
{
    public int Id { get; init; }
    public int BizId { get; init; }
    public AppointmentType Type { get; init; }
    public DateTime Date { get; init; }
    public TimeSpan? Start { get; init; }
    public TimeSpan? End { get; init; }
    public string BizConcern { get; init; } = string.Empty;
    public decimal Price { get; init; }
    /// <summary>Bookings are confirmed when made: the stand-in has no staff screen for them.</summary>
    public ApprovalStatus Status { get; set; } = ApprovalStatus.Approved;
    public bool? Attendance { get; set; }
    public int? InvoiceId { get; set; }
}

public static class AppointmentEndpoints
{
    /// <summary>How far ahead the slots are offered.</summary>
    public const int SlotDays = 60;

    public static void MapAppointmentEndpoints(this WebApplication app)
    {
        var appointment = app.MapGroup("api/appointment");

        // The client writes the date with DateTime.ToString() in the browser's culture.
        appointment.MapGet("get-slots", (string? Date, StubData data) =>
        {
            if (!DateTime.TryParse(Date, CultureInfo.CurrentCulture, DateTimeStyles.None, out var from)
                && !DateTime.TryParse(Date, CultureInfo.InvariantCulture, DateTimeStyles.None, out from))
                return Results.BadRequest();
            var slots = new List<GetSlotsDTO>();
            for (var day = from.Date; day < from.Date.AddDays(SlotDays); day = day.AddDays(1))
            {
                if (day.DayOfWeek is DayOfWeek.Saturday or DayOfWeek.Sunday)
                    continue;
                foreach (var slot in data.SlotTemplates)
                {
                    var reserved = data.ReservedSlots(day, slot.Start);
                    slots.Add(new GetSlotsDTO
                    {
                        Date = day, Start = slot.Start, End = slot.End,
                        TotalSlots = slot.Capacity, ReservedSlots = reserved, AvailableSlots = Math.Max(0, slot.Capacity - reserved),
                    });
                }
            }
            return Results.Ok(slots);
        });

        appointment.MapPost("add-appointment", (CreateAppointmentDTO request, ClaimsPrincipal principal, StubData data, IConfiguration config, HttpContext http) =>
        {
            StubUser? user;
            if (request.isRegistered)
            {
                user = data.FindUser(principal.UserId());
                if (user == null)
                    return Answer("Registration Error", StatusCodes.Status401Unauthorized);
            }
            else
            {
                var details = request.UserDetails;
                if (data.FindUser(details.Email) != null)
                    return Answer("Email Already Exist", StatusCodes.Status409Conflict);
                if (new[] { details.Email, details.Password, details.UserFirstName, details.UserLastName, details.UserPhone, details.UserAddress, details.UserCity, details.UserRegion }.Any(string.IsNullOrWhiteSpace))
                    return Answer("Registration Error", StatusCodes.Status400BadRequest);
                user = new StubUser
                {
                    Email = details.Email, FirstName = details.UserFirstName, LastName = details.UserLastName, Phone = details.UserPhone,
                    Address = details.UserAddress, City = details.UserCity, Region = details.UserRegion,
                };
                user.PasswordHash = data.Hasher.HashPassword(user, details.Password);
            }

            StoredBusiness? business = null;
            if (request.newBiz)
            {
                if (string.IsNullOrWhiteSpace(request.RegisterBizDTO?.BusinessName))
                    return Answer("Registration Error", StatusCodes.Status400BadRequest);
            }
            else if ((business = data.Business(request.BizId, principal)) == null)
                return Answer("Business Not Found", StatusCodes.Status404NotFound);

            var type = data.AppointmentTypes.FirstOrDefault(t => t.Type == request.appointmentType);
            if (type == null)
                return Answer("Invalid Appointment", StatusCodes.Status400BadRequest);
            DateTime date;
            SlotTemplate? slot = null;
            if (request.appointmentType == AppointmentType.ZALRIVO)
            {
                if (data.AppointmentsOf(user.Id).Any(a => a.Type == AppointmentType.ZALRIVO && a.Status != ApprovalStatus.Canceled))
                    return Answer("Free Already Used", StatusCodes.Status409Conflict);
                var picked = request.ZALRIVOAppointmentSlot;
                date = picked?.Date.Date ?? default;
                slot = data.SlotTemplates.FirstOrDefault(s => s.Start == picked?.Start);
                if (slot == null || date < DateTime.Today || date.DayOfWeek is DayOfWeek.Saturday or DayOfWeek.Sunday
                    || data.ReservedSlots(date, slot.Start) >= slot.Capacity)
                    return Answer("Slot Not Available", StatusCodes.Status409Conflict);
            }
            else
            {
                date = request.SelectedDate?.Date ?? default;
                if (date < DateTime.Today || string.IsNullOrWhiteSpace(request.BizConcern))
                    return Answer("Invalid Appointment", StatusCodes.Status400BadRequest);
            }

            // Every check passed: only now is anything stored.
            if (!request.isRegistered)
                data.Users.Add(user);
            business ??= data.AddBusiness(user.Id, request.RegisterBizDTO);
            var booked = new StoredAppointment
            {
                Id = data.NextId(), BizId = business.Id, Type = type.Type, Date = date, Start = slot?.Start, End = slot?.End,
                BizConcern = request.BizConcern ?? string.Empty, Price = type.Price,
            };
            data.Appointments[booked.Id] = booked;
            if (booked.Price > 0)
                booked.InvoiceId = data.AddInvoice(business.Id, type.Description + (booked.BizConcern.Length > 0 ? ": " + booked.BizConcern : ""), booked.Price, appointmentId: booked.Id).Id;

            // A new visitor is signed in: the refresh cookie lets the client's RefreshToken take over.
            if (!request.isRegistered)
                AuthEndpoints.SignIn(user, data, config, http);
            return Results.Ok(new AppointmentResponse { Status = "Success", AccessToken = AuthEndpoints.CreateToken(user, config), BizResponse = business.As<GetBizDTO>() });
        });

        appointment.MapGet("get-appointments", (int BizId, int Take, int Skip, ClaimsPrincipal principal, StubData data)
            => data.AppointmentPage(BizId, principal, Take, Skip, null)).RequireAuthorization();

        appointment.MapGet("search-appointment", (int BizId, int Take, int Skip, string? SearchValue, ClaimsPrincipal principal, StubData data)
            => data.AppointmentPage(BizId, principal, Take, Skip, SearchValue)).RequireAuthorization();
    }

    private static IResult Answer(string status, int statusCode)
        => Results.Json(new AppointmentResponse { Status = status }, statusCode: statusCode);

}

public partial class StubData
{
    private int lastBillingId;
    public int NextId() => Interlocked.Increment(ref lastBillingId);

    public List<SlotTemplate> SlotTemplates { get; } = LoadJson<SlotTemplate>("appointment-slots.json");
    public List<AppointmentTypeInfo> AppointmentTypes { get; } = LoadJson<AppointmentTypeInfo>("appointment-types.json");
    public ConcurrentDictionary<int, StoredAppointment> Appointments { get; } = new();

    public int ReservedSlots(DateTime day, TimeSpan start)
        => Appointments.Values.Count(a => a.Type == AppointmentType.ZALRIVO && a.Date.Date == day.Date && a.Start == start && a.Status != ApprovalStatus.Canceled);

    public IEnumerable<StoredAppointment> AppointmentsOf(Guid ownerId)
        => Appointments.Values.Where(a => Businesses.TryGetValue(a.BizId, out var b) && b.OwnerId == ownerId);

    public PaginatedTableResponse<GetAppointmentDTO> AppointmentPage(int bizId, ClaimsPrincipal principal, int take, int skip, string? search)
    {
        var found = Business(bizId, principal) == null ? new List<StoredAppointment>()
            : Appointments.Values.Where(a => a.BizId == bizId)
                .Where(a => BackOfficePaging.Matches(search, a.Id, a.Type, a.BizConcern, a.Status, a.Date.ToString("MMMM dd yyyy")))
                .OrderByDescending(a => a.Date).ThenByDescending(a => a.Start).ToList();
        var page = BackOfficePaging.Page(found.Select(a => AppointmentDTO(a)), take, skip);
        // The free consultation is one per account.
        page.FreeAvailable = !AppointmentsOf(principal.UserId()).Any(a => a.Type == AppointmentType.ZALRIVO && a.Status != ApprovalStatus.Canceled);
        return page;
    }

    /// <summary>
    /// PaymentStatus is the last payment's status; an issued invoice with no payment yet counts as
    /// approved for payment, which is what the appointment table's Pay button waits for.
    /// </summary>
    public GetAppointmentDTO AppointmentDTO(StoredAppointment a, bool withInvoice = true)
    {
        var payment = a.InvoiceId is { } invoiceId ? LastPayment(invoiceId) : null;
        return new GetAppointmentDTO
        {
            Id = a.Id, AppointmentType = a.Type, ApprovalStatus = a.Status, Attendance = a.Attendance, BizConcern = a.BizConcern,
            Date = a.Date, Start = a.Start, End = a.End, Price = (float)a.Price,
            Invoice = withInvoice && a.InvoiceId is { } id && Invoices.TryGetValue(id, out var invoice) ? InvoiceDTO(invoice) : null,
            Payment = payment == null ? null : PaymentDTO(payment),
            PaymentStatus = payment?.Status ?? (a.InvoiceId != null ? ApprovalStatus.Approved : ApprovalStatus.Pending),
            isPendingPayment = payment?.Status == ApprovalStatus.Pending,
        };
    }
}
