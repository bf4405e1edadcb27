using Blazored.LocalStorage;
using Bunit;
using Bunit.Rendering;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using RaldaTor.Api;
using RaldaTor.AuthPages.Components.Dialog.ServiceDialog;
using RaldaTor.Services.ClientBusinessService;
using RaldaTor.Shared.DTOs.BizDTO;
using RaldaTor.Shared.Enum;

namespace RaldaTor.Tests;

public class ServicesTests
{
    /// <summary>
    /// A signed-in client who has chosen a business, as business-selection leaves the app. The
    /// browser host gives the app its settings (wwwroot/appsettings.json); here they are given.
    /// </summary>
    private static async Task<ClientContext> ClientWithBusiness(string hubUrl = "service-hub", ClientContext? ctx = null)
    {
        ctx ??= new ClientContext();
        ctx.Services.AddSingleton<IConfiguration>(new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string?> { ["ServiceHubUrl"] = hubUrl }).Build());
        await ctx.SignInAsClient();
        var biz = await ctx.Service<IClientBusinessServices>().CreateBiz(new RegisterBizDTO
        {
            BusinessName = "Harborline Foods",
            NatureOfBusiness = "Food",
            Region = "Luzon",
            CompanyEmail = "hello@harborline.test",
            Mission = "Fresh food daily.",
            Vision = "Every town fed.",
        });
        await ctx.Service<ILocalStorageService>().SetItemAsStringAsync("BizId", biz.Id.ToString());
        return ctx;
    }

    private static IRenderedComponent<ContainerFragment> Open<TDialog>(ClientContext ctx, int serviceId) where TDialog : IComponent
    {
        var page = ctx.RenderWithProviders(_ => { });
        page.InvokeAsync(() => ctx.Service<IDialogService>().ShowAsync<TDialog>("", new DialogParameters { ["ServiceId"] = serviceId }));
        return page;
    }

    private static void Click(IRenderedComponent<ContainerFragment> page, string text)
        => page.FindAll("button").Last(b => b.TextContent.Trim().Equals(text, StringComparison.OrdinalIgnoreCase)).Click();

    private static StoredAvailed Only(ClientContext ctx) => Assert.Single(ctx.Stub.Data<StubData>().Availed.Values);

    [Fact]
    public async Task ServicesListsTheOfferedServicesAndACardOpensItsDetailsAndWizard()
    {
        await using var ctx = await ClientWithBusiness();
        ctx.Service<NavigationManager>().NavigateTo("/services");
        var app = ctx.Render<App>();
        app.WaitForAssertion(() => Assert.Contains("ZALRIVO Core", app.Markup));
        Assert.DoesNotContain("Brand Refresh", app.Markup);

        app.FindAll(".view-order-div").First(card => card.TextContent.Contains("Business Plan")).Click();
        app.WaitForAssertion(() => Assert.Contains("Est. Duration", app.Markup));
        Assert.EndsWith("/services/Business Plan/2", Uri.UnescapeDataString(ctx.Service<NavigationManager>().Uri));
        Assert.Contains("21", app.Find(".description-text").ParentElement!.TextContent);

        app.FindAll("button").First(b => b.TextContent.Trim() == "Avail").Click();
        app.WaitForAssertion(() => Assert.NotNull(app.Find(".bizplan-dialog")));
    }
}
