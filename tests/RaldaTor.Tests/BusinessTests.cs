/*
 * Drives the rendered App through bunit against the in-process stub API. Each test signs in, seeds
 * stub data or local storage, navigates, works the MudBlazor controls, then checks the markup, the
 * stored keys and the stub's data. Open, Pick, ClickButton and Field locate and work controls.
 * EditAndSave wraps one edit cycle of the business page. Sign-in and seeding come before Open,
 * because the page reads them while it first renders. DisposeComponentsAsync followed by a new
 * Open stands for a reload over the same stub and storage.
 */
using Blazored.LocalStorage;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using RaldaTor.Api;
using RaldaTor.Shared.DTOs.BizDTO;
using RaldaTor.Shared.DTOs.NotifSubscriptionDTO;
using System.Net.Http.Json;

namespace RaldaTor.Tests;

/// <summary>
/// Tests share no state, because each test builds its own ClientContext and disposes it with await
/// using.
/// </summary>
public class BusinessTests
{
    /// <summary>The machine may be busy: a click is handled when the renderer gets to it.</summary>
    private static readonly TimeSpan Patience = TimeSpan.FromSeconds(10);
    /// <summary>
    /// Bytes used as a picked image file, which the tests later compare byte for byte with what the
    /// stub serves back.
    /// </summary>
    private static readonly byte[] Png = [0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 1, 2, 3];

    /// <summary>Opens the app at a page, as the browser would after sign-in.</summary>
    private static IRenderedComponent<App> Open(ClientContext ctx, string page)
    {
        // Navigation comes before Render, so the router's first render is already at the requested
        // page.
        ctx.Service<NavigationManager>().NavigateTo(page);
        return ctx.Render<App>();
    }

    /// <summary>Opens the "My Businesses" select and picks the option with that text.</summary>
    private static void Pick(IRenderedComponent<App> app, string option)
    {
        // Find throws until the select has rendered, so WaitForAssertion retries the click until
        // it succeeds or Patience runs out.
        app.WaitForAssertion(() => app.Find("div.mud-select .mud-input-control").Click(), Patience);
        // First throws while the popup list is still empty, which makes this retry too. The match
        // is by substring, so the first item containing the text wins.
        app.WaitForAssertion(() => app.FindAll(".mud-list-item").First(i => i.TextContent.Contains(option)).Click(), Patience);
    }

    /// <summary>
    /// The match is on exact trimmed text, and First throws when no such button exists. Callers
    /// wrap it in WaitForAssertion wherever the button may not have rendered yet.
    /// </summary>
    private static void ClickButton(IRenderedComponent<App> app, string text)
        => app.FindAll("button").First(b => b.TextContent.Trim() == text).Click();

    /// <summary>The n-th text field labelled so.</summary>
    private static AngleSharp.Dom.IElement Field(IRenderedComponent<App> app, string label, int n = 0)
        => app.FindAll(".mud-input-control").Where(c => c.QuerySelector("label")?.TextContent.Trim() == label)
            .Select(c => c.QuerySelector("input, textarea")!).ElementAt(n);

    /// <summary>A client with a chosen business that has one product, award and member.</summary>
    private static async Task<(StubUser User, StoredBusiness Biz)> ClientWithBusiness(ClientContext ctx)
    {
        // Sign-in comes first so the business can be stored under this user's Id.
        var user = await ctx.SignInAsClient();
        // The returned StoredBusiness is the stub's own record, and later reads of it through
        // As<GetBizDTO>() show what a save changed.
        var biz = ctx.Stub.Data<StubData>().AddBusiness(user.Id, new RegisterBizDTO
        {
            BusinessName = "Cleo Bakery", NatureOfBusiness = "Food", City = "Quezon City",
            CompanyProductOrServices = [new() { ProductOrServiceName = "Pandesal", Rates = 5, Description = "Bread rolls" }],
            CompanyAwards = [new() { Title = "Best Bakery", Details = "2024" }],
            TeamMember = [new() { Name = "Ana Reyes", MemberProfile = "Baker" }],
        });
        // Both keys are written as the selection page writes them (see the first test), so
        // /business opens with this business chosen.
        var storage = ctx.Service<ILocalStorageService>();
        await storage.SetItemAsStringAsync("BizId", biz.Id.ToString());
        await storage.SetItemAsStringAsync("SelectedBiz", "Cleo Bakery");
        return (user, biz);
    }

    /// <summary>Edit, change something, SAVE, and wait until the page is out of editing again.</summary>
    private static void EditAndSave(IRenderedComponent<App> app, Action change)
    {
        // The Edit button only exists once the page has loaded the business, hence the wait.
        app.WaitForAssertion(() => ClickButton(app, "Edit"), Patience);
        change();
        // The change callback has already waited for its own fields, so SAVE is clicked directly.
        ClickButton(app, "SAVE");
        app.WaitForAssertion(() => Assert.Contains("is updated successfully!", app.Markup), Patience);
        // Waiting for Edit to come back means the page has left editing before the caller inspects
        // data or starts another cycle.
        app.WaitForAssertion(() => app.FindAll("button").First(b => b.TextContent.Trim() == "Edit"), Patience);
    }

    [Fact]
    public async Task ChoosingABusinessStoresItAndTheMenuShowsIt()
    {
        await using var ctx = new ClientContext();
        var user = await ctx.SignInAsClient();
        var data = ctx.Stub.Data<StubData>();
        // Two businesses are listed, so the selection must pick the second one, not just the only
        // one.
        data.AddBusiness(user.Id, new RegisterBizDTO { BusinessName = "Cleo Bakery", NatureOfBusiness = "Food" });
        var chosen = data.AddBusiness(user.Id, new RegisterBizDTO { BusinessName = "Cleo Prints", NatureOfBusiness = "Printing", CompanyImage = "/logos/prints.png" });

        var app = Open(ctx, "/business-selection");
        Pick(app, "Cleo Prints");
        ClickButton(app, "SELECT");

        // The Uri is polled, because navigation to /dashboard happens after the stored keys are
        // written.
        app.WaitForAssertion(() => Assert.EndsWith("/dashboard", ctx.Service<NavigationManager>().Uri), Patience);
        var storage = ctx.Service<ILocalStorageService>();
        Assert.Equal(chosen.Id.ToString(), await storage.GetItemAsStringAsync("BizId"));
        Assert.Equal("Cleo Prints", await storage.GetItemAsStringAsync("SelectedBiz"));
        // The nav menu must show the chosen name and the exact logo src given at registration.
        app.WaitForAssertion(() => Assert.Contains("Cleo Prints", app.Find(".mud-navmenu").TextContent), Patience);
        Assert.Contains(app.FindAll(".mud-navmenu img"), img => img.GetAttribute("src") == "/logos/prints.png");
    }

    [Fact]
    public async Task AddingABusinessWithALogoStoresAndListsIt()
    {
        await using var ctx = new ClientContext();
        var user = await ctx.SignInAsClient();
        var data = ctx.Stub.Data<StubData>();

        var app = Open(ctx, "/business-selection");
        Pick(app, "Add new business");
        ClickButton(app, "SELECT");
        app.WaitForAssertion(() => app.Find(".mud-dialog"), Patience);
        app.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(Png, "logo.png", contentType: "image/png"));
        app.WaitForAssertion(() => Assert.Contains(app.FindAll(".mud-dialog img"), img => (img.GetAttribute("src") ?? "").StartsWith("data:image/png")), Patience);
        // The inputs are addressed by position: the first is the name, the second is the nature of
        // business.
        app.FindAll(".mud-dialog input.mud-input-root")[0].Change("Cleo Crafts");
        app.FindAll(".mud-dialog input.mud-input-root")[1].Change("Handicrafts");
        ClickButton(app, "Submit");

        app.WaitForAssertion(() => Assert.EndsWith("/dashboard", ctx.Service<NavigationManager>().Uri), Patience);
        // Exactly one business must exist for the user. Its CompanyImage is then fetched through
        // the stub and must return the picked bytes.
        var stored = Assert.Single(data.BusinessesOf(user.Id)).As<GetBizDTO>();
        Assert.Equal(("Cleo Crafts", "Handicrafts"), (stored.BusinessName, stored.NatureOfBusiness));
        Assert.Equal(Png, await ctx.Service<HttpClient>().GetByteArrayAsync(stored.CompanyImage));
        // The client service's list must report the same image reference as the stored record.
        var listed = Assert.Single(await ctx.Service<RaldaTor.Services.ClientBusinessService.IClientBusinessServices>().GetAllBiz());
        Assert.Equal(stored.CompanyImage, listed.CompanyImage);

        // A picked file that is not an image is refused, and is not uploaded as the next business's logo.
        await ctx.DisposeComponentsAsync();
        // The same context keeps the stub data and storage, so this second dialog starts with one
        // business already stored.
        app = Open(ctx, "/business-selection");
        Pick(app, "Add new business");
        ClickButton(app, "SELECT");
        app.WaitForAssertion(() => app.Find(".mud-dialog"), Patience);
        // A text/plain pick should produce the refusal message instead of a preview.
        app.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText("notes", "notes.txt", contentType: "text/plain"));
        app.WaitForAssertion(() => Assert.Contains("Please upload a valid image.", app.Markup), Patience);
        app.FindAll(".mud-dialog input.mud-input-root")[0].Change("Cleo Prints");
        app.FindAll(".mud-dialog input.mud-input-root")[1].Change("Printing");
        ClickButton(app, "Submit");
        // The submit is still expected to store the business, which brings the count to two.
        app.WaitForAssertion(() => Assert.Equal(2, data.BusinessesOf(user.Id).Count()), Patience);
        // The business added after the refused pick must have a null or empty CompanyImage.
        Assert.True(string.IsNullOrEmpty(data.BusinessesOf(user.Id).Select(b => b.As<GetBizDTO>()).Single(b => b.BusinessName == "Cleo Prints").CompanyImage));
    }

    [Fact]
    public async Task ABusinessWithoutItsRequiredNameIsNotAdded()
    {
        await using var ctx = new ClientContext();
        var user = await ctx.SignInAsClient();

        var app = Open(ctx, "/business-selection");
        Pick(app, "Add new business");
        ClickButton(app, "SELECT");
        app.WaitForAssertion(() => app.Find(".mud-dialog"), Patience);
        // Clearing the name and blurring it makes the form validate the field before submit.
        var name = app.FindAll(".mud-dialog input.mud-input-root")[0];
        name.Change("");
        name.Blur();
        app.FindAll(".mud-dialog input.mud-input-root")[1].Change("Handicrafts");
        ClickButton(app, "Submit");

        // Both the general message and the field's "Required" text must appear.
        app.WaitForAssertion(() => Assert.Contains("Please add business details.", app.Markup), Patience);
        Assert.Contains("Required", app.Find(".mud-dialog").TextContent);
        // Nothing is stored and no navigation happens.
        Assert.Empty(ctx.Stub.Data<StubData>().BusinessesOf(user.Id));
        Assert.EndsWith("/business-selection", ctx.Service<NavigationManager>().Uri);

        // Once signed out, the server's refusal has no business in its body: no business, and no exception.
        Assert.Equal("success", await ctx.Service<RaldaTor.Services.ClientAuthService.IClientAuthService>().Logout());
        // After Logout, CreateBiz is expected to return null rather than throw.
        Assert.Null(await ctx.Service<RaldaTor.Services.ClientBusinessService.IClientBusinessServices>().CreateBiz(new RegisterBizDTO { BusinessName = "Cleo Crafts", NatureOfBusiness = "Handicrafts" }));
    }

    [Fact]
    public async Task DashboardShowsWelcomeAndEventsAndPostsTheBrowsersSubscription()
    {
        await using var ctx = new ClientContext();
        var user = await ctx.SignInAsClient();
        // In Loose mode an unset JS call returns default. This setup makes the page receive a real
        // subscription object.
        ctx.JSInterop.Setup<NotifSubscriptionDTO>("blazorPushNotifications.requestSubscription")
            .SetResult(new NotifSubscriptionDTO { Url = "https://push.example/endpoint/1", P256dh = "key", Auth = "secret" });

        var app = Open(ctx, "/dashboard");

        app.WaitForAssertion(() => Assert.Contains("Franchising 101 Webinar", app.Markup), Patience);
        Assert.Contains("Weekly Business Clinic", app.Markup);
        // The welcome card shows the signed-in user's first and last name as AddClient set them.
        Assert.Contains("Cleo Client", app.Find(".welcome-card").TextContent);
        // The stub keys each subscription by the user's Id paired with the endpoint URL, and it
        // keeps the keys in its value.
        var stored = Assert.Single(ctx.Stub.Data<StubData>().Subscriptions);
        Assert.Equal((user.Id, "https://push.example/endpoint/1"), stored.Key);
        Assert.Equal(("key", "secret"), (stored.Value.P256dh, stored.Value.Auth));
    }

    [Fact]
    public async Task DashboardWithoutABrowserSubscriptionPostsNothing()
    {
        await using var ctx = new ClientContext();
        await ctx.SignInAsClient();
        // A null subscription from the browser must lead to nothing being posted.
        ctx.JSInterop.Setup<NotifSubscriptionDTO>("blazorPushNotifications.requestSubscription").SetResult(null!);

        var app = Open(ctx, "/dashboard");

        app.WaitForAssertion(() => Assert.Contains("Weekly Business Clinic", app.Markup), Patience);
        Assert.Contains("Cleo Client", app.Find(".welcome-card").TextContent);
        Assert.Empty(ctx.Stub.Data<StubData>().Subscriptions);
    }

    [Fact]
    public async Task EditedDetailsAndLogoComeBackAfterAReloadAndTheMenuFollows()
    {
        await using var ctx = new ClientContext();
        var (_, biz) = await ClientWithBusiness(ctx);
        var app = Open(ctx, "/business");
        app.WaitForAssertion(() => Assert.Contains("Pandesal", app.Markup), Patience);
        Assert.Contains("Best Bakery", app.Markup);

        EditAndSave(app, () =>
        {
            // The fields only exist in edit mode, so the first one is awaited.
            app.WaitForAssertion(() => Field(app, "Business Name").Change("Cleo Bakeshop"), Patience);
            Field(app, "City").Change("Makati");
            // The first InputFile on the page is the logo picker.
            app.FindComponents<InputFile>()[0].UploadFiles(InputFileContent.CreateFromBinary(Png, "logo.png", contentType: "image/png"));
            app.WaitForAssertion(() => Assert.Contains(app.FindAll("img"), img => (img.GetAttribute("src") ?? "").StartsWith("data:image/png")), Patience);
        });

        // The stored record is read after EditAndSave, which has already waited for the success
        // message.
        var saved = biz.As<GetBizDTO>();
        Assert.Equal(("Cleo Bakeshop", "Makati"), (saved.BusinessName, saved.City));
        Assert.Equal(Png, await ctx.Service<HttpClient>().GetByteArrayAsync(saved.CompanyImage));
        // The nav menu updates its name and logo without a reload.
        app.WaitForAssertion(() => Assert.Contains("Cleo Bakeshop", app.Find(".mud-navmenu").TextContent), Patience);
        Assert.Contains(app.FindAll(".mud-navmenu img"), img => img.GetAttribute("src") == saved.CompanyImage);

        // Disposing and reopening renders the page from the stub's saved data, not from in-memory
        // state.
        await ctx.DisposeComponentsAsync();
        var reloaded = Open(ctx, "/business");
        reloaded.WaitForAssertion(() => Assert.Contains("Cleo Bakeshop", reloaded.Find(".business-title").TextContent), Patience);
        Assert.Contains("Makati", reloaded.Markup);
        Assert.Contains(reloaded.FindAll("img"), img => img.GetAttribute("src") == saved.CompanyImage);

        // A file picked after the logo that is not an image is refused, and is not what is saved.
        EditAndSave(reloaded, () =>
        {
            // Two picks in a row. The second is a text file that should be refused, leaving the
            // earlier image pick in place.
            reloaded.FindComponents<InputFile>()[0].UploadFiles(InputFileContent.CreateFromBinary(Png, "logo2.png", contentType: "image/png"));
            reloaded.FindComponents<InputFile>()[0].UploadFiles(InputFileContent.CreateFromText("notes", "notes.txt", contentType: "text/plain"));
            reloaded.WaitForAssertion(() => Assert.Contains("Please upload a valid image.", reloaded.Markup), Patience);
        });
        // The saved CompanyImage must be a base64 PNG data URL, so the refused text file did not
        // replace it.
        Assert.StartsWith("data:image/png;base64,", biz.As<GetBizDTO>().CompanyImage);
    }

    [Fact]
    public async Task AnEditOfOnlyASavedProductAwardOrMemberIsSaved()
    {
        await using var ctx = new ClientContext();
        var (_, biz) = await ClientWithBusiness(ctx);
        var app = Open(ctx, "/business");

        // Each save changes only one existing item, checking that a single-field edit is detected
        // as a change.
        EditAndSave(app, () => app.WaitForAssertion(() => Field(app, "Rates").Change("7"), Patience));
        EditAndSave(app, () => app.WaitForAssertion(() => Field(app, "Award Title").Change("Best Bakery 2025"), Patience));
        // Team fields appear only on the People tab.
        app.FindAll(".mud-tab").First(t => t.TextContent.Contains("People")).Click();
        EditAndSave(app, () =>
        {
            app.WaitForAssertion(() => Field(app, "Full Name"), Patience);
            // The last InputFile on the People tab is the member photo picker. Its preview ends in
            // a served URL rather than a data URL.
            app.FindComponents<InputFile>().Last().UploadFiles(InputFileContent.CreateFromBinary(Png, "ana.png", contentType: "image/png"));
            app.WaitForAssertion(() => Assert.Contains(app.FindAll("img"), img => (img.GetAttribute("src") ?? "").EndsWith("/ana.png")), Patience);
        });

        var saved = biz.As<GetBizDTO>();
        // Each list still has one entry, with the edited value. The member's ImgUrl must serve the
        // picked bytes.
        Assert.Equal(7, Assert.Single(saved.ProductOrService).Rates);
        Assert.Equal("Best Bakery 2025", Assert.Single(saved.Awards).Title);
        Assert.Equal(Png, await ctx.Service<HttpClient>().GetByteArrayAsync(Assert.Single(saved.TeamMember).ImgUrl));
        // The "No changes found." message would mean one of the saves was treated as unchanged.
        Assert.DoesNotContain("No changes found.", app.Markup);
    }

    [Fact]
    public async Task AnAddedProductWithItsImageIsKeptAndARemovedAwardGoes()
    {
        await using var ctx = new ClientContext();
        var (_, biz) = await ClientWithBusiness(ctx);
        var app = Open(ctx, "/business");

        EditAndSave(app, () =>
        {
            app.WaitForAssertion(() => ClickButton(app, "Add Product"), Patience);
            // Index 1 is the newly added product's field, because the existing product's field
            // comes first.
            app.WaitForAssertion(() => Field(app, "Product or Service", 1).Change("Ensaymada"), Patience);
            // The third InputFile belongs to the new product once it is added.
            app.FindComponents<InputFile>()[2].UploadFiles(InputFileContent.CreateFromBinary(Png, "ensaymada.png", contentType: "image/png"));
            app.WaitForAssertion(() => Assert.Contains(app.FindAll("img"), img => (img.GetAttribute("src") ?? "").EndsWith("/ensaymada.png")), Patience);
            // Clicking the badge on the award card asks for removal, and Confirm completes it.
            var award = app.FindAll(".mud-badge-root").First(b => b.TextContent.Contains("Award Title"));
            award.QuerySelector(".mud-badge")!.Click();
            app.WaitForAssertion(() => ClickButton(app, "Confirm"), Patience);
        });

        var saved = biz.As<GetBizDTO>();
        // The existing product stays first and the new one is appended.
        Assert.Equal(["Pandesal", "Ensaymada"], saved.ProductOrService.Select(p => p.ProductOrServiceName));
        Assert.Equal(Png, await ctx.Service<HttpClient>().GetByteArrayAsync(saved.ProductOrService[1].ImgUrl));
        Assert.Empty(saved.Awards);
    }

    [Fact]
    public async Task ASecondClientSeesNoneOfTheFirstClientsBusinesses()
    {
        await using var ctx = new ClientContext();
        var (_, first) = await ClientWithBusiness(ctx);
        // Signing in again switches the session to the second client, while the first client's
        // business stays in the stub.
        var second = await ctx.SignInAsClient("second@raldator.test");
        ctx.Stub.Data<StubData>().AddBusiness(second.Id, new RegisterBizDTO { BusinessName = "Second Shop", NatureOfBusiness = "Retail" });

        var app = Open(ctx, "/business-selection");
        // Pick fails unless the second client's own business is listed.
        Pick(app, "Second Shop");
        Assert.DoesNotContain("Cleo Bakery", app.Markup);

        var client = ctx.Service<HttpClient>();
        // With the second client's session, the first business cannot be read (404). The update
        // returns 0 and leaves the name unchanged.
        Assert.Equal(System.Net.HttpStatusCode.NotFound, (await client.GetAsync($"api/business/get-business/{first.Id}")).StatusCode);
        Assert.Equal(0, await (await client.PutAsJsonAsync($"api/business/update-biz/{first.Id}", new UpdateBizProfileDTO { BusinessName = "Taken" })).Content.ReadFromJsonAsync<int>());
        Assert.Equal("Cleo Bakery", first.As<GetBizDTO>().BusinessName);
    }
}
