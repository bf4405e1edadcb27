// Stand-in for the back-end's attendance API: time-in and time-out records with their photos,
// kept in memory; the daily, weekly, monthly and yearly lists are computed from the stored dates.
// Not the real server.
using RaldaTor.Shared.DTOs.AttendanceDTO;
using RaldaTor.Shared.Enum;
using RaldaTor.Shared.Response;
using System.Collections.Concurrent;
using System.Globalization;
using System.Security.Claims;

namespace RaldaTor.Api;

public class StubAttendance
{
    public int Id { get; init; }
    public Guid UserId { get; init; }
    public DateTime AttendanceDate { get; init; }
    public DateTime? TimeIn { get; set; }
    public DateTime? TimeOut { get; set; }
    public DateTime? LunchIn { get; set; }
    public DateTime? LunchOut { get; set; }
    public string TimeInImageURL { get; set; } = string.Empty;
    public string TimeOutImageURL { get; set; } = string.Empty;
}

public static class AttendanceEndpoints
{
    public static void MapAttendanceEndpoints(this WebApplication app)
    {
        var attendance = app.MapGroup("api/attendance").RequireAuthorization();
        var review = new[] { nameof(UserRole.Admin), nameof(UserRole.BranchAccountant) };

        // The signed-in user's time-in for today; 0 when they already timed in today.
        attendance.MapPost("time-in", (CreateTimeInDTO request, ClaimsPrincipal principal, StubData data) =>
        {
            if (data.FindUser(principal.UserId()) is not { } user)
                return Results.NotFound();
            lock (data.AttendanceRecords)
            {
                if (data.AttendanceRecords.Values.Any(a => a.UserId == user.Id && a.AttendanceDate == DateTime.Today))
                    return Results.Ok(0);
                var record = new StubAttendance
                {
                    Id = data.AttendanceRecords.Count + 1,
                    UserId = user.Id,
                    AttendanceDate = DateTime.Today,
                    TimeIn = DateTime.Now,
                    TimeInImageURL = request.TimeInImageURL ?? string.Empty,
                };
                data.AttendanceRecords[record.Id] = record;
                return Results.Ok(record.Id);
            }
        });

        // Times the signed-in user out of today's record; 0 when there is none still open.
        attendance.MapPut("user-update-state", (UpdateTimeOutDTO request, ClaimsPrincipal principal, StubData data) =>
        {
            var record = data.AttendanceRecords.Values.FirstOrDefault(a => a.UserId == principal.UserId() && a.AttendanceDate == DateTime.Today && a.TimeOut == null);
            if (record == null)
                return 0;
            record.TimeOut = DateTime.Now;
            record.TimeOutImageURL = request.TimeOutImageURL ?? string.Empty;
            return record.Id;
        });

        attendance.MapGet("get-attendance-image/{attendanceId:int}", (int attendanceId, StubData data)
            => data.AttendanceRecords.TryGetValue(attendanceId, out var a)
                ? Results.Ok(new GetAttendanceImageDTO { TimeInImageURL = a.TimeInImageURL, TimeOutImageURL = a.TimeOutImageURL })
                : Results.NotFound()).RequireAuthorization(policy => policy.RequireRole(review));

        // 200 when an enabled account has that email and attendance PIN, else 401.
        attendance.MapGet("credential-validation", (string? Email, string? Pin, StubData data)
            => data.FindUser(Email) is { Enabled: true } user && !string.IsNullOrEmpty(user.AttendancePin) && user.AttendancePin == Pin
                ? Results.Ok(new CredValidationDTO())
                : Results.Unauthorized());

        var today = () => DateTime.Today;
        var periods = new (string List, string Search, Func<DateTime, bool> InPeriod)[]
        {
            ("all-daily-attendance", "search-daily-attendance", d => d == today()),
            ("all-weekly-attendance-paginated", "search-weekly-attendance", d => d >= today().AddDays(-(int)today().DayOfWeek) && d <= today()),
            ("all-monthly-attendance", "search-monthly-attendance", d => d.Year == today().Year && d.Month == today().Month),
            ("all-yearly-attendance", "search-yearly-attendance", d => d.Year == today().Year),
        };
        foreach (var (list, search, inPeriod) in periods)
        {
            attendance.MapGet(list, (int Take, int Skip, StubData data)
                => BackOfficePaging.Page(data.AttendanceList(inPeriod, null), Take, Skip)).RequireAuthorization(policy => policy.RequireRole(review));
            attendance.MapGet(search, (string? SearchValue, int Take, int Skip, StubData data)
                => BackOfficePaging.Page(data.AttendanceList(inPeriod, SearchValue), Take, Skip)).RequireAuthorization(policy => policy.RequireRole(review));
        }

        // Every record, from AttendanceDateStart to AttendanceDateEnd when given (written in the
        // client's culture) and for an employee whose name contains EmployeeName.
        attendance.MapGet("all-attendance", (int Take, int Skip, string? AttendanceDateStart, string? AttendanceDateEnd, string? EmployeeName, StubData data) =>
        {
            var start = ParseDate(AttendanceDateStart);
            var end = ParseDate(AttendanceDateEnd);
            return BackOfficePaging.Page(data.AttendanceList(d => (start == null || d >= start.Value.Date) && (end == null || d <= end.Value.Date), EmployeeName), Take, Skip);
        }).RequireAuthorization(policy => policy.RequireRole(review));

        attendance.MapGet("search-all-attendance", (string? SearchValue, int Take, int Skip, StubData data)
            => BackOfficePaging.Page(data.AttendanceList(_ => true, SearchValue), Take, Skip)).RequireAuthorization(policy => policy.RequireRole(review));
    }

    private static DateTime? ParseDate(string? value)
        => string.IsNullOrWhiteSpace(value) ? null
            : DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.None, out var date) ? date
            : DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date
            : null;
}

public partial class StubData
{
    public ConcurrentDictionary<int, StubAttendance> AttendanceRecords { get; } = new();

    /// <summary>Records whose date is in the period and whose employee's name contains the search text, newest first.</summary>
    public List<GetAttendanceDTO> AttendanceList(Func<DateTime, bool> inPeriod, string? search) => AttendanceRecords.Values
        .Where(a => inPeriod(a.AttendanceDate))
        .OrderByDescending(a => a.AttendanceDate).ThenByDescending(a => a.Id)
        .Select(a => new GetAttendanceDTO
        {
            Id = a.Id,
            AttendanceDate = a.AttendanceDate,
            FullName = FindUser(a.UserId) is { } user ? $"{user.FirstName} {user.LastName}".Trim() : string.Empty,
            TimeIn = a.TimeIn,
            TimeOut = a.TimeOut,
            LunchIn = a.LunchIn,
            LunchOut = a.LunchOut,
            TimeInImageURL = a.TimeInImageURL,
            TimeOutImageURL = a.TimeOutImageURL,
        })
        .Where(a => string.IsNullOrWhiteSpace(search) || a.FullName.Contains(search.Trim(), StringComparison.OrdinalIgnoreCase))
        .ToList();
}
