using Blazored.LocalStorage;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using RaldaTor.Api;
using RaldaTor.Shared.DTOs.BizDTO;
using RaldaTor.Shared.DTOs.NotifSubscriptionDTO;

namespace RaldaTor.Tests;

public class BusinessTests
{
    private static readonly byte[] Png = [0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 1, 2, 3];

    /// <summary>Opens the app at a page, as the browser would after sign-in.</summary>
    private static IRenderedComponent<App> Open(ClientContext ctx, string page)
    {
        ctx.Service<NavigationManager>().NavigateTo(page);
        return ctx.Render<App>();
    }

    /// <summary>Opens the "My Businesses" select and picks the option with that text.</summary>
    private static void Pick(IRenderedComponent<App> app, string option)
    {
        app.WaitForAssertion(() => app.Find("div.mud-select .mud-input-control").Click());
        app.WaitForAssertion(() => app.FindAll(".mud-list-item").First(i => i.TextContent.Contains(option)).Click());
    }

    private static void ClickButton(IRenderedComponent<App> app, string text)
        => app.FindAll("button").First(b => b.TextContent.Trim() == text).Click();

    [Fact]
    public async Task ChoosingABusinessStoresItAndTheMenuShowsIt()
    {
        await using var ctx = new ClientContext();
        var user = await ctx.SignInAsClient();
        var data = ctx.Stub.Data<StubData>();
        data.AddBusiness(user.Id, new RegisterBizDTO { BusinessName = "Cleo Bakery", NatureOfBusiness = "Food" });
        var chosen = data.AddBusiness(user.Id, new RegisterBizDTO { BusinessName = "Cleo Prints", NatureOfBusiness = "Printing", CompanyImage = "/logos/prints.png" });

        var app = Open(ctx, "/business-selection");
        Pick(app, "Cleo Prints");
        ClickButton(app, "SELECT");

        app.WaitForAssertion(() => Assert.EndsWith("/dashboard", ctx.Service<NavigationManager>().Uri));
        var storage = ctx.Service<ILocalStorageService>();
        Assert.Equal(chosen.Id.ToString(), await storage.GetItemAsStringAsync("BizId"));
        Assert.Equal("Cleo Prints", await storage.GetItemAsStringAsync("SelectedBiz"));
        app.WaitForAssertion(() => Assert.Contains("Cleo Prints", app.Find(".mud-navmenu").TextContent));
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
        app.WaitForAssertion(() => app.Find(".mud-dialog"));
        app.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(Png, "logo.png", contentType: "image/png"));
        app.FindAll(".mud-dialog input.mud-input-root")[0].Change("Cleo Crafts");
        app.FindAll(".mud-dialog input.mud-input-root")[1].Change("Handicrafts");
        ClickButton(app, "Submit");

        app.WaitForAssertion(() => Assert.EndsWith("/dashboard", ctx.Service<NavigationManager>().Uri));
        var stored = Assert.Single(data.BusinessesOf(user.Id)).As<GetBizDTO>();
        Assert.Equal(("Cleo Crafts", "Handicrafts"), (stored.BusinessName, stored.NatureOfBusiness));
        Assert.Equal(Png, await ctx.Service<HttpClient>().GetByteArrayAsync(stored.CompanyImage));
        var listed = Assert.Single(await ctx.Service<RaldaTor.Services.ClientBusinessService.IClientBusinessServices>().GetAllBiz());
        Assert.Equal(stored.CompanyImage, listed.CompanyImage);
    }

    [Fact]
    public async Task ABusinessWithoutItsRequiredNameIsNotAdded()
    {
        await using var ctx = new ClientContext();
        var user = await ctx.SignInAsClient();

        var app = Open(ctx, "/business-selection");
        Pick(app, "Add new business");
        ClickButton(app, "SELECT");
        app.WaitForAssertion(() => app.Find(".mud-dialog"));
        var name = app.FindAll(".mud-dialog input.mud-input-root")[0];
        name.Change("");
        name.Blur();
        app.FindAll(".mud-dialog input.mud-input-root")[1].Change("Handicrafts");
        ClickButton(app, "Submit");

        app.WaitForAssertion(() => Assert.Contains("Please add business details.", app.Markup));
        Assert.Contains("Required", app.Find(".mud-dialog").TextContent);
        Assert.Empty(ctx.Stub.Data<StubData>().BusinessesOf(user.Id));
        Assert.EndsWith("/business-selection", ctx.Service<NavigationManager>().Uri);
    }
}
