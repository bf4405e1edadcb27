/*
 * Exercises the admin back-office pages with bUnit against the stubbed API: attendance, branches,
 * franchisees, clients, users and warehouse supervisors. Each test builds its own ClientContext,
 * seeds data through a signed-in service call or by writing straight into StubData, and signs in
 * as the admin before rendering. It then drives the page by searching, paging, opening dialogs and
 * confirming. Assertions check both the rendered markup and the records the stub holds afterwards.
 * Search, Rows and Click wrap the DOM steps the tests repeat, and Rows ignores the placeholder
 * row, so an empty table counts as zero.
 */
using AngleSharp.Dom;
using Bunit;
using Bunit.Rendering;
using Microsoft.AspNetCore.Components;
using RaldaTor.Api;
using RaldaTor.AuthPages.Attendance;
using RaldaTor.AuthPages.Branch;
using RaldaTor.AuthPages.Clients;
using RaldaTor.AuthPages.UserManagement;
using RaldaTor.Services.ClientAuthService;
using RaldaTor.Services.ClientNest.ClientAttendanceService;
using RaldaTor.Services.ClientNest.ClientBranchService;
using RaldaTor.Shared.DTOs.AttendanceDTO;
using RaldaTor.Shared.DTOs.AuthDTO;
using RaldaTor.Shared.Response;
using System.Net.Http.Headers;

namespace RaldaTor.Tests;

public class BackOfficePeopleTests
{
    /// <summary>
    /// The tests sign in with these two accounts, so every test depends on the stub accepting them.
    /// </summary>
    private const string Admin = "admin@raldator.test", AdminPw = "Admin#2026";
    private const string Warehouse = "warehouse@raldator.test", WarehousePw = "Warehouse#2026";

    /// <summary>Uploads a photo as the signed-in user and answers its URL.</summary>
    private static async Task<string> UploadPhoto(ClientContext ctx)
    {
        // Sends a three-byte body labelled image/jpeg. The tests need only the returned URL, not a
        // real image.
        using var form = new MultipartFormDataContent();
        var photo = new ByteArrayContent(new byte[] { 1, 2, 3 });
        photo.Headers.ContentType = new MediaTypeHeaderValue("image/jpeg");
        form.Add(photo, "\"files\"", "selfie.jpg");
        // The raw response body is taken as the URL with no status check. A failed upload
        // therefore shows up later, when TimeIn or the dialog's img src does not match.
        return await (await ctx.Service<HttpClient>().PostAsync("api/BlobStorage/upload-attendance", form)).Content.ReadAsStringAsync();
    }

    /// <summary>
    /// Change raises the input's change event with the text, and that event is what makes the page
    /// filter.
    /// </summary>
    private static void Search(IRenderedComponent<ContainerFragment> page, string text)
        => page.Find(".search-input input").Change(text);

    /// <summary>
    /// An empty result still renders one "No results found" row, so dropping it makes a no-match
    /// search count as 0.
    /// </summary>
    private static List<IElement> Rows(IRenderedComponent<ContainerFragment> page)
        => page.FindAll("tbody tr").Where(r => !r.TextContent.Contains("No results found")).ToList();

    /// <summary>
    /// First throws when no button with exactly this text exists yet. That lets callers retry it
    /// inside WaitForAssertion until a confirmation dialog renders.
    /// </summary>
    private static void Click(IRenderedComponent<ContainerFragment> page, string text)
        => page.FindAll("button").First(b => b.TextContent.Trim() == text).Click();

    /// <summary>
    /// The same scenario runs once per attendance page. Each page must list a time-in made today.
    /// </summary>
    [Theory]
    [InlineData(typeof(AllAttendance))]
    [InlineData(typeof(DailyAttendance))]
    [InlineData(typeof(WeeklyAttendance))]
    [InlineData(typeof(MonthlyAttendance))]
    [InlineData(typeof(YearlyAttendance))]
    public async Task AttendancePageListsSearchesAndOpensTheTimeInPhoto(Type pageType)
    {
        await using var ctx = new ClientContext();
        // The time-in must be made as the warehouse supervisor, since TimeIn records the signed-in
        // user. Signing in as the admin comes afterwards because these pages are admin views.
        await ctx.SignIn(Warehouse, WarehousePw);
        var url = await UploadPhoto(ctx);
        Assert.True(await ctx.Service<IClientAttendanceService>().TimeIn(new CreateTimeInDTO { TimeInImageURL = url }) > 0);
        await ctx.SignIn(Admin, AdminPw);

        // The page type is only known at run time, so it is opened through the render tree builder
        // instead of a generic RenderWithProviders.
        var page = ctx.RenderWithProviders(b => { b.OpenComponent(0, pageType); b.CloseComponent(); });
        page.WaitForAssertion(() => Assert.Contains("Wes Supervisor", page.Markup));
        Search(page, "nobody");
        page.WaitForAssertion(() => Assert.Contains("No results found", page.Markup));
        // "wes" matches "Wes Supervisor" despite the case, and leaves exactly the one time-in row.
        Search(page, "wes");
        page.WaitForAssertion(() => Assert.Single(Rows(page)));

        page.Find("button.view-icon").Click();
        // The view icon must open a dialog whose image is the uploaded time-in photo, compared by
        // URL.
        page.WaitForAssertion(() => Assert.Contains(page.FindAll(".mud-dialog img"), img => img.GetAttribute("src") == url));
    }

    [Fact]
    public async Task AttendanceListChangesPageSizeAndPages()
    {
        await using var ctx = new ClientContext();
        var data = ctx.Stub.Data<StubData>();
        var wes = data.FindUser(Warehouse)!;
        // Twelve records dated 1 to 12 days back give two pages at the default size of 10.
        for (var i = 1; i <= 12; i++)
            data.AttendanceRecords[i] = new StubAttendance { Id = i, UserId = wes.Id, AttendanceDate = DateTime.Today.AddDays(-i), TimeIn = DateTime.Today.AddDays(-i).AddHours(8) };
        await ctx.SignIn(Admin, AdminPw);

        var page = ctx.RenderWithProviders<AllAttendance>();
        page.WaitForAssertion(() => Assert.Equal(10, Rows(page).Count));
        Assert.Contains("of 12 entries", page.Markup);

        page.Find(".mud-select .mud-input-control").Click();
        // The option list renders only after the select opens, so the click is retried until the
        // "50" item exists.
        page.WaitForAssertion(() => page.FindAll(".mud-list-item").First(i => i.TextContent.Trim() == "50").Click());
        page.WaitForAssertion(() => Assert.Equal(12, Rows(page).Count));

        page.Find(".mud-select .mud-input-control").Click();
        page.WaitForAssertion(() => page.FindAll(".mud-list-item").First(i => i.TextContent.Trim() == "10").Click());
        page.WaitForAssertion(() => Assert.Equal(10, Rows(page).Count));
        page.Find("button[aria-label='Page 2']").Click();
        page.WaitForAssertion(() => Assert.Equal(2, Rows(page).Count));
        // Page 2 holds the 12-days-old record. That holds only if older records sort after newer
        // ones.
        Assert.Contains(DateTime.Today.AddDays(-12).ToString("yyyy-MM-dd"), page.Markup);

        // A search typed on page 2 starts from its first match, and the pager then pages the matches only.
        data.AttendanceRecords[13] = new StubAttendance { Id = 13, UserId = data.FindUser(Admin)!.Id, AttendanceDate = DateTime.Today, TimeIn = DateTime.Today.AddHours(8) };
        // With the admin's record added there are 13 rows, of which 12 are Wes's. The search
        // yields 10 on its first page and 2 on the second.
        Search(page, "wes");
        page.WaitForAssertion(() => Assert.Equal(10, Rows(page).Count));
        page.Find("button[aria-label='Page 1']").Click();
        page.WaitForAssertion(() => Assert.Equal(10, Rows(page).Count(r => r.TextContent.Contains("Wes"))));
        page.Find("button[aria-label='Page 2']").Click();
        page.WaitForAssertion(() => Assert.Equal(2, Rows(page).Count));
    }

    [Fact]
    public async Task PeriodListsHoldOnlyTheirDatesAndTimeInOutFollowsTheDay()
    {
        await using var ctx = new ClientContext();
        var attendance = ctx.Service<IClientAttendanceService>();
        await ctx.SignIn(Warehouse, WarehousePw);
        // A first time-in returns a positive id. A second one on the same day returns 0.
        var id = await attendance.TimeIn(new CreateTimeInDTO { TimeInImageURL = await UploadPhoto(ctx) });
        Assert.Equal(0, await attendance.TimeIn(new CreateTimeInDTO()));
        var outPhoto = await UploadPhoto(ctx);
        // Time-out updates the same record and returns its id. A second time-out returns 0.
        Assert.Equal(id, await attendance.UpdateAttendanceState(new UpdateTimeOutDTO { TimeOutImageURL = outPhoto }));
        Assert.Equal(0, await attendance.UpdateAttendanceState(new UpdateTimeOutDTO()));
        var data = ctx.Stub.Data<StubData>();
        // A record dated a year back is counted by the all-time list but falls outside every
        // period list.
        data.AttendanceRecords[99] = new StubAttendance { Id = 99, UserId = data.FindUser(Warehouse)!.Id, AttendanceDate = DateTime.Today.AddYears(-1) };
        await ctx.SignIn(Admin, AdminPw);

        // The one request is reused for all five lists. Take = 10 is enough to hold every record
        // here.
        var all = new GetPaginatedDTO { Take = 10 };
        Assert.Equal(2, (await attendance.GetAllAttendancePaginated(all)).Count);
        Assert.Equal(1, (await attendance.GetAllDailyAttendancePaginated(all)).Count);
        Assert.Equal(1, (await attendance.GetAllWeeklyAttendancePaginated(all)).Count);
        Assert.Equal(1, (await attendance.GetAllMonthlyAttendancePaginated(all)).Count);
        Assert.Equal(1, (await attendance.GetAllYearlyAttendancePaginated(all)).Count);
        Assert.Equal(outPhoto, (await attendance.GetAttendanceImage(id)).TimeOutImageURL);
        // An id with no record gives null instead of an image.
        Assert.Null(await attendance.GetAttendanceImage(12345));
    }

    [Fact]
    public async Task AllBranchesListsAndSearchesBranches()
    {
        await using var ctx = new ClientContext();
        await ctx.SignIn(Admin, AdminPw);
        var ada = ctx.Stub.Data<StubData>().FindUser(Admin)!.Id;
        var branches = ctx.Service<IClientBranchService>();
        // Both branches are owned by the admin's own user id, so the owner column reads "Ada
        // Franchisee". Only the first branch has a contract start date.
        await branches.AddMoreFranchiseBranch(ada, new CreateBranchDTO { BranchName = "North Hub", BranchAddress = "1 North St", StartOfContract = new DateTime(2026, 1, 5) });
        await branches.AddMoreFranchiseBranch(ada, new CreateBranchDTO { BranchName = "South Hub", BranchAddress = "9 South St" });

        var page = ctx.RenderWithProviders<AllBranch>();
        page.WaitForAssertion(() => Assert.Equal(2, Rows(page).Count));
        Assert.Contains("Ada Franchisee", page.Markup);
        // The contract date 2026-01-05 is rendered as 01/05/2026.
        Assert.Contains("01/05/2026", page.Markup);
        Search(page, "north");
        // The first cell of the single remaining row must be the branch name.
        page.WaitForAssertion(() => Assert.Equal("North Hub", Assert.Single(Rows(page)).QuerySelector("td")!.TextContent));
        Search(page, "nowhere");
        page.WaitForAssertion(() => Assert.Contains("No results found", page.Markup));
    }

    [Fact]
    public async Task FranchiseeGetsABranchAndADuplicateNameIsRefused()
    {
        await using var ctx = new ClientContext();
        await ctx.SignIn(Admin, AdminPw);
        var data = ctx.Stub.Data<StubData>();

        var page = ctx.RenderWithProviders<AllFranchisees>();
        page.WaitForAssertion(() => Assert.Contains("Ada Franchisee", page.Markup));
        // The supervisor has no franchisee row, so the list holds franchisees only.
        Assert.DoesNotContain("Wes", page.Markup);
        // The second name differs only in case. It must be refused as a duplicate, while the
        // dialog still closes.
        foreach (var name in new[] { "Harbor Branch", "harbor branch" })
        {
            page.Find("button.view-img-icon").Click();
            page.WaitForAssertion(() => Assert.Contains("ADD BRANCH", page.Markup));
            var inputs = page.FindAll(".mud-dialog input");
            inputs[0].Change(name);
            page.FindAll(".mud-dialog input")[1].Change("2 Pier Rd");
            page.FindAll(".mud-dialog input")[2].Change("Harbor");
            Click(page, "SUBMIT");
            page.WaitForAssertion(() => Click(page, "Yes"));
            page.WaitForAssertion(() => Assert.DoesNotContain("ADD BRANCH", page.Markup));
        }
        // One branch stays stored, with the first spelling, owned by the admin.
        page.WaitForAssertion(() => Assert.Contains("Branch Name is already in use.", page.Markup));
        var stored = Assert.Single(data.FranchiseBranches.Values);
        Assert.Equal(("Harbor Branch", data.FindUser(Admin)!.Id), (stored.BranchName, stored.OwnerId));

        Search(page, "nobody");
        page.WaitForAssertion(() => Assert.Contains("No results found", page.Markup));
    }

    [Fact]
    public async Task AllClientsListsOnlyClientAccounts()
    {
        await using var ctx = new ClientContext();
        // Signing in as a client first creates the client account. The admin then views the list.
        await ctx.SignInAsClient();
        await ctx.SignIn(Admin, AdminPw);

        var page = ctx.RenderWithProviders<AllClientsServices>();
        page.WaitForAssertion(() => Assert.Contains("Cleo Client", page.Markup));
        // Only the client's row shows; the admin and the supervisor are left out.
        Assert.Single(Rows(page));
        Search(page, "nobody");
        page.WaitForAssertion(() => Assert.Contains("No results found", page.Markup));
    }

    [Fact]
    public async Task AllUsersSearchesAndDisablesThenEnablesAnAccount()
    {
        await using var ctx = new ClientContext();
        await ctx.SignIn(Admin, AdminPw);

        var page = ctx.RenderWithProviders<AllUsers>();
        // Three rows are expected when the page first loads.
        page.WaitForAssertion(() => Assert.Equal(3, Rows(page).Count));
        Search(page, "nobody");
        page.WaitForAssertion(() => Assert.Contains("No results found", page.Markup));
        Search(page, "wes");
        // The single match's row must show its role text.
        page.WaitForAssertion(() => Assert.Contains("WareHouseSupervisor", Assert.Single(Rows(page)).TextContent));

        Click(page, "DISABLE");
        page.WaitForAssertion(() => Click(page, "Yes"));
        // Once disabled, the row's action button reads ENABLE, and logging in as that user returns
        // the disabled message.
        page.WaitForAssertion(() => Assert.Contains(Rows(page), r => r.TextContent.Contains("Wes") && r.TextContent.Contains("ENABLE")));
        Assert.Equal("This account is disabled.", await ctx.Service<IClientAuthService>().Login(Warehouse, WarehousePw));

        // The ENABLE button is taken from Wes's own row, so the search filter does not matter.
        page.FindAll("tbody tr").First(r => r.TextContent.Contains("Wes")).QuerySelectorAll("button").First(b => b.TextContent.Trim() == "ENABLE").Click();
        page.WaitForAssertion(() => Click(page, "Yes"));
        page.WaitForAssertion(() => Assert.Contains(Rows(page), r => r.TextContent.Contains("Wes") && r.TextContent.Contains("DISABLE")));
        // The stub's user must be enabled again, not just the row's label.
        Assert.True(ctx.Stub.Data<StubData>().FindUser(Warehouse)!.Enabled);
    }

    [Fact]
    public async Task AllWarehouseListsTheSupervisorsWithTheirPins()
    {
        await using var ctx = new ClientContext();
        await ctx.SignIn(Admin, AdminPw);

        var page = ctx.RenderWithProviders<AllWarehouse>();
        page.WaitForAssertion(() => Assert.Contains("Wes Supervisor", page.Markup));
        // The supervisor's row must show that PIN.
        Assert.Contains("1357", Assert.Single(Rows(page)).TextContent);
        Search(page, "nobody");
        page.WaitForAssertion(() => Assert.Contains("No results found", page.Markup));
    }
}
