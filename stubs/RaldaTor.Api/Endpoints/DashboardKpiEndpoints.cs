// Stand-in for the back-end's owner KPI figures (api/dashboard/sales-*, expense-*, po-*,
// petty-cash-*): each is computed from the stub's stored payments, expenses, orders and petty cash
// for the period, against the period before it. Not the real server.
using RaldaTor.Shared.Enum;
using RaldaTor.Shared.Response;
using System.Globalization;

namespace RaldaTor.Api;

public static class DashboardKpiEndpoints
{
    /// <summary>The period's start and the previous period's start, by the name the URL ends in.</summary>
    private static readonly Dictionary<string, Func<DateTime, (DateTime Start, DateTime PreviousStart)>> Periods = new()
    {
        ["today"] = now => (now.Date, now.Date.AddDays(-1)),
        ["weekly"] = now =>
        {
            var start = now.Date.AddDays(-(((int)now.DayOfWeek + 6) % 7));
            return (start, start.AddDays(-7));
        },
        ["monthly"] = now => (new DateTime(now.Year, now.Month, 1), new DateTime(now.Year, now.Month, 1).AddMonths(-1)),
        ["yearly"] = now => (new DateTime(now.Year, 1, 1), new DateTime(now.Year - 1, 1, 1)),
    };

    public static void MapDashboardKpiEndpoints(this WebApplication app)
    {
        var dashboard = app.MapGroup("api/dashboard").RequireAuthorization();

        foreach (var (name, period) in Periods)
        {
            // Approved payments, as preformatted text the card shows as it is.
            dashboard.MapGet($"sales-{name}", (StubData data) =>
            {
                var (start, _) = period(DateTime.Now);
                var total = data.Orders.Values
                    .Where(o => o.Payment is not null && o.Order.PaymentApproval == ApprovalStatus.Approved && o.Order.PaymentLastUpdate >= start)
                    .Sum(o => o.Payment!.PaymentAmount);
                return Results.Text(string.Create(CultureInfo.InvariantCulture, $"P {total:N2}"));
            });

            dashboard.MapGet($"expense-{name}", (StubData data) => Card(period, data.Expenses.Values
                .Where(e => e.ApprovalStatus == ApprovalStatus.Approved)
                .Select(e => (e.ExpenseDate ?? DateTime.MinValue, e.Amount))));

            dashboard.MapGet($"po-{name}", (StubData data) => Card(period, data.Orders.Values
                .Where(o => o.Order.OrderApprovalStatus is not (ApprovalStatus.Rejected or ApprovalStatus.Canceled))
                .Select(o => (o.Order.CreatedAt, o.Order.OrderItems.Sum(i => i.Subtotal)))));

            dashboard.MapGet($"petty-cash-{name}", (StubData data) => Card(period, data.PettyCash.Values
                .Select(p => (p.DateCreated, p.Amount))));
        }
    }

    /// <summary>The period's total, and how much it rose or fell from the period before.</summary>
    private static DashboardCardResponse Card(Func<DateTime, (DateTime Start, DateTime PreviousStart)> period, IEnumerable<(DateTime When, decimal Amount)> items)
    {
        var (start, previousStart) = period(DateTime.Now);
        var list = items.ToList();
        var current = list.Where(i => i.When >= start).Sum(i => i.Amount);
        var previous = list.Where(i => i.When >= previousStart && i.When < start).Sum(i => i.Amount);
        return new DashboardCardResponse
        {
            Data = current,
            VaryTotal = Math.Abs(current - previous),
            Status = current > previous ? CardStatus.Increase : current < previous ? CardStatus.Decrease : CardStatus.Equal,
        };
    }
}
