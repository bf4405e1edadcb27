/*
 * Drives the back office money pages: petty cash, expense approval, purchase-order approval and
 * payment approval. It works through each rendered page, then checks the results in the stub
 * store. Tests mix seeded stub records, service calls made under one signed-in user and page
 * actions taken after signing in again as another user. Confirm dialogs are clicked through
 * retrying waits because they render asynchronously. Each approve, reject or cancel is followed by
 * waiting for the row to leave the pending list, then by checking the stored status and reason.
 * `Row` here is shared with the catalogue half of this partial class.
 */
using Bunit;
using Bunit.Rendering;
using MudBlazor;
using RaldaTor.Api;
using RaldaTor.AuthPages.MasterExpense;
using RaldaTor.AuthPages.PettyCash;
using RaldaTor.AuthPages.POPayment;
using RaldaTor.AuthPages.PurchaseOrder;
using RaldaTor.Services.ClientNest.ClientMasterExpenseService;
using RaldaTor.Shared.DTOs.MasterExpenseDTO;
using RaldaTor.Shared.Enum;

namespace RaldaTor.Tests;

/// <summary>Back office money pages: petty cash, expense approval, purchase orders and their payments.</summary>
public partial class BackOfficeMoneyTests
{
    [Fact]
    public async Task PettyCashIsAddedListedSearchedAndTotalled()
    {
        await using var ctx = new ClientContext();
        await ctx.SignIn("accountant@raldator.test", "Accountant#2026");
        var page = ctx.RenderWithProviders<AllPettyCash>();
        page.WaitForAssertion(() => Assert.Contains("Add Cash", page.Markup));

        // Each pair is the typed amount and the text the table shows for it, formatted with a `P `
        // prefix, thousands separators and two decimals.
        foreach (var (amount, shown) in new[] { ("1500", "P 1,500.00"), ("250.50", "P 250.50") })
        {
            page.FindAll("button").First(b => b.TextContent.Contains("Add Cash")).Click();
            page.WaitForAssertion(() => page.Find(".mud-dialog input").Change(amount));
            // Submitting is retried as well, since the dialog's form may not have rendered when
            // the input change lands.
            page.WaitForAssertion(() => page.Find(".mud-dialog form").Submit());
            page.WaitForAssertion(() => Assert.Contains(shown, page.Find("tbody").TextContent));
        }
        Assert.Contains("P 1,500.00", page.Find("tbody").TextContent);
        Assert.Equal(2, ctx.Stub.Data<StubData>().PettyCash.Count);
        // The total is the sum of both entries: 1500 + 250.50 = 1,750.50.
        page.WaitForAssertion(() => Assert.Contains("1,750.50", page.Find(".petty-cash-total").TextContent));

        // A search for "250" keeps only the row whose text contains it and hides the 1,500.00 row.
        page.Find(".search-input input").Change("250");
        page.WaitForAssertion(() => Assert.DoesNotContain("P 1,500.00", page.Find("tbody").TextContent));
        Assert.Contains("P 250.50", page.Find("tbody").TextContent);
    }

    /// <summary>A branch accountant files expenses; an admin sees the pending ones, views, approves and rejects.</summary>
    [Fact]
    public async Task AdminViewsApprovesAndRejectsPendingExpenses()
    {
        await using var ctx = new ClientContext();
        await ctx.SignIn("accountant@raldator.test", "Accountant#2026");
        var expenses = ctx.Service<IClientMasterExpenseService>();
        // The expenses are created through the client service as the accountant; a zero result
        // would mean creation failed. The receipt number is built from the amount, so 980m gives
        // "R-980".
        foreach (var (company, amount) in new[] { ("Meralco", 4200m), ("Water District", 980m), ("Office Depot", 315m) })
            Assert.NotEqual(0, await expenses.CreateExpense(new CreateMasterExpenseDTO { PaidCompany = company, Amount = amount, ReceiptNo = "R-" + amount, ExpenseDate = DateTime.Today }));
        // Signing in again on the same context switches the user while keeping the stub data the
        // accountant wrote.
        await ctx.SignIn("admin@raldator.test", "Admin#2026");

        var page = ctx.RenderWithProviders<AllMasterExpenseApproval>();
        page.WaitForAssertion(() => Assert.Contains("Water District", page.Markup));

        page.Find(".search-input input").Change("meralco");
        page.WaitForAssertion(() => Assert.DoesNotContain("Water District", page.Markup));
        // Clearing the search restores the full pending list before the row actions.
        page.Find(".search-input input").Change("");
        page.WaitForAssertion(() => Assert.Contains("Water District", page.Markup));

        Row(page, "Water District").QuerySelector(".view-icon")!.Click();
        page.WaitForAssertion(() => Assert.Contains("VIEW EXPENSE", page.Markup));
        Assert.Contains("R-980", page.Find(".mud-dialog").InnerHtml);
        page.Find(".mud-dialog .mud-button-close").Click();

        Row(page, "Meralco").QuerySelector(".approve-icon")!.Click();
        page.WaitForAssertion(() => page.FindAll(".mud-dialog button").First(b => b.TextContent.Trim() == "Yes").Click());
        // An approved expense drops out of the pending list, which is how the test knows the
        // approval landed.
        page.WaitForAssertion(() => Assert.DoesNotContain("Meralco", page.Markup));

        Row(page, "Office Depot").QuerySelector(".reject-icon")!.Click();
        page.WaitForAssertion(() => Assert.Contains("reject this Expense", page.Markup));
        page.FindAll(".mud-dialog button").First(b => b.TextContent.Trim() == "Yes").Click();
        page.WaitForAssertion(() => Assert.DoesNotContain("Office Depot", page.Markup));

        // Keys the stored expenses by company name, so each can be checked by name; a repeated
        // name would throw here.
        var stored = ctx.Stub.Data<StubData>().Expenses.Values.ToDictionary(e => e.PaidCompany, e => e.ApprovalStatus);
        Assert.Equal(ApprovalStatus.Approved, stored["Meralco"]);
        Assert.Equal(ApprovalStatus.Rejected, stored["Office Depot"]);
        // The viewed but untouched expense stays pending, so viewing changes nothing.
        Assert.Equal(ApprovalStatus.Pending, stored["Water District"]);
    }

    /// <summary>The branches' orders 1001 and 1002 wait for approval (Data/purchase-orders.json).</summary>
    [Fact]
    public async Task AdminViewsApprovesRejectsAndCancelsPurchaseOrders()
    {
        await using var ctx = new ClientContext();
        await ctx.SignIn("admin@raldator.test", "Admin#2026");
        var orders = ctx.Stub.Data<StubData>().Orders;
        // Order 1005 is added with only its id, branch and creation time set, yet it still appears
        // among the orders waiting for approval.
        orders[1005] = new StubOrder { Order = new() { OrderId = 1005, BranchName = "Iloilo Branch", CreatedAt = DateTime.Now } };

        var page = ctx.RenderWithProviders<AllMasterPOApproval>();
        page.WaitForAssertion(() => Assert.Contains("Cebu Branch", page.Markup));
        // Orders past order approval, like the Davao one, are left out of this list.
        Assert.DoesNotContain("Davao Branch", page.Markup);

        Row(page, "Makati Branch").QuerySelector(".view-icon")!.Click();
        page.WaitForAssertion(() => Assert.Contains("ORDER IS WAITING FOR APPROVAL.", page.Markup));
        var dialog = page.Find(".mud-dialog").TextContent;
        Assert.Contains("Arabica Beans 1kg", dialog);
        Assert.Contains("5,600.00", dialog);
        Assert.Contains("Order Placed", dialog);
        page.Find(".mud-dialog .mud-button-close").Click();

        Row(page, "Makati Branch").QuerySelector(".approve-icon")!.Click();
        page.WaitForAssertion(() => page.FindAll(".mud-dialog button").First(b => b.TextContent.Trim() == "Yes").Click());
        page.WaitForAssertion(() => Assert.DoesNotContain("Makati Branch", page.Markup));

        Row(page, "Cebu Branch").QuerySelector(".reject-icon")!.Click();
        // Rejecting asks for a reason in a textarea; the wait retries until the dialog has
        // rendered it.
        page.WaitForAssertion(() => page.Find(".mud-dialog textarea").Change("Out of stock until January"));
        page.FindAll(".mud-dialog button").First(b => b.TextContent.Trim() == "Yes").Click();
        page.WaitForAssertion(() => Assert.DoesNotContain("Cebu Branch", page.Markup));

        Row(page, "Iloilo Branch").QuerySelector(".cancel-icon")!.Click();
        page.WaitForAssertion(() => page.Find(".mud-dialog textarea").Change("Duplicate order"));
        page.FindAll(".mud-dialog button").First(b => b.TextContent.Trim() == "Yes").Click();
        page.WaitForAssertion(() => Assert.DoesNotContain("Iloilo Branch", page.Markup));

        // Approving an order also moves its payment approval to `Waiting`, which puts it in the
        // payment approval queue.
        Assert.Equal((ApprovalStatus.Approved, ApprovalStatus.Waiting), (orders[1001].Order.OrderApprovalStatus, orders[1001].Order.PaymentApproval));
        Assert.Equal((ApprovalStatus.Rejected, "Out of stock until January"), (orders[1002].Order.OrderApprovalStatus, orders[1002].Order.OrderRejectReason));
        Assert.Equal((ApprovalStatus.Canceled, "Duplicate order"), (orders[1005].Order.OrderApprovalStatus, orders[1005].Order.OrderRejectReason));

        // The rejected order's own view tells why.
        await page.InvokeAsync(() => ctx.Service<IDialogService>().ShowAsync<ViewPurchaseOrder>("", new DialogParameters { { "poId", 1002 } }));
        page.WaitForAssertion(() => Assert.Contains("ORDER HAS BEEN REJECTED.", page.Markup));
        Assert.Contains("Out of stock until January", page.Markup);
    }

    /// <summary>Orders 1003 and 1004 are approved and their payments wait for approval.</summary>
    [Fact]
    public async Task AdminChecksProofOfPaymentAndApprovesRejectsAndCancelsPayments()
    {
        await using var ctx = new ClientContext();
        await ctx.SignIn("admin@raldator.test", "Admin#2026");
        var orders = ctx.Stub.Data<StubData>().Orders;
        // Order 1006 is seeded already approved and with a payment, so it joins the payment queue
        // next to the stored orders.
        orders[1006] = new StubOrder { Order = new() { OrderId = 1006, BranchName = "Iloilo Branch", OrderApprovalStatus = ApprovalStatus.Approved }, Payment = new() { PaymentAmount = 75 } };

        var page = ctx.RenderWithProviders<AllMasterPaymentApproval>();
        page.WaitForAssertion(() => Assert.Contains("Davao Branch", page.Markup));
        // Orders whose payment is not waiting, like the one just approved in the other test's
        // data, are absent here.
        Assert.DoesNotContain("Makati Branch", page.Markup);
        Assert.Contains("P 4,040.00", page.Markup);

        Row(page, "Davao Branch").QuerySelector(".view-img-icon")!.Click();
        page.WaitForAssertion(() => Assert.Contains("BT-2026-1203-88", page.Find(".mud-dialog").InnerHtml));
        page.WaitForAssertion(() => Assert.Contains("images/order_imgs/card.png", page.Find(".mud-dialog").InnerHtml));
        page.Find(".mud-dialog .mud-button-close").Click();

        Row(page, "Davao Branch").QuerySelector(".view-icon")!.Click();
        page.WaitForAssertion(() => Assert.Contains("PAYMENT IS WAITING FOR APPROVAL.", page.Markup));
        Assert.Contains("Caramel Syrup 750ml", page.Find(".mud-dialog").TextContent);
        page.Find(".mud-dialog .mud-button-close").Click();

        Row(page, "Davao Branch").QuerySelector(".approve-icon")!.Click();
        page.WaitForAssertion(() => page.FindAll(".mud-dialog button").First(b => b.TextContent.Trim() == "Yes").Click());
        page.WaitForAssertion(() => Assert.DoesNotContain("Davao Branch", page.Markup));

        Row(page, "Baguio Branch").QuerySelector(".reject-icon")!.Click();
        page.WaitForAssertion(() => page.Find(".mud-dialog textarea").Change("Amount does not match the slip"));
        page.FindAll(".mud-dialog button").First(b => b.TextContent.Trim() == "Yes").Click();
        page.WaitForAssertion(() => Assert.DoesNotContain("Baguio Branch", page.Markup));

        Row(page, "Iloilo Branch").QuerySelector(".cancel-icon")!.Click();
        page.WaitForAssertion(() => page.Find(".mud-dialog textarea").Change("Paid twice"));
        page.FindAll(".mud-dialog button").First(b => b.TextContent.Trim() == "Yes").Click();
        page.WaitForAssertion(() => Assert.DoesNotContain("Iloilo Branch", page.Markup));

        Assert.Equal(ApprovalStatus.Approved, orders[1003].Order.PaymentApproval);
        Assert.Equal((ApprovalStatus.Rejected, "Amount does not match the slip"), (orders[1004].Order.PaymentApproval, orders[1004].Order.PaymentRejectReason));
        Assert.Equal((ApprovalStatus.Canceled, "Paid twice"), (orders[1006].Order.PaymentApproval, orders[1006].Order.PaymentRejectReason));

        // The paid order's timeline shows every step, from placing it to its pickup.
        await page.InvokeAsync(() => ctx.Service<IDialogService>().ShowAsync<ViewPurchaseOrder>("", new DialogParameters { { "poId", 1003 } }));
        page.WaitForAssertion(() => Assert.Contains("Order Accepted", page.Find(".timeline-div").TextContent));
        var steps = page.FindAll(".timeline-div .fw-bold").Select(s => s.TextContent.Trim()).ToList();
        // The timeline lists steps newest first, from pickup back to the placed order.
        Assert.Equal(["Ready For Pickup", "Preparing Order", "Payment", "Order Accepted", "Order Placed"], steps);
    }

    /// <summary>
    /// Returns the first table row whose text contains the given text, so a partial name such as
    /// "Robusta" is enough; `First` throws when no row matches.
    /// </summary>
    private static AngleSharp.Dom.IElement Row(IRenderedComponent<ContainerFragment> page, string text)
        => page.FindAll("tbody tr").First(row => row.TextContent.Contains(text));
}
