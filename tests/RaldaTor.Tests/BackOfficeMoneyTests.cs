using Bunit;
using Bunit.Rendering;
using RaldaTor.Api;
using RaldaTor.AuthPages.MasterExpense;
using RaldaTor.AuthPages.PettyCash;
using RaldaTor.Services.ClientNest.ClientMasterExpenseService;
using RaldaTor.Shared.DTOs.MasterExpenseDTO;
using RaldaTor.Shared.Enum;

namespace RaldaTor.Tests;

/// <summary>Back office money pages: petty cash, expense approval, purchase orders and their payments.</summary>
public class BackOfficeMoneyTests
{
    [Fact]
    public async Task PettyCashIsAddedListedSearchedAndTotalled()
    {
        await using var ctx = new ClientContext();
        await ctx.SignIn("accountant@raldator.test", "Accountant#2026");
        var page = ctx.RenderWithProviders<AllPettyCash>();
        page.WaitForAssertion(() => Assert.Contains("Add Cash", page.Markup));

        foreach (var amount in new[] { "1500", "250.50" })
        {
            page.FindAll("button").First(b => b.TextContent.Contains("Add Cash")).Click();
            page.WaitForAssertion(() => Assert.Contains("ADD CASH", page.Markup));
            page.Find(".mud-dialog input").Change(amount);
            page.Find(".mud-dialog form").Submit();
            page.WaitForAssertion(() => Assert.DoesNotContain("ADD CASH", page.Markup));
        }
        page.WaitForAssertion(() => Assert.Contains("P 250.50", page.Markup));
        Assert.Contains("P 1,500.00", page.Markup);
        Assert.Equal(2, ctx.Stub.Data<StubData>().PettyCash.Count);
        page.WaitForAssertion(() => Assert.Contains("1,750.50", page.Find(".petty-cash-total").TextContent));

        page.Find(".search-input input").Change("250");
        page.WaitForAssertion(() => Assert.DoesNotContain("P 1,500.00", page.Markup));
        Assert.Contains("P 250.50", page.Markup);
    }

    /// <summary>A branch accountant files expenses; an admin sees the pending ones, views, approves and rejects.</summary>
    [Fact]
    public async Task AdminViewsApprovesAndRejectsPendingExpenses()
    {
        await using var ctx = new ClientContext();
        await ctx.SignIn("accountant@raldator.test", "Accountant#2026");
        var expenses = ctx.Service<IClientMasterExpenseService>();
        foreach (var (company, amount) in new[] { ("Meralco", 4200m), ("Water District", 980m), ("Office Depot", 315m) })
            Assert.NotEqual(0, await expenses.CreateExpense(new CreateMasterExpenseDTO { PaidCompany = company, Amount = amount, ReceiptNo = "R-" + amount, ExpenseDate = DateTime.Today }));
        await ctx.SignIn("admin@raldator.test", "Admin#2026");

        var page = ctx.RenderWithProviders<AllMasterExpenseApproval>();
        page.WaitForAssertion(() => Assert.Contains("Water District", page.Markup));

        page.Find(".search-input input").Change("meralco");
        page.WaitForAssertion(() => Assert.DoesNotContain("Water District", page.Markup));
        page.Find(".search-input input").Change("");
        page.WaitForAssertion(() => Assert.Contains("Water District", page.Markup));

        Row(page, "Water District").QuerySelector(".view-icon")!.Click();
        page.WaitForAssertion(() => Assert.Contains("VIEW EXPENSE", page.Markup));
        Assert.Contains("R-980", page.Find(".mud-dialog").InnerHtml);
        page.Find(".mud-dialog .mud-button-close").Click();

        Row(page, "Meralco").QuerySelector(".approve-icon")!.Click();
        page.WaitForAssertion(() => page.FindAll(".mud-dialog button").First(b => b.TextContent.Trim() == "Yes").Click());
        page.WaitForAssertion(() => Assert.DoesNotContain("Meralco", page.Markup));

        Row(page, "Office Depot").QuerySelector(".reject-icon")!.Click();
        page.WaitForAssertion(() => Assert.Contains("reject this Expense", page.Markup));
        page.FindAll(".mud-dialog button").First(b => b.TextContent.Trim() == "Yes").Click();
        page.WaitForAssertion(() => Assert.DoesNotContain("Office Depot", page.Markup));

        var stored = ctx.Stub.Data<StubData>().Expenses.Values.ToDictionary(e => e.PaidCompany, e => e.ApprovalStatus);
        Assert.Equal(ApprovalStatus.Approved, stored["Meralco"]);
        Assert.Equal(ApprovalStatus.Rejected, stored["Office Depot"]);
        Assert.Equal(ApprovalStatus.Pending, stored["Water District"]);
    }

    private static AngleSharp.Dom.IElement Row(IRenderedComponent<ContainerFragment> page, string text)
        => page.FindAll("tbody tr").First(row => row.TextContent.Contains(text));
}
