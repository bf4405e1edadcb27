/*
 * Each test builds its own ClientContext, so every case gets a fresh in-process stub API and empty
 * storage, then renders the whole App and checks its markup or the JS calls it recorded. Tests
 * that depend on stub data first wait with WaitForAssertion until that data has reached the page.
 * Choosing a route by calling NavigateTo before Render makes the router start at that address.
 */
using Bunit;
using Microsoft.AspNetCore.Components;

namespace RaldaTor.Tests;

public class HomeTests
{
    [Fact]
    public async Task HomeShowsItsSectionsAndOnlyThisWeeksEvents()
    {
        await using var ctx = new ClientContext();
        var app = ctx.Render<App>();
        app.WaitForAssertion(() => Assert.Contains("Weekly Business Clinic", app.Markup));
        // This absence check runs only after the awaited event has rendered, so it cannot pass
        // just because the list was still loading.
        Assert.DoesNotContain("Franchising 101 Webinar", app.Markup);
        foreach (var section in new[] { "id=\"Home\"", "id=\"Services\"", "id=\"Testimonial\"", "Upcoming Events" })
            Assert.Contains(section, app.Markup);
    }

    [Fact]
    public async Task EventAndCheckUpButtonsOpenTheirLinks()
    {
        await using var ctx = new ClientContext();
        var app = ctx.Render<App>();
        app.WaitForAssertion(() => Assert.Contains("Join Event", app.Markup));
        app.FindAll("button").First(b => b.TextContent.Contains("Join Event")).Click();
        // Loose JSInterop records every invocation without needing a setup, so the link shows up
        // as an "open" call whose first argument is the address.
        Assert.Contains(ctx.JSInterop.Invocations, i => i.Identifier == "open" && (string?)i.Arguments[0] == "https://events.example/weekly-business-clinic");
        app.Find(".button-slide").Click();
        Assert.Contains(ctx.JSInterop.Invocations, i => i.Identifier == "open" && ((string?)i.Arguments[0])!.Contains("business-checkup"));
    }

    [Fact]
    public async Task TopBarLinksReachSectionsAndSignInPages()
    {
        await using var ctx = new ClientContext();
        var app = ctx.Render<App>();
        app.WaitForAssertion(() => Assert.Contains("Testimonial", app.Markup));
        var hrefs = app.FindAll("a").Select(a => a.GetAttribute("href")).ToList();
        Assert.Contains("#Home", hrefs);
        Assert.Contains("#Services", hrefs);
        Assert.Contains("#Testimonial", hrefs);
        Assert.Contains("/login", hrefs);
        Assert.Contains("/register", hrefs);
    }

    [Fact]
    public async Task UnknownAddressSaysSo()
    {
        await using var ctx = new ClientContext();
        // Navigating before rendering means the router sees this address on its very first render.
        ctx.Service<NavigationManager>().NavigateTo("/no-such-page");
        var app = ctx.Render<App>();
        app.WaitForAssertion(() => Assert.Contains("Sorry, there's nothing at this address.", app.Markup));
    }

    [Fact]
    public async Task SignedOutVisitorIsNotShownTheDashboard()
    {
        await using var ctx = new ClientContext();
        ctx.Service<NavigationManager>().NavigateTo("/dashboard");
        var app = ctx.Render<App>();
        // Waiting for the layout first means the missing greeting reflects the signed-out view,
        // not a render that has not finished.
        app.WaitForAssertion(() => Assert.Contains("mud-layout", app.Markup));
        Assert.DoesNotContain("Welcome", app.Markup);
    }
}
