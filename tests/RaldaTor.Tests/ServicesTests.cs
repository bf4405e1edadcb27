/*
 * Drives the client's service pages and dialogs through bunit: availing a service in a wizard,
 * paying for it, revising it, approving it and downloading its output. Each outcome is checked
 * both in the rendered markup and in the StubData records the calls end up in. All tests but one
 * start from ClientWithBusiness, which signs in, creates a business and stores its id under BizId
 * in local storage; Business later reads that key back to find the record. Helpers find controls
 * by visible text, label or CSS class, and they retry or wait because dialogs open and re-render
 * asynchronously. Only the live-comment test runs a server on a real socket, so that two pages'
 * hub connections can exchange messages.
 */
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
using RaldaTor.Services.ClientRaldaTor;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;
using RaldaTor.Shared.DTOs.BizDTO;
using RaldaTor.Shared.Enum;

namespace RaldaTor.Tests;

public class ServicesTests
{
    /// <summary>
    /// Shared timeout for every WaitForAssertion here and for the polling in SeesLive. If the
    /// awaited markup or state never appears, the wait fails after ten seconds instead of hanging.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    /// <summary>
    /// A signed-in client who has chosen a business, as business-selection leaves the app. The
    /// browser host gives the app its settings (wwwroot/appsettings.json); here they are given.
    /// </summary>
    private static async Task<ClientContext> ClientWithBusiness(StubFactory? server = null)
    {
        // Without a server the context's own HttpClient and hub address stay in place, and the
        // relative "service-hub" below is what the app reads as ServiceHubUrl.
        var ctx = new ClientContext();
        var hubUrl = "service-hub";
        if (server != null)
        {
            // A stub on a real socket, as the hub needs one: the pages' calls go to it too.
            var http = server.CreateClient();
            // Registering this client as a singleton makes the pages' HTTP calls, and the tests'
            // own ctx.Service<HttpClient>(), go to the same running server that hosts the hub.
            ctx.Services.AddSingleton(http);
            // The hub URL has to be absolute for a socket connection, so it is built on the
            // client's BaseAddress, e.g. a base of a local port plus "service-hub".
            hubUrl = new Uri(http.BaseAddress!, "service-hub").ToString();
        }
        // Supplies ServiceHubUrl through IConfiguration, which is the only setting the pages read
        // from here; in-memory configuration replaces the app's settings file.
        ctx.Services.AddSingleton<IConfiguration>(new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string?> { ["ServiceHubUrl"] = hubUrl }).Build());
        if (server == null)
            await ctx.SignInAsClient();
        else
            await ctx.SignIn(ClientContext.AddClient(server.Data<StubData>(), "client@raldator.test").Email, "Client#2026");
        // Creates the business through the client service, as the business-selection step would,
        // so its id comes from the record that was actually stored.
        var biz = await ctx.Service<IClientBusinessServices>().CreateBiz(new RegisterBizDTO
        {
            BusinessName = "Harborline Foods",
            NatureOfBusiness = "Food",
            Region = "Luzon",
            CompanyEmail = "hello@harborline.test",
            Mission = "Fresh food daily.",
            Vision = "Every town fed.",
        });
        // The wizards and Business both read BizId from local storage; without this key they have
        // no business to load, and int.Parse in Business would fail on null.
        await ctx.Service<ILocalStorageService>().SetItemAsStringAsync("BizId", biz.Id.ToString());
        return ctx;
    }

    /// <summary>Opens a wizard as ServiceDetails does, in the page given or a new one.</summary>
    private static IRenderedComponent<ContainerFragment> Open<TDialog>(ClientContext ctx, int serviceId, IRenderedComponent<ContainerFragment>? page = null) where TDialog : IComponent
    {
        // Without a page, an empty tree with the providers is rendered, so that the dialog service
        // has a provider to draw into.
        page ??= ctx.RenderWithProviders(_ => { });
        // ShowAsync runs on the renderer's dispatcher, and its task is not awaited, so callers
        // must wait for the dialog's markup before touching it. Passing an earlier page opens a
        // second wizard in the same provider.
        page.InvokeAsync(() => ctx.Service<IDialogService>().ShowAsync<TDialog>("", new DialogParameters { ["ServiceId"] = serviceId }));
        return page;
    }

    /// <summary>Clicks the last button with that text, finding it again if the page re-rendered meanwhile.</summary>
    private static void Click(IRenderedComponent<ContainerFragment> page, string text)
    {
        // Tries 1 to 4 swallow UnknownEventHandlerIdException, which is thrown when the button
        // found belongs to a render that has since been replaced. On try 5 the filter is false and
        // the exception propagates.
        for (var tries = 1; ; tries++)
        {
            try
            {
                // Last is used because the wizard's own buttons can share text with others higher
                // in the markup. If no button matches at all, Last throws
                // InvalidOperationException, which is not retried.
                page.FindAll("button").Last(b => b.TextContent.Trim().Equals(text, StringComparison.OrdinalIgnoreCase)).Click();
                return;
            }
            catch (UnknownEventHandlerIdException) when (tries < 5) { }
        }
    }

    /// <summary>
    /// Fails unless exactly one availed service is stored, so tests also use it to prove that
    /// nothing extra was created.
    /// </summary>
    private static StoredAvailed Only(ClientContext ctx) => Assert.Single(ctx.Stub.Data<StubData>().Availed.Values);

    /// <summary>Types into the visible text field with that label (immediate fields take each keystroke).</summary>
    private static void Fill(IRenderedComponent<ContainerFragment> page, string label, string value, bool immediate = false)
    {
        // The search is limited to inputs inside these three layout containers, and Last picks the
        // match furthest down. A row just added with the same label is therefore the one typed
        // into.
        var field = page.FindAll(".d-block .mud-input-control, .d-flex .mud-input-control, .pa-sm-10 .mud-input-control")
            .Last(c => c.QuerySelector("label")?.TextContent.Trim() == label)
            .QuerySelector("input, textarea")!;
        // Input raises oninput, for fields bound per keystroke; Change raises onchange, for fields
        // that update on commit. Using the wrong one leaves the bound value unchanged.
        if (immediate) field.Input(value); else field.Change(value);
    }

    [Fact]
    public async Task ServicesListsTheOfferedServicesAndACardOpensItsDetailsAndWizard()
    {
        // Navigating before rendering App makes the router start on /services, not on the default
        // page.
        await using var ctx = await ClientWithBusiness();
        ctx.Service<NavigationManager>().NavigateTo("/services");
        var app = ctx.Render<App>();
        // ZALRIVO Core must be listed, and Brand Refresh must not be, so the list shows only the
        // services that are offered.
        app.WaitForAssertion(() => Assert.Contains("ZALRIVO Core", app.Markup), Wait);
        Assert.DoesNotContain("Brand Refresh", app.Markup);

        app.FindAll(".view-order-div").First(card => card.TextContent.Contains("Business Plan")).Click();
        app.WaitForAssertion(() => Assert.Contains("Est. Duration", app.Markup), Wait);
        // The card navigates to /services/{name}/{id}. The URI is unescaped because the space in
        // "Business Plan" arrives as %20.
        Assert.EndsWith("/services/Business Plan/2", Uri.UnescapeDataString(ctx.Service<NavigationManager>().Uri));
        Assert.Contains("21", app.Find(".description-text").ParentElement!.TextContent);

        // Avail on the details page should open the Business Plan wizard, which is identified by
        // its .bizplan-dialog root.
        app.FindAll("button").First(b => b.TextContent.Trim() == "Avail").Click();
        app.WaitForAssertion(() => Assert.NotNull(app.Find(".bizplan-dialog")), Wait);
    }

    [Fact]
    public async Task CompanyProfileWizardStoresWhatWasEnteredAndTheServiceIsListed()
    {
        await using var ctx = await ClientWithBusiness();
        // Service id 1 is what the assertions below show to be the Company Profile.
        var page = Open<CProfileDialog>(ctx, 1);
        // The business name from ClientWithBusiness appears once the wizard has loaded the
        // business, so any step earlier than this would race the load.
        page.WaitForAssertion(() => Assert.Contains("Harborline Foods", page.Markup), Wait);
        // The uploaded file is what later makes CompanyImage a blob-storage path.
        page.FindComponent<Microsoft.AspNetCore.Components.Forms.InputFile>()
            .UploadFiles(InputFileContent.CreateFromBinary([137, 80, 78, 71], "logo.png", contentType: "image/png"));
        Click(page, "Next");
        Fill(page, "Mission", "Feed the coast.");
        Click(page, "Next");
        // Each Add button inserts an empty row whose field Fill then finds by label, as the last
        // match.
        Click(page, "Add Product or Service");
        Fill(page, "Product/Service Offered", "Seafood boxes");
        Click(page, "Next");
        Click(page, "Add Team Member");
        Fill(page, "Member Name", "Ana Reyes");
        Click(page, "Next");
        Click(page, "Add Award");
        Fill(page, "Award Title", "Best Bistro 2025");
        // Every checkbox in the final step is ticked, because CONFIRM only saves with them
        // checked.
        foreach (var box in page.FindAll(".d-flex input[type=checkbox]"))
            box.Change(true);
        Click(page, "CONFIRM");

        page.WaitForAssertion(() => Assert.Contains("Service Availed Successfully!", page.Markup), Wait);
        var availed = Only(ctx);
        Assert.Equal("Company Profile", availed.Service.Name);
        Assert.Equal("Feed the coast.", availed.Details.Mission);
        Assert.Equal("Seafood boxes", Assert.Single(availed.Details.CompanyProductOrServices).ProductOrServiceName);
        Assert.Equal("Ana Reyes", Assert.Single(availed.Details.TeamMember).Name);
        Assert.Equal("Best Bistro 2025", Assert.Single(availed.Details.CompanyAwards).Title);
        // The image is stored as a blob path, not as inline bytes, so only its prefix is fixed.
        Assert.StartsWith("/api/BlobStorage/files/", availed.Details.CompanyImage);

        // The dashboard table reads the same StubData, so the new order should show without any
        // further setup.
        var table = ctx.RenderWithProviders<RaldaTor.AuthPages.Dashboard.ZALRIVOTable.AvailedServices>();
        table.WaitForAssertion(() => Assert.Contains("Company Profile", table.Find("tbody").TextContent), Wait);
    }

    /// <summary>Walks a wizard to its last page and confirms.</summary>
    private static void ConfirmLastPage(IRenderedComponent<ContainerFragment> page)
    {
        // Clicks Next until no Next button remains, which is how the last page is recognised,
        // whatever number of steps the wizard has.
        while (page.FindAll("button").Any(b => b.TextContent.Trim() == "Next"))
            Click(page, "Next");
        // Ticks the last page's checkboxes before confirming, as in the Company Profile test.
        foreach (var box in page.FindAll(".d-flex input[type=checkbox]"))
            box.Change(true);
        Click(page, "CONFIRM");
    }

    [Fact]
    public async Task BusinessPlanAndCoreWizardsStoreWhatWasEntered()
    {
        await using var ctx = await ClientWithBusiness();
        // The business already has a permit, a product menu and an organizational chart.
        (await Business(ctx)).Merge(new { BizOperationDTO = new CreateBizOperationDTO { BizPermit = ["/permit.png"], ProductMenu = ["/menu.png"], OrganizationalChart = ["/chart.png"] } });
        // Ids 2 and 3 are the Business Plan and ZALRIVO Core, as the names asserted below show.
        var plan = Open<BizPlanDialog>(ctx, 2);
        plan.WaitForAssertion(() => Assert.Contains("Harborline Foods", plan.Markup), Wait);
        Click(plan, "Next");
        Fill(plan, "Business Objectives", "Open two branches.");
        ConfirmLastPage(plan);
        plan.WaitForAssertion(() => Assert.Contains("Service Availed Successfully!", plan.Markup), Wait);

        // The core wizard is opened in the plan's page, so that the second dialog shows in the
        // same provider after the first one's success message.
        var core = Open<ZALRIVOCoreDialog>(ctx, 3, plan);
        // Only the core dialog's inner HTML is searched, because the plan dialog's markup also
        // contains the business name.
        core.WaitForAssertion(() => Assert.Contains("Harborline Foods", core.Find(".zalrivo-core-dialog").InnerHtml), Wait);
        ConfirmLastPage(core);
        core.WaitForAssertion(() => Assert.Contains("Service successfully availed!", core.Markup), Wait);

        // Ordering by Id puts the orders in the sequence they were placed: plan first, then core.
        var stored = ctx.Stub.Data<StubData>().Availed.Values.OrderBy(a => a.Id).ToList();
        Assert.Equal(["Business Plan", "ZALRIVO Core"], stored.Select(a => a.Service.Name));
        Assert.Equal("Open two branches.", stored[0].Details.Objectives);
        // The core wizard was given no vision, so this is the one saved with the business, carried
        // through into the order.
        Assert.Equal("Every town fed.", stored[1].Details.Vision);
        // No new file was picked for them, so both keep the business's own.
        Assert.All(stored, availed => Assert.Equal(["/permit.png", "/menu.png", "/chart.png"],
            availed.Details.BizOperationDTO.BizPermit.Concat(availed.Details.BizOperationDTO.ProductMenu).Concat(availed.Details.BizOperationDTO.OrganizationalChart)));
    }

    [Fact]
    public async Task AWizardWithItsRequiredBusinessNameLeftEmptyIsNotAccepted()
    {
        await using var ctx = await ClientWithBusiness();
        var plan = Open<BizPlanDialog>(ctx, 2);
        plan.WaitForAssertion(() => Assert.Contains("Harborline Foods", plan.Markup), Wait);
        // Clearing the pre-filled name with onchange empties the value the wizard will submit.
        Fill(plan, "Business Name", "");
        // Checks that the field carries the required attribute, so it is marked in the markup as
        // well as refused on submit.
        Assert.NotNull(plan.FindAll(".d-block .mud-input-control").Single(c => c.TextContent.Contains("Business Name")).QuerySelector("input[required]"));

        ConfirmLastPage(plan);
        // The wizard should stop with its validation message and store nothing, which Assert.Empty
        // confirms.
        plan.WaitForAssertion(() => Assert.Contains("Please input necessary details.", plan.Markup), Wait);
        Assert.Empty(ctx.Stub.Data<StubData>().Availed);
    }

    /// <summary>The business in local storage and the stub's record of it.</summary>
    private static async Task<StoredBusiness> Business(ClientContext ctx)
        => ctx.Stub.Data<StubData>().Businesses[int.Parse((await ctx.Service<ILocalStorageService>().GetItemAsStringAsync("BizId"))!)];

    [Fact]
    public async Task ServiceTableListsSearchesAndPagesTheAvailedServicesAndOpensTheirOutputs()
    {
        await using var ctx = await ClientWithBusiness();
        var data = ctx.Stub.Data<StubData>();
        var biz = await Business(ctx);
        // Only the name is given, as the table shows the service and status, not the entered
        // details.
        var details = new RegisterBizDTO { BusinessName = "Harborline Foods" };
        // Eleven Business Plan orders plus one core order make twelve rows: page 1 holds ten, page
        // 2 the other two, as asserted at the end.
        for (var order = 0; order < 11; order++)
        {
            Assert.Equal(1, data.Avail(biz, 1, details, 2, 5, 8));
            // The new order is the only Accepted one, so Single finds it; marking it APPROVED
            // before the next Avail keeps that true on every pass and gives the older rows the
            // status checked below.
            data.Availed.Values.Single(a => a.Status == DocumentServiceStatus.Accepted).Status = DocumentServiceStatus.APPROVED;
        }
        // The core order is placed last, and the first-row checks show it listed first.
        Assert.Equal(1, data.Avail(biz, 3, details, 5, 5, 3));

        var table = ctx.RenderWithProviders<RaldaTor.AuthPages.Dashboard.ZALRIVOTable.AvailedServices>();
        // Ten rows on the first page is the page size, with twelve orders stored.
        table.WaitForAssertion(() => Assert.Equal(10, table.FindAll("tbody tr").Count), Wait);
        Assert.Contains("ZALRIVO Core", table.Find("tbody tr").TextContent);
        // Only a service whose output is the project page shows its timeline step over its status.
        Assert.Contains("Accepted", table.Find("tbody tr").TextContent);
        Assert.All(table.FindAll("tbody tr").Skip(1), row => Assert.Contains("APPROVED", row.TextContent));
        // Searching "core" in lower case still finds ZALRIVO Core, so the search ignores case.
        table.Find(".search-input input").Change("core");
        table.WaitForAssertion(() => Assert.Contains("ZALRIVO Core", Assert.Single(table.FindAll("tbody tr")).TextContent), Wait);
        table.Find("tbody tr .view-icon").Click();
        // The view icon leads to the core's output page, /Availed-Services/{name}.
        table.WaitForAssertion(() => Assert.EndsWith("/Availed-Services/ZALRIVO Core", Uri.UnescapeDataString(ctx.Service<NavigationManager>().Uri)), Wait);

        // Clearing the search must bring the full paged list back before page 2 can be checked.
        table.Find(".search-input input").Change("");
        table.WaitForAssertion(() => Assert.Equal(10, table.FindAll("tbody tr").Count), Wait);
        table.FindAll(".mud-pagination-item button").First(b => b.TextContent.Trim() == "2").Click();
        // Page 2 holds the remaining two of the twelve orders.
        table.WaitForAssertion(() => Assert.Equal(2, table.FindAll("tbody tr").Count), Wait);
    }

    [Fact]
    public async Task AvailPagesForCompanyProfileAndBusinessPlan()
    {
        // This test does not use ClientWithBusiness, because the Company Profile page is expected
        // to register the business itself.
        await using var ctx = new ClientContext();
        await ctx.SignInAsClient();
        var page = ctx.RenderWithProviders<RaldaTor.AuthPages.Dashboard.ServicesPage.ServicePage.CompanyProfile>();
        // These fields update on each keystroke, so immediate input is needed for Confirm to see
        // their values.
        Fill(page, "Business Name", "Orchard Co", immediate: true);
        Fill(page, "Nature of Business", "Farming", immediate: true);
        page.FindAll("button").Single(b => b.TextContent.Trim() == "Confirm").Click();
        page.WaitForAssertion(() => Assert.Contains("Successful", page.Find(".mud-snackbar").TextContent), Wait);
        var availed = Only(ctx);
        Assert.Equal("Company Profile", availed.Service.Name);
        // The availed order's BizId points to a business holding the typed name, so the page
        // created the business and then availed for it.
        Assert.Equal("Orchard Co", ctx.Stub.Data<StubData>().Businesses[availed.BizId].As<GetBizDTO>().BusinessName);

        var plan = ctx.Render<RaldaTor.AuthPages.Dashboard.ServicesPage.ServicePage.BusinessPlan>();
        Assert.Contains("Welcome to Business Plan", plan.Markup);
    }

    /// <summary>
    /// Avails the Company Profile through the client's service, as the wizard does for a business
    /// without products: it sends no product list.
    /// </summary>
    private static async Task<StoredAvailed> AvailCompanyProfile(ClientContext ctx)
    {
        var bizId = (await Business(ctx)).Id;
        // The wizard's return code 1 marks a stored order; the product list is sent as null, as it
        // is for a business without products.
        Assert.Equal(1, await ctx.Service<IClientCompanyProfileService>().CreateCompanyProfile(new CreateCompanyProfileDTO
        {
            BizId = bizId,
            ServiceId = 1,
            RegisterBizDTO = new RegisterBizDTO { BusinessName = "Harborline Foods", Mission = "Feed the coast.", Vision = "Every town fed.", CompanyProductOrServices = null! },
        }));
        // Returns the one stored order, so the caller works with the same record that the stub's
        // data updates.
        return Only(ctx);
    }

    /// <summary>Pays an availed service's invoice through the client's payment service, as the payment dialog does.</summary>
    private static async Task Pay(ClientContext ctx, StoredAvailed availed)
        => Assert.NotEqual(0, await ctx.Service<RaldaTor.Services.ClientRaldaTor.ClientZALRIVOPaymentServices.IClientZALRIVOPaymentService>().CreatePayment(
            new RaldaTor.Shared.DTOs.ZALRIVOPaymentDTO.CreatePaymentDTO
            {
                AvailedServiceId = availed.Id, InvoiceId = ctx.Stub.Data<StubData>().ToDto(availed).Invoice!.Id, BankType = BankType.BPI,
                Amount = (float)availed.Service.Price, RefNo = "445566", PaymentImgs = { "/api/BlobStorage/files/445566/receipt.png" },
            }));

    private static IRenderedComponent<ContainerFragment> RenderResult(ClientContext ctx)
    {
        // The Result page is treated as ready once its preview iframe exists, because the Manage
        // buttons are checked against that state.
        var page = ctx.RenderWithProviders<RaldaTor.AuthPages.Dashboard.ServicesPage.Result>();
        page.WaitForAssertion(() => Assert.NotNull(page.Find("iframe")), Wait);
        return page;
    }

    /// <summary>The Manage buttons in their order: Pay, Approve, Ask for Revisions, Download.</summary>
    private static AngleSharp.Dom.IElement Manage(IRenderedComponent<ContainerFragment> page, int index)
        => page.FindAll(".align-start.justify-center.gap-2 .mud-icon-button")[index];

    [Fact]
    public async Task CompanyProfilePageShowsTheProfileTakesRevisionsUpToTwoApprovesAndDownloads()
    {
        await using var ctx = await ClientWithBusiness();
        var availed = await AvailCompanyProfile(ctx);
        await Pay(ctx, availed);
        var http = ctx.Service<HttpClient>();

        var page = RenderResult(ctx);
        // Dropping "?embed" turns the iframe source into a plain address whose text the HttpClient
        // can fetch and search.
        var preview = page.Find("iframe").GetAttribute("src")!.Replace("?embed", "");
        Assert.Contains("Feed the coast.", await http.GetStringAsync(preview));
        // The Download button's href is fetched directly; after payment it should return a PDF,
        // whose body starts with %PDF.
        var pdf = await http.GetAsync(Manage(page, 3).GetAttribute("href"));
        Assert.Equal("application/pdf", pdf.Content.Headers.ContentType!.MediaType);
        Assert.StartsWith("%PDF", await pdf.Content.ReadAsStringAsync());

        // Two passes, each asking for one revision and then reopening the page to check that the
        // revised profile came back.
        for (var revision = 1; revision <= 2; revision++)
        {
            Manage(page, 2).Click();
            page.WaitForAssertion(() => Assert.NotNull(page.Find(".mud-dialog textarea")), Wait);
            page.Find(".mud-dialog textarea").Input($"Change {revision}");
            page.FindAll(".mud-dialog button").Single(b => b.TextContent.Trim() == "Confirm").Click();
            // The order's Revisions counter is read straight from the stored record, e.g. 1 after
            // the first pass and 2 after the second.
            page.WaitForAssertion(() => Assert.Equal(revision, availed.Revisions), Wait);
            // The page is rendered again, because the old instance still holds the state from
            // before the revision.
            page = RenderResult(ctx);
            // The revised profile is delivered: issued again with the note, for approval or another revision.
            Assert.False(Manage(page, 2).HasAttribute("disabled"));
            Assert.Contains($"Change {revision}", await http.GetStringAsync(preview));
        }
        // Each note is kept in order, so the stored list is exactly the two texts typed.
        Assert.Equal(["Change 1", "Change 2"], availed.RevisionDetails);
        Manage(page, 2).Click();
        // After two revisions the dialog still opens but its Confirm stays disabled, so a third
        // request cannot be sent from the page.
        page.WaitForAssertion(() => Assert.True(page.FindAll(".mud-dialog button").Single(b => b.TextContent.Trim() == "Confirm").HasAttribute("disabled")), Wait);
        page.FindAll(".mud-dialog button").Single(b => b.TextContent.Trim() == "Cancel").Click();

        Manage(page, 1).Click();
        // The Approve button appears only once the dialog has rendered, so the click itself is
        // retried inside the wait.
        page.WaitForAssertion(() => page.FindAll(".mud-dialog button").Single(b => b.TextContent.Trim() == "Approve").Click(), Wait);
        page.WaitForAssertion(() => Assert.Equal(DocumentServiceStatus.APPROVED, availed.Status), Wait);
    }

    /// <summary>Types a comment into a page's comment box and sends it.</summary>
    private static void Comment<T>(IRenderedComponent<T> page, string text) where T : IComponent
    {
        // The comment box is the input with an end adornment, and its send button sits in that
        // adornment.
        page.Find(".mud-input-adorned-end textarea, .mud-input-adorned-end input").Input(text);
        page.Find(".mud-input-adornment-end button").Click();
    }

    /// <summary>
    /// Waits until the page shows the text. The pages re-render from the hub's callback thread,
    /// which the browser allows but bunit's renderer refuses; typing in the page's comment box
    /// re-renders it from what it holds, without fetching again.
    /// </summary>
    private static async Task SeesLive<T>(IRenderedComponent<T> page, string text) where T : IComponent
    {
        // At most 100 passes with a 100 ms delay, about ten seconds. Each pass types a space so
        // the page re-renders from the comments it already received.
        for (var tries = 0; tries < 100 && !page.Find("#comment-container").TextContent.Contains(text); tries++)
        {
            await Task.Delay(100);
            page.Find(".mud-input-adorned-end textarea, .mud-input-adorned-end input").Input(" ");
        }
        // The final assert reports a failure if the text never arrived within the passes.
        Assert.Contains(text, page.Find("#comment-container").TextContent);
    }

    /// <summary>Waits until the page's own hub connection has started.</summary>
    private static void HubConnected<T>(IRenderedComponent<T> page) where T : IComponent
        => page.WaitForAssertion(() => Assert.Equal(Microsoft.AspNetCore.SignalR.Client.HubConnectionState.Connected,
            ((Microsoft.AspNetCore.SignalR.Client.HubConnection?)typeof(T).GetField("HubConnection", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!
                .GetValue(page.Instance))?.State), Wait);

    [Fact]
    public async Task ProjectAndCorePagesShowStatusTimelineAndCommentsThatReachOtherOpenPagesLive()
    {
        // Runs StubFactory on Kestrel; port 0 lets the system choose a free port, so a real socket
        // exists for the SignalR hub.
        await using var server = new StubFactory();
        server.UseKestrel(0);
        server.StartServer();
        await using var ctx = await ClientWithBusiness(server);
        var data = server.Data<StubData>();
        // The business id is read back from local storage, the same way the pages find it.
        var bizId = int.Parse((await ctx.Service<ILocalStorageService>().GetItemAsStringAsync("BizId"))!);
        // Places a Business Plan and a ZALRIVO Core order directly in the server's data, so the
        // output pages have something to show.
        Assert.Equal(1, data.Avail(data.Businesses[bizId], 2, new RegisterBizDTO { BusinessName = "Harborline Foods" }, 2, 5, 8));
        Assert.Equal(1, data.Avail(data.Businesses[bizId], 3, new RegisterBizDTO { BusinessName = "Harborline Foods" }, 5, 5, 3));
        var plan = data.Availed.Values.Single(a => a.Service.Name == "Business Plan");

        IRenderedComponent<RaldaTor.AuthPages.Dashboard.ServicesPage.ZALRIVOProjectOutput> OpenProject()
        {
            // The project page is told which order and service to show through its parameters, and
            // it is ready once Order Received appears.
            var page = ctx.Render<RaldaTor.AuthPages.Dashboard.ServicesPage.ZALRIVOProjectOutput>(p => p
                .Add(x => x.UserAvailedId, plan.Id).Add(x => x.ServiceName, "Business Plan"));
            page.WaitForAssertion(() => Assert.Contains("Order Received", page.Markup), Wait);
            return page;
        }
        var first = OpenProject();
        // Two pages on the same order stand for two open browser tabs.
        var second = OpenProject();
        Assert.Contains("Presentation", first.Find("#timelinePaper").TextContent);
        // Both hub connections must be up before commenting, or the second page could miss the
        // broadcast.
        HubConnected(first);
        HubConnected(second);
        Comment(first, "Please add our new branch.");
        // The second page gets the comment only through its hub connection, which SeesLive polls
        // for.
        await SeesLive(second, "Please add our new branch.");
        // A freshly opened page loads the comment from storage, and shows its time in relative
        // form.
        var reloaded = OpenProject().Find("#comment-container").TextContent;
        Assert.Contains("Please add our new branch.", reloaded);
        Assert.Matches(@"\d+ seconds ago|just now|\d+ minutes ago", reloaded);

        IRenderedComponent<RaldaTor.AuthPages.Dashboard.ServicesPage.ZALRIVOCoreOutput> OpenCore()
        {
            var page = ctx.Render<RaldaTor.AuthPages.Dashboard.ServicesPage.ZALRIVOCoreOutput>();
            page.WaitForAssertion(() => Assert.NotNull(page.Find("#comment-container")), Wait);
            return page;
        }
        var core = OpenCore();
        var coreSecond = OpenCore();
        Assert.Contains("Initial draft presentation of the system:", core.Markup);
        // Each status image path is trimmed of leading dots and slashes so it resolves against the
        // server's base address, and each must return OK.
        foreach (var image in core.FindAll("img").Select(i => i.GetAttribute("src")!).Where(src => src.Contains("project-status-asset")))
            Assert.Equal(System.Net.HttpStatusCode.OK, (await ctx.Service<HttpClient>().GetAsync(image.TrimStart('.', '/'))).StatusCode);
        HubConnected(core);
        HubConnected(coreSecond);
        Comment(core, "When is the first meeting?");
        await SeesLive(coreSecond, "When is the first meeting?");
        // A third core page opened afterwards must load the comment from storage.
        Assert.Contains("When is the first meeting?", OpenCore().Find("#comment-container").TextContent);
    }

    [Fact]
    public async Task RetainerDocumentsPageChoosesADocumentTakesARevisionAndApproves()
    {
        await using var ctx = await ClientWithBusiness();
        var data = ctx.Stub.Data<StubData>();
        // Service 4, ordered here with objectives and franchise terms, is what the output page
        // renders into its documents.
        Assert.Equal(1, data.Avail(await Business(ctx), 4, new RegisterBizDTO
        {
            BusinessName = "Harborline Foods", Objectives = "Ten franchised stalls by 2028.",
            BizFranchise = new CreateFranchiseDevelopmentDTO { TermOfFranchise = "Five years", RoyaltyFee = 5 },
        }, 5, 5, 3));
        var availed = Only(ctx);
        await Pay(ctx, availed);
        var http = ctx.Service<HttpClient>();
        async Task<string> Preview(IRenderedComponent<ContainerFragment> page)
            => await http.GetStringAsync(page.Find("iframe").GetAttribute("src")!.Replace("?embed", ""));

        IRenderedComponent<ContainerFragment> Open()
        {
            var page = ctx.RenderWithProviders(b =>
            {
                // The output page is built by hand so that its ServiceTitle attribute can be set
                // inside the providers' tree.
                b.OpenComponent<RaldaTor.AuthPages.Dashboard.ServicesPage.ZALRIVOServiceOutput>(0);
                b.AddAttribute(1, "ServiceTitle", "Franchise Development");
                b.CloseComponent();
            });
            page.WaitForAssertion(() => Assert.NotNull(page.Find("iframe")), Wait);
            return page;
        }
        var page = Open();
        // With no choice made, the first document shown is the Business Strategy Plan.
        Assert.Equal("Business Strategy Plan preview", page.Find("iframe").GetAttribute("title"));
        Assert.Contains("Objectives: Ten franchised stalls by 2028.", await Preview(page));
        // Opening the select and clicking Franchise Agreement switches the preview, which is
        // confirmed by its iframe title.
        page.Find(".mud-select .mud-input-control").Click();
        page.WaitForAssertion(() => page.FindAll(".mud-list-item").First(i => i.TextContent.Contains("Franchise Agreement")).Click(), Wait);
        page.WaitForAssertion(() => Assert.Equal("Franchise Agreement preview", page.Find("iframe").GetAttribute("title")), Wait);
        Assert.Contains("Term of franchise: Five years", await Preview(page));
        Assert.Contains("Royalty fee: 5", await Preview(page));

        // Asks for a revision with a note; the stored RevisionDetails then holds exactly that
        // note.
        Manage(page, 2).Click();
        page.WaitForAssertion(() => page.Find(".mud-dialog textarea").Input("Add the Visayas branches."), Wait);
        page.FindAll(".mud-dialog button").Single(b => b.TextContent.Trim() == "Confirm").Click();
        page.WaitForAssertion(() => Assert.Equal(["Add the Visayas branches."], availed.RevisionDetails), Wait);

        // The page is reopened so that the preview is fetched again and shows the note as Revision
        // 1.
        page = Open();
        Assert.Contains("Revision 1: Add the Visayas branches.", await Preview(page));
        Manage(page, 1).Click();
        page.WaitForAssertion(() => page.FindAll(".mud-dialog button").Single(b => b.TextContent.Trim() == "Approve").Click(), Wait);
        page.WaitForAssertion(() => Assert.Equal(DocumentServiceStatus.APPROVED, availed.Status), Wait);
        // The PDF link is read from a fresh page after approval.
        var pdf = await http.GetAsync(Manage(Open(), 3).GetAttribute("href"));
        Assert.StartsWith("%PDF", await pdf.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task AnUnpaidProfileStaysLockedAndItsFileAndApprovalAreRefused()
    {
        await using var ctx = await ClientWithBusiness();
        var availed = await AvailCompanyProfile(ctx);

        var page = RenderResult(ctx);
        // Unpaid, the preview is covered by .frame-blocker, and Approve, Revise and Download are
        // all unavailable.
        Assert.NotNull(page.Find(".frame-blocker"));
        Assert.True(Manage(page, 1).HasAttribute("disabled"));
        Assert.True(Manage(page, 2).HasAttribute("disabled"));
        Assert.True(string.IsNullOrEmpty(Manage(page, 3).GetAttribute("href")));

        var http = ctx.Service<HttpClient>();
        // The PDF address is refused with 404 even when called directly with the order's file key.
        Assert.Equal(System.Net.HttpStatusCode.NotFound, (await http.GetAsync($"api/companyprofile/pdf/{availed.FileKey}")).StatusCode);
        // The status change to APPROVED returns 0, and the stored status stays Accepted, so
        // approval through the service is refused as well.
        Assert.Equal(0, await ctx.Service<IClientCompanyProfileService>().UpdateStatus(new RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.UpdateStatusDTO
            { ServiceItemId = availed.Id, Status = DocumentServiceStatus.APPROVED, ServiceName = "Company Profile" }));
        Assert.Equal(DocumentServiceStatus.Accepted, availed.Status);
    }

    [Fact]
    public async Task AvailingRefusesARepeatAWithdrawnServiceAMissingBusinessAndAThirdRevision()
    {
        await using var ctx = await ClientWithBusiness();
        var availed = await AvailCompanyProfile(ctx);
        var bizId = availed.BizId;
        var details = new RegisterBizDTO { BusinessName = "Harborline Foods" };
        // Availing the same service again returns 2, and nothing is stored.
        Assert.Equal(2, await ctx.Service<IClientCompanyProfileService>().CreateCompanyProfile(new CreateCompanyProfileDTO { BizId = bizId, ServiceId = 1, RegisterBizDTO = details }));
        // Service 5 through the Business Plan service returns 5; the single-order check below
        // shows that nothing was stored.
        Assert.Equal(5, await ctx.Service<RaldaTor.Services.ClientRaldaTor.ClientBusinessPlanServices.IClientBusinessPlanService>().CreateBizPlan(new CreateBizPlanDTO { BizId = bizId, ServiceId = 5, RegisterBiz = details }));
        // A business id one past the client's returns 0.
        Assert.Equal(0, await ctx.Service<RaldaTor.Services.ClientRaldaTor.ClientZALRIVOCoreServices.IClientZALRIVOCoreService>().CreateZALRIVOCore(new RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.ZALRIVOCoreDTO.CreateZALRIVOCoreDTO { BizId = bizId + 1, ServiceId = 3, RegisterBiz = details }));
        Assert.Single(ctx.Stub.Data<StubData>().Availed);

        var revise = new RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.UpdateStatusDTO { ServiceItemId = availed.Id, Status = DocumentServiceStatus.FOR_REVISION, ServiceName = "Company Profile" };
        // Payment comes first, because an unpaid order refuses every status change.
        await Pay(ctx, availed);
        // The first two revision requests each return 1.
        for (var revision = 0; revision < 2; revision++)
            Assert.Equal(1, await ctx.Service<IClientCompanyProfileService>().UpdateStatus(revise));
        // The third request returns 2, and the counter stays at 2.
        Assert.Equal(2, await ctx.Service<IClientCompanyProfileService>().UpdateStatus(revise));
        Assert.Equal(2, availed.Revisions);
    }

    [Fact]
    public async Task PayingToUnlockStoresThePaymentAndOpensTheProfile()
    {
        await using var ctx = await ClientWithBusiness();
        var availed = await AvailCompanyProfile(ctx);
        var page = RenderResult(ctx);
        // Pay opens the payment dialog, which is recognised by its Payment Method select.
        Manage(page, 0).Click();
        page.WaitForAssertion(() => Assert.Contains("Payment Method", page.Markup), Wait);
        page.FindAll(".mud-select").First(s => s.TextContent.Contains("Payment Method")).QuerySelector(".mud-input-control")!.Click();
        page.WaitForAssertion(() => page.FindAll(".mud-list-item").First(i => i.TextContent.Trim() == "BPI").Click(), Wait);
        // The last input labelled Reference Number is used, because the dialog's fields follow the
        // page's own in the markup.
        page.FindAll(".mud-input-control").Last(c => c.QuerySelector("label")?.TextContent.Trim() == "Reference Number").QuerySelector("input")!.Change("445566");
        // The amount typed is the service price, the same value that Pay uses.
        page.FindAll(".mud-input-control").Last(c => c.QuerySelector("label")?.TextContent.Trim() == "Amount").QuerySelector("input")!.Change(availed.Service.Price.ToString());
        page.FindComponent<Microsoft.AspNetCore.Components.Forms.InputFile>().UploadFiles(
            InputFileContent.CreateFromBinary(new byte[] { 137, 80, 78, 71 }, "receipt.png", contentType: "image/png"));
        // Only the dialog's PAY button is clicked, and then the confirmation's Yes; Click retries
        // the Yes if the dialog re-renders.
        page.Find(".mud-dialog").QuerySelectorAll("button").Last(b => b.TextContent.Trim() == "PAY").Click();
        page.WaitForAssertion(() => Click(page, "Yes"), Wait);

        var data = ctx.Stub.Data<StubData>();
        // The stored status should turn PAID, and a payment record for this order should exist.
        page.WaitForAssertion(() => Assert.Equal(DocumentServiceStatus.PAID, availed.Status), Wait);
        Assert.Contains(data.Payments.Values, p => p.AvailedServiceId == availed.Id);
        // A fresh Result page no longer has the blocker and now has a Download link.
        var reopened = RenderResult(ctx);
        Assert.Empty(reopened.FindAll(".frame-blocker"));
        Assert.False(string.IsNullOrEmpty(Manage(reopened, 3).GetAttribute("href")));
    }
}
