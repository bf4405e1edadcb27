// Stand-in for the back-end's money API: expenses and their approval, purchase orders, their
// payments and deliveries, and petty cash, kept in memory. Not the real server. The branches'
// purchase orders (nothing in this client places one) start from Data/purchase-orders.json.
using RaldaTor.Shared.DTOs.MasterExpenseDTO;
using RaldaTor.Shared.DTOs.PaymentCycleDTO.PODeliveryDTO;
using RaldaTor.Shared.DTOs.PaymentCycleDTO.POPaymentDTO;
using RaldaTor.Shared.DTOs.PaymentCycleDTO.PurchaseOrderDTO;
using RaldaTor.Shared.DTOs.PettyCashDTO;
using RaldaTor.Shared.DTOs.UserManagementDTO;
using RaldaTor.Shared.Enum;
using System.Collections.Concurrent;
using System.Globalization;
using System.Security.Claims;

namespace RaldaTor.Api;

/// <summary>An expense as stored: what was posted, who posted it, and where its approval stands.</summary>
public class StubExpense : GetMasterExpenseDTO
{
    public ApprovalStatus ApprovalStatus { get; set; } = ApprovalStatus.Pending;
    public Guid SubmittedBy { get; set; }
}

/// <summary>A branch's purchase order, with its payment once the branch has sent one.</summary>
public class StubOrder
{
    public GetOrderDTO Order { get; set; } = new();
    public GetPOPaymentDTO? Payment { get; set; }
    public GetPODeliveryDTO Delivery { get; set; } = new();
}

public static class MoneyEndpoints
{
    public static void MapMoneyEndpoints(this WebApplication app)
    {
        var expenses = app.MapGroup("api/masterexpense").RequireAuthorization();

        expenses.MapPost("create-expense", (CreateMasterExpenseDTO request, ClaimsPrincipal user, StubData data) =>
        {
            var expense = new StubExpense
            {
                Id = Interlocked.Increment(ref data.LastExpenseId),
                Amount = request.Amount,
                Description = request.Description,
                ExpenseCategory = request.ExpenseCategory,
                ExpenseDate = request.ExpenseDate ?? DateTime.Now,
                PaidCompany = request.PaidCompany,
                ReceiptImage = request.ReceiptImage,
                ReceiptNo = request.ReceiptNo,
                SubmittedBy = user.UserId(),
            };
            data.Expenses[expense.Id] = expense;
            return expense.Id;
        });

        expenses.MapGet("{id:int}", (int id, StubData data)
            => data.Expenses.TryGetValue(id, out var e) ? Results.Ok(e) : Results.NotFound());

        expenses.MapPut("approve-expense/{id:int}", (int id, StubData data) => Decide(data.Expenses, id, e => e.ApprovalStatus, (e, s) => e.ApprovalStatus = s, ApprovalStatus.Approved));
        expenses.MapPut("reject-expense/{id:int}", (int id, StubData data) => Decide(data.Expenses, id, e => e.ApprovalStatus, (e, s) => e.ApprovalStatus = s, ApprovalStatus.Rejected));

        expenses.MapGet("all-expense-paginated", (int take, int skip, string? approvalStatus, StubData data)
            => BackOfficePaging.Page(data.ExpensesWith(Status(approvalStatus)), take, skip));

        expenses.MapGet("all-pending-expense-paginated", (int take, int skip, StubData data)
            => BackOfficePaging.Page(data.ExpensesWith(ApprovalStatus.Pending), take, skip));

        // The client sends the approval status under the Status key here.
        expenses.MapGet("search-expense", (string? searchValue, string? status, StubData data)
            => BackOfficePaging.Page(data.ExpensesWith(Status(status)).Where(e => ExpenseMatches(e, searchValue)), 0, 0));

        expenses.MapGet("search-pending-expense", (string? searchValue, StubData data)
            => BackOfficePaging.Page(data.ExpensesWith(ApprovalStatus.Pending).Where(e => ExpenseMatches(e, searchValue)), 0, 0));

        var orders = app.MapGroup("api/purchaseorder").RequireAuthorization();

        orders.MapGet("get-po-items", (int orderId, StubData data)
            => data.Orders.TryGetValue(orderId, out var o) ? Results.Ok(o.Order) : Results.NotFound());

        orders.MapGet("all-po-paginated", (int take, int skip, string? approvalStatus, StubData data)
            => BackOfficePaging.Page(data.OrdersWith(o => Status(approvalStatus) is not { } s || o.Order.OrderApprovalStatus == s).Select(o => o.Order), take, skip));

        // The pending list, or the status the page's filter chose.
        orders.MapGet("all-pending-po-paginated", (int take, int skip, string? approvalStatus, StubData data)
            => BackOfficePaging.Page(data.OrdersWith(o => o.Order.OrderApprovalStatus == (Status(approvalStatus) ?? ApprovalStatus.Pending)).Select(o => o.Order), take, skip));

        orders.MapGet("search-po", (string? searchValue, StubData data)
            => BackOfficePaging.Page(data.OrdersWith(o => OrderMatches(o.Order, searchValue)).Select(o => o.Order), 0, 0));

        orders.MapGet("search-pending-po", (string? searchValue, StubData data)
            => BackOfficePaging.Page(data.OrdersWith(o => o.Order.OrderApprovalStatus == ApprovalStatus.Pending && OrderMatches(o.Order, searchValue)).Select(o => o.Order), 0, 0));

        orders.MapPut("approve-po/{id:int}", (int id, StubData data) => DecideOrder(data, id, o =>
        {
            o.Order.OrderApprovalStatus = ApprovalStatus.Approved;
            o.Order.InvoiceLastUpdate = DateTime.Now;
            // Approved, the order waits for the branch's payment unless one is already in.
            if (o.Payment is null)
                o.Order.PaymentApproval = ApprovalStatus.Waiting;
        }));

        orders.MapPut("reject-po/{id:int}", (int id, RejectPODTO request, StubData data) => DecideOrder(data, id, o =>
        {
            o.Order.OrderApprovalStatus = ApprovalStatus.Rejected;
            o.Order.OrderRejectReason = request.Reason;
        }));

        orders.MapPut("cancel-po/{id:int}", (int id, RejectPODTO request, StubData data) => DecideOrder(data, id, o =>
        {
            o.Order.OrderApprovalStatus = ApprovalStatus.Canceled;
            o.Order.OrderRejectReason = request.Reason;
        }));

        var payments = app.MapGroup("api/popayment").RequireAuthorization();

        payments.MapGet("get-payment-details", (int id, StubData data)
            => data.Orders.TryGetValue(id, out var o) && o.Payment is not null ? Results.Ok(data.PaymentOf(o)) : Results.NotFound());

        payments.MapGet("all-payment-paginated", (int take, int skip, string? approvalStatus, StubData data)
            => BackOfficePaging.Page(data.OrdersWith(o => o.Payment is not null && (Status(approvalStatus) is not { } s || o.Order.PaymentApproval == s)).Select(data.PaymentOf), take, skip));

        payments.MapGet("all-pending-payment-paginated", (int take, int skip, StubData data)
            => BackOfficePaging.Page(data.OrdersWith(o => o.Payment is not null && o.Order.PaymentApproval == ApprovalStatus.Pending).Select(data.PaymentOf), take, skip));

        payments.MapGet("search-payment", (string? searchValue, StubData data)
            => BackOfficePaging.Page(data.OrdersWith(o => o.Payment is not null && OrderMatches(o.Order, searchValue)).Select(data.PaymentOf), 0, 0));

        payments.MapGet("search-pending-payment", (string? searchValue, StubData data)
            => BackOfficePaging.Page(data.OrdersWith(o => o.Payment is not null && o.Order.PaymentApproval == ApprovalStatus.Pending && OrderMatches(o.Order, searchValue)).Select(data.PaymentOf), 0, 0));

        payments.MapPut("approve-payment/{id:int}", (int id, StubData data) => DecidePayment(data, id, ApprovalStatus.Approved, null));
        payments.MapPut("reject-payment/{id:int}", (int id, RejectPODTO request, StubData data) => DecidePayment(data, id, ApprovalStatus.Rejected, request.Reason));
        payments.MapPut("cancel-payment/{id:int}", (int id, RejectPODTO request, StubData data) => DecidePayment(data, id, ApprovalStatus.Canceled, request.Reason));

        var deliveries = app.MapGroup("api/podelivery").RequireAuthorization();

        deliveries.MapGet("get-delivery-details", (int id, StubData data)
            => data.Orders.TryGetValue(id, out var o) ? Results.Ok(o.Delivery) : Results.NotFound());

        deliveries.MapGet("all-delivery-paginated", (int take, int skip, string? deliveryStatus, StubData data)
            => BackOfficePaging.Page(data.OrdersWith(o => o.Order.PaymentApproval == ApprovalStatus.Approved
                && (!Enum.TryParse<DeliveryStatus>(deliveryStatus, out var s) || o.Order.DeliveryStatus == s)).Select(o => o.Delivery), take, skip));

        deliveries.MapGet("search-delivery", (string? searchValue, StubData data)
            => BackOfficePaging.Page(data.OrdersWith(o => o.Order.PaymentApproval == ApprovalStatus.Approved && OrderMatches(o.Order, searchValue)).Select(o => o.Delivery), 0, 0));

        // Setting the delivery's date, notes and photos starts its preparation.
        deliveries.MapPut("set-delivery/{id:int}", (int id, SetDeliveryDTO request, StubData data) => DecideOrder(data, id, o =>
        {
            o.Delivery.ETA = o.Order.ETA = request.ETA;
            o.Delivery.DeliveryNotes = o.Order.DeliveryNotes = request.DeliveryNotes;
            o.Delivery.DeliveryCarousels = request.ImageURLs.Select(url => new GetPODeliveryCarouselDTO { ImageURL = url }).ToList();
            if (o.Order.DeliveryStatus == DeliveryStatus.Pending)
                o.Order.DeliveryStatus = DeliveryStatus.Preparing;
            o.Order.DeliveryLastUpdate = DateTime.Now;
        }, ApprovalStatus.Approved));

        var pettyCash = app.MapGroup("api/pettycash").RequireAuthorization();

        pettyCash.MapPost("add-petty-cash", (CreatePettyCash request, ClaimsPrincipal principal, StubData data) =>
        {
            if (request.Amount <= 0 || data.FindUser(principal.UserId()) is not { } user)
                return Results.BadRequest("An amount is required.");
            var entry = new GetPettyCash
            {
                Id = Interlocked.Increment(ref data.LastPettyCashId),
                Amount = request.Amount,
                DateCreated = DateTime.Now,
                UserDetails = new GetUsersDTO
                {
                    UserId = user.Id,
                    Email = user.Email,
                    FirstName = user.FirstName,
                    LastName = user.LastName,
                    Phone = user.Phone,
                    Address = user.Address,
                    UserRole = user.Role,
                    isActive = user.Enabled,
                },
            };
            data.PettyCash[entry.Id] = entry;
            return Results.Ok(entry.Id);
        });

        // Plain text, as the client parses it.
        pettyCash.MapGet("petty-cash-total", (StubData data)
            => Results.Text(data.PettyCash.Values.Sum(p => p.Amount).ToString(CultureInfo.InvariantCulture)));

        pettyCash.MapGet("all-petty-cash-paginated", (int take, int skip, StubData data)
            => BackOfficePaging.Page(data.PettyCash.Values.OrderByDescending(p => p.Id), take, skip));

        pettyCash.MapGet("search-petty-cash", (string? searchValue, StubData data)
            => BackOfficePaging.Page(data.PettyCash.Values.OrderByDescending(p => p.Id).Where(p => BackOfficePaging.Matches(searchValue,
                p.Amount, p.UserDetails?.FirstName, p.UserDetails?.LastName, p.UserDetails?.Email, p.DateCreated.ToString("d", CultureInfo.InvariantCulture))), 0, 0));
    }

    /// <summary>A status sent by name, or empty for none.</summary>
    private static ApprovalStatus? Status(string? value)
        => Enum.TryParse<ApprovalStatus>(value, ignoreCase: true, out var status) ? status : null;

    private static bool ExpenseMatches(StubExpense e, string? search)
        => BackOfficePaging.Matches(search, e.Id, e.PaidCompany, e.Description, e.ReceiptNo, e.Amount);

    private static bool OrderMatches(GetOrderDTO o, string? search)
        => BackOfficePaging.Matches(search, o.OrderId, o.BranchName, o.Email, o.FullName, o.DeliveryMethod);

    /// <summary>Only a pending item can be approved or rejected: 1 when it was, 0 when it was not pending.</summary>
    private static IResult Decide<T>(ConcurrentDictionary<int, T> store, int id, Func<T, ApprovalStatus> get, Action<T, ApprovalStatus> set, ApprovalStatus to)
    {
        if (!store.TryGetValue(id, out var item))
            return Results.NotFound();
        if (get(item) != ApprovalStatus.Pending)
            return Results.Ok(0);
        set(item, to);
        return Results.Ok(1);
    }

    private static IResult DecideOrder(StubData data, int id, Action<StubOrder> change, ApprovalStatus from = ApprovalStatus.Pending)
    {
        if (!data.Orders.TryGetValue(id, out var order))
            return Results.NotFound();
        var state = from == ApprovalStatus.Pending ? order.Order.OrderApprovalStatus : order.Order.PaymentApproval;
        if (state != from)
            return Results.Ok(0);
        change(order);
        return Results.Ok(1);
    }

    private static IResult DecidePayment(StubData data, int id, ApprovalStatus to, string? reason)
    {
        if (!data.Orders.TryGetValue(id, out var order) || order.Payment is null)
            return Results.NotFound();
        if (order.Order.PaymentApproval != ApprovalStatus.Pending)
            return Results.Ok(0);
        order.Order.PaymentApproval = to;
        order.Order.PaymentLastUpdate = DateTime.Now;
        if (reason is not null)
            order.Order.PaymentRejectReason = reason;
        return Results.Ok(1);
    }
}

public partial class StubData
{
    public int LastExpenseId;
    public int LastPettyCashId;
    public ConcurrentDictionary<int, StubExpense> Expenses { get; } = new();
    public ConcurrentDictionary<int, GetPettyCash> PettyCash { get; } = new();

    private ConcurrentDictionary<int, StubOrder>? orders;
    /// <summary>The branches' orders, read from the data file when first asked for.</summary>
    public ConcurrentDictionary<int, StubOrder> Orders
        => orders ??= new(LoadJson<StubOrder>("purchase-orders.json").ToDictionary(o => o.Order.OrderId));

    public IEnumerable<StubExpense> ExpensesWith(ApprovalStatus? status)
        => Expenses.Values.Where(e => status is null || e.ApprovalStatus == status).OrderBy(e => e.Id);

    public IEnumerable<StubOrder> OrdersWith(Func<StubOrder, bool> filter)
        => Orders.Values.Where(filter).OrderBy(o => o.Order.OrderId);

    /// <summary>The payment with the order's own details, which the payment list shows.</summary>
    public GetPOPaymentDTO PaymentOf(StubOrder o)
    {
        var p = o.Payment!;
        p.OrderId = o.Order.OrderId;
        p.BranchName = o.Order.BranchName;
        p.Email = o.Order.Email;
        p.FullName = o.Order.FullName;
        p.DeliveryMethod = o.Order.DeliveryMethod;
        p.CreatedAt = o.Order.CreatedAt;
        return p;
    }
}
