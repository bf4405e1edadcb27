// Stand-in for the back-end's client dashboard API: the nav bar's notification counts for the
// chosen business, and the browsers' push subscriptions, kept in memory.
using RaldaTor.Shared.DTOs.NotifSubscriptionDTO;
using RaldaTor.Shared.DTOs.NotificationDTO;
using System.Collections.Concurrent;
using System.Security.Claims;

namespace RaldaTor.Api;

public static class DashboardClientEndpoints
{
    public static void MapDashboardClientEndpoints(this WebApplication app)
    {
        // The counts of the signed-in client's business; 404 when it is not the caller's.
        app.MapGet("api/dashboard/notif-count/{bizId:int}", (int bizId, ClaimsPrincipal user, StubData data) =>
        {
            if (data.Business(bizId, user) == null)
                return Results.NotFound();
            var (appointments, payments) = data.PendingCounts(bizId);
            return Results.Ok(new GetNotificationDTO
            {
                ZALRIVOAppointmentNotif = appointments.ToString(),
                ZALRIVOPaymentNotif = payments.ToString(),
            });
        }).RequireAuthorization();

        // One subscription per browser endpoint and user: posting it again replaces its keys.
        app.MapPost("api/NotificationSub/create-subscription", (NotifSubscriptionDTO subscription, ClaimsPrincipal user, StubData data) =>
        {
            if (string.IsNullOrEmpty(subscription.Url))
                return Results.BadRequest(new { message = "The subscription has no endpoint." });
            data.Subscriptions[(user.UserId(), subscription.Url)] = subscription;
            return Results.Ok(subscription);
        }).RequireAuthorization();
    }
}

public partial class StubData
{
    /// <summary>Push subscriptions by user and browser endpoint.</summary>
    public ConcurrentDictionary<(Guid UserId, string Url), NotifSubscriptionDTO> Subscriptions { get; } = new();

    /// <summary>
    /// Adds the business's pending appointments and payments to the counts. The areas that keep
    /// appointments and payments implement it in their own part of StubData; until then both stay 0.
    /// </summary>
    partial void CountPending(int bizId, ref int appointments, ref int payments);

    public (int Appointments, int Payments) PendingCounts(int bizId)
    {
        int appointments = 0, payments = 0;
        CountPending(bizId, ref appointments, ref payments);
        return (appointments, payments);
    }
}
