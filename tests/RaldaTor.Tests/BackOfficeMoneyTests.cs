using Bunit;
using RaldaTor.Api;
using RaldaTor.AuthPages.PettyCash;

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
}
