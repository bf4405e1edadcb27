/*
 * Runs the client's booking and billing journeys end to end by rendering the whole App against the
 * stubbed API. The scenarios are a visitor who registers a business and books the free
 * consultation, a returning client refused a second free one, a taken email, concern appointments
 * billed by invoices, paying with a receipt, PDF download through JS interop, and the payments
 * page. Shown, Button, Pick and Fill find controls by visible text or label while skipping hidden
 * wizard pages. SeedClient, SignInWithBusiness, BookConcerns and Pay set up state directly,
 * through StubData or the client services, so each test starts where the UI would have left it.
 * Assertions then check the markup, the navigation target and the stub's stored records.
 */
using AngleSharp.Dom;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using RaldaTor.Api;
using RaldaTor.Services.ClientRaldaTor.ClientZALRIVOAppointmentSevices;
using RaldaTor.Shared.DTOs.AppoinmentDTO;
using RaldaTor.Shared.Enum;

namespace RaldaTor.Tests;

public class BillingTests
{
    /// <summary>The wizard keeps every page in the markup and hides all but the current one.</summary>
    private static IEnumerable<IElement> Shown(IRenderedComponent<IComponent> page, string selector)
        => page.FindAll(selector).Where(e => !e.Ancestors<IElement>().Any(a => a.ClassList.Contains("d-none")));

    /// <summary>
    /// When visible elements share the text, Last picks the one latest in document order.
    /// </summary>
    private static IElement Button(IRenderedComponent<IComponent> page, string text)
        => Shown(page, "button").Last(b => b.TextContent.Trim() == text);

    /// <summary>Opens the MudSelect that holds <paramref name="current"/> and picks the item with that text.</summary>
    private static void Pick(IRenderedComponent<IComponent> page, string label, string item)
    {
        // The select is found by the text it contains, which includes its label.
        Shown(page, ".mud-select").First(s => s.TextContent.Contains(label)).QuerySelector(".mud-input-control")!.Click();
        // The list items render only after the select opens, so the click is retried until the
        // matching item exists.
        page.WaitForAssertion(() => page.FindAll(".mud-list-item").First(i => i.TextContent.Trim() == item).Click());
    }

    /// <summary>
    /// The label must match exactly after trimming. Last again prefers the latest visible field
    /// with that label.
    /// </summary>
    private static void Fill(IRenderedComponent<IComponent> page, string label, string value)
        => Shown(page, ".mud-input-control").Last(c => c.QuerySelector("label")?.TextContent.Trim() == label).QuerySelector("input")!.Change(value);

    /// <summary>From the home page's "Get Started Now", through a new account and business, to the slot of the first open day.</summary>
    private static IRenderedComponent<IComponent> BookAsNewVisitor(ClientContext ctx, string email)
    {
        // The cast lets the helpers, which are typed on IComponent, work on the App render.
        var app = (IRenderedComponent<IComponent>)(object)ctx.Render<App>();
        // The whole App's first render is given ten seconds instead of the default wait.
        app.WaitForAssertion(() => Assert.Contains("Get Started Now", app.Markup), TimeSpan.FromSeconds(10));
        app.FindAll("button").First(b => b.TextContent.Contains("Get Started Now")).Click();
        // The second account-type card starts registration. The first, used in the log-in test,
        // opens the log-in form.
        app.WaitForAssertion(() => app.FindAll(".account-type")[1].Click());
        foreach (var (label, value) in new[] { ("First Name", "Vera"), ("Last Name", "Visitor"), ("Address", "1 Main St"), ("City", "Quezon City"),
                     ("Region", "NCR"), ("Phone No.", "+639170000000"), ("Email", email), ("Password", "Visitor#2026"), ("Confirm Password", "Visitor#2026") })
            Fill(app, label, value);
        Button(app, "Next").Click();
        // Choosing "Add new business" makes the next page the business form.
        Pick(app, "My Businesses", "Add new business");
        Button(app, "Next").Click();
        app.WaitForAssertion(() => Assert.Contains("Business Name", app.Markup));
        foreach (var (label, value) in new[] { ("Business Name", "Vera Bakery"), ("Address", "2 Market St"), ("Phone No.", "+6328000000"), ("Company Email", "bakery@vera.test") })
            Fill(app, label, value);
        Button(app, "Next").Click();
        // A second Next steps from the page after the business form to the calendar.
        Button(app, "Next").Click();
        PickFirstOpenSlot(app);
        return app;
    }

    /// <summary>Clicks the first open day of the calendar and confirms its first free time in SlotDialog.</summary>
    private static string PickFirstOpenSlot(IRenderedComponent<IComponent> app)
    {
        app.WaitForAssertion(() => Assert.NotEmpty(Shown(app, ".calendar-day")));
        // When the month shown has no available day, the last header button moves the calendar on
        // once before the first available day is picked.
        if (!Shown(app, ".calendar-day.available").Any())
            Shown(app, ".calendar-header button").Last().Click();
        Shown(app, ".calendar-day.available").First().Click();
        app.WaitForAssertion(() => Assert.Contains("Select slot", app.Markup));
        // The last select inside the dialog is the slot select.
        app.FindAll(".mud-dialog .mud-select .mud-input-control").Last().Click();
        var time = "";
        app.WaitForAssertion(() =>
        {
            // Disabled items are skipped, and only items with " - " in their text are taken as
            // time slots.
            var item = app.FindAll(".mud-list-item").First(i => !i.ClassList.Contains("mud-list-item-disabled") && i.TextContent.Contains(" - "));
            time = item.TextContent.Trim();
            item.Click();
        });
        Button(app, "Confirm").Click();
        return time;
    }

    [Fact]
    public async Task NewVisitorBooksAFreeConsultationAndLandsOnTheDashboardSignedIn()
    {
        await using var ctx = new ClientContext();
        var app = BookAsNewVisitor(ctx, "vera@visitor.test");
        // Button matches exact text. Upper-case "CONFIRM" therefore means the wizard's final
        // submit, not the slot dialog's "Confirm".
        app.WaitForAssertion(() => Button(app, "CONFIRM").Click());
        app.WaitForAssertion(() => Assert.Contains("successfully booked", app.Markup));
        Button(app, "Confirm").Click();
        // After the success dialog the app must land on /dashboard with the new user signed in,
        // holding one free consultation booked for the new business.
        app.WaitForAssertion(() => Assert.EndsWith("/dashboard", ctx.Service<NavigationManager>().Uri));
        var data = ctx.Stub.Data<StubData>();
        var user = data.FindUser("vera@visitor.test")!;
        var booked = Assert.Single(data.AppointmentsOf(user.Id));
        Assert.Equal(AppointmentType.ZALRIVO, booked.Type);
        Assert.Equal("Vera Bakery", data.Businesses[booked.BizId].As<RaldaTor.Shared.DTOs.BizDTO.GetBizDTO>().BusinessName);
        var state = await ctx.Service<AuthenticationStateProvider>().GetAuthenticationStateAsync();
        Assert.Equal("vera@visitor.test", state.User.FindFirst(System.Security.Claims.ClaimTypes.Email)?.Value);
    }

    /// <summary>A client account with one business, as registering and adding a business would leave it; not signed in.</summary>
    private static (StubUser user, StoredBusiness business) SeedClient(ClientContext ctx, string email = "cleo@client.test")
    {
        var data = ctx.Stub.Data<StubData>();
        // The password is hashed with the stub's own hasher so that the real log-in path accepts
        // "Client#2026".
        var user = new StubUser { Email = email, FirstName = "Cleo", LastName = "Client" };
        user.PasswordHash = data.Hasher.HashPassword(user, "Client#2026");
        data.Users.Add(user);
        return (user, data.AddBusiness(user.Id, new RaldaTor.Shared.DTOs.BizDTO.RegisterBizDTO { BusinessName = "Cleo Cafe" }));
    }

    [Fact]
    public async Task ClientLogsInThroughTheDialogAndIsToldTheFreeConsultationIsUsed()
    {
        await using var ctx = new ClientContext();
        var (user, business) = SeedClient(ctx);
        var data = ctx.Stub.Data<StubData>();
        // An earlier free consultation for this business is what makes the new booking refused.
        data.Appointments[900] = new StoredAppointment { Id = 900, BizId = business.Id, Type = AppointmentType.ZALRIVO, Date = DateTime.Today.AddDays(-7) };

        var app = (IRenderedComponent<IComponent>)(object)ctx.Render<App>();
        app.WaitForAssertion(() => app.FindAll("button").First(b => b.TextContent.Contains("Get Started Now")).Click(), TimeSpan.FromSeconds(10));
        app.WaitForAssertion(() => app.FindAll(".account-type")[0].Click());
        Fill(app, "Email", user.Email);
        Fill(app, "Password", "Wrong#2026");
        Button(app, "Log in").Click();
        // A wrong password leaves the form open with this message, so the second attempt reuses
        // the same fields.
        app.WaitForAssertion(() => Assert.Contains("Invalid email or password.", app.Markup));
        Fill(app, "Password", "Client#2026");
        Button(app, "Log in").Click();
        app.WaitForAssertion(() => Assert.Contains(Shown(app, ".mud-select"), s => s.TextContent.Contains("My Businesses")));
        Pick(app, "My Businesses", "Cleo Cafe");
        Button(app, "Next").Click();
        Button(app, "Next").Click();
        PickFirstOpenSlot(app);
        app.WaitForAssertion(() => Button(app, "CONFIRM").Click());

        app.WaitForAssertion(() => Assert.Contains("You have already used your FREE consultation", app.Markup));
        // The refused booking adds nothing; only the seeded appointment remains.
        Assert.Single(data.Appointments);
    }

    [Fact]
    public async Task AnEmailAlreadyRegisteredIsRefusedWithTheErrorDialog()
    {
        await using var ctx = new ClientContext();
        SeedClient(ctx, "taken@client.test");
        var app = BookAsNewVisitor(ctx, "taken@client.test");
        app.WaitForAssertion(() => Button(app, "CONFIRM").Click());

        app.WaitForAssertion(() => Assert.Contains("The email already exists", app.Markup));
        var data = ctx.Stub.Data<StubData>();
        // Only the seeded business exists, so the refused visitor's business and appointment were
        // not stored.
        Assert.Single(data.Businesses);
        Assert.Empty(data.Appointments);
    }

    /// <summary>Signs in as a client with one business selected, as the business selection page leaves it.</summary>
    private static async Task<StoredBusiness> SignInWithBusiness(ClientContext ctx)
    {
        var user = await ctx.SignInAsClient();
        var business = ctx.Stub.Data<StubData>().AddBusiness(user.Id, new RaldaTor.Shared.DTOs.BizDTO.RegisterBizDTO { BusinessName = "Cleo Cafe" });
        // The business id goes into local storage as a string under "BizId", the way the selection
        // page leaves it.
        await ctx.Service<Blazored.LocalStorage.ILocalStorageService>().SetItemAsStringAsync("BizId", business.Id.ToString());
        return business;
    }

    [Fact]
    public async Task SignedInClientBooksTheFreeSlotThenAConcernOnTheBusinessCalendar()
    {
        await using var ctx = new ClientContext();
        await SignInWithBusiness(ctx);
        // Navigating before rendering App makes the router open the calendar page directly.
        ctx.Service<NavigationManager>().NavigateTo("/business-calendar");
        var app = (IRenderedComponent<IComponent>)(object)ctx.Render<App>();
        app.WaitForAssertion(() => Assert.NotEmpty(app.FindAll(".day.slot-date")), TimeSpan.FromSeconds(10));
        var day = app.FindAll(".day.slot-date").First();
        // The clicked day's number is kept to check the stored appointment's date later.
        var dayNumber = int.Parse(day.TextContent.Trim());
        day.Click();
        Button(app, "Create Appointment").Click();
        app.WaitForAssertion(() => Assert.Contains("Select slot", app.Markup));
        app.FindAll(".mud-dialog .mud-select .mud-input-control").Last().Click();
        app.WaitForAssertion(() => app.FindAll(".mud-list-item").First(i => i.TextContent.Contains(" - ") && !i.ClassList.Contains("mud-list-item-disabled")).Click());
        Button(app, "Confirm").Click();
        app.WaitForAssertion(() => Assert.Contains("Appointment is scheduled successfully", app.Markup));

        // The slot is taken: the stub no longer offers it.
        var data = ctx.Stub.Data<StubData>();
        var free = Assert.Single(data.Appointments.Values);
        var slots = await ctx.Service<RaldaTor.Services.ClientRaldaTor.ClientZALRIVOAppointmentSevices.IClientAppointmentService>().GetAvailableSlots(free.Date);
        var taken = slots.Single(s => s.Date == free.Date && s.Start == free.Start);
        // The booked slot must now show one reserved and none available.
        Assert.Equal((1, 0), (taken.ReservedSlots, taken.AvailableSlots));
        Assert.Equal(dayNumber, free.Date.Day);

        // With an appointment booked, the next one is a concern (TimeSelectionDialog), billed by an invoice.
        Button(app, "Create Appointment").Click();
        app.WaitForAssertion(() => Assert.Contains("What would you like to discuss?", app.Markup));
        Shown(app, ".mud-dialog textarea").Last().Change("Our cash flow");
        Button(app, "Submit").Click();
        app.WaitForAssertion(() => Assert.Equal(2, data.Appointments.Count));
        var concern = data.Appointments.Values.Single(a => a.Type == AppointmentType.Concern);
        Assert.Equal(("Our cash flow", free.Date), (concern.BizConcern, concern.Date));
        // The concern's invoice total must be 1500.
        Assert.Equal(1500m, data.Invoices[concern.InvoiceId!.Value].Total);
    }

    /// <summary>Books concern appointments (each billed by an invoice) through the client's service, as the calendar does.</summary>
    private static async Task BookConcerns(ClientContext ctx, StoredBusiness business, params string[] concerns)
    {
        // Each concern is booked for today as a registered client, and each call must answer
        // "Success".
        foreach (var concern in concerns)
            Assert.Equal("Success", (await ctx.Service<IClientAppointmentService>().AddAppointment(new CreateAppointmentDTO
            {
                isRegistered = true, BizId = business.Id, appointmentType = AppointmentType.Concern, SelectedDate = DateTime.Today, BizConcern = concern,
            })).Status);
    }

    /// <summary>Fills AddPaymentDialog (method, reference, amount, one receipt image) and presses PAY.</summary>
    private static void PayInDialog(IRenderedComponent<IComponent> app, string amount)
    {
        app.WaitForAssertion(() => Assert.Contains("Payment Method", app.Markup));
        Pick(app, "Payment Method", "BPI");
        Fill(app, "Reference Number", "778899");
        Fill(app, "Amount", amount);
        // The four-byte file goes through the dialog's InputFile, the same way a user picks a
        // receipt.
        app.FindComponent<Microsoft.AspNetCore.Components.Forms.InputFile>().UploadFiles(
            InputFileContent.CreateFromBinary(new byte[] { 137, 80, 78, 71 }, "receipt.png", contentType: "image/png"));
        Button(app, "PAY").Click();
    }

    [Fact]
    public async Task ClientFindsAnAppointmentPaysItWithAReceiptAndDownloadsItsInvoice()
    {
        await using var ctx = new ClientContext();
        var business = await SignInWithBusiness(ctx);
        await BookConcerns(ctx, business, "Cash flow", "Hiring");
        var data = ctx.Stub.Data<StubData>();
        var cashFlow = data.Appointments.Values.Single(a => a.BizConcern == "Cash flow");
        ctx.Service<NavigationManager>().NavigateTo("/appointment-table");
        var app = (IRenderedComponent<IComponent>)(object)ctx.Render<App>();
        app.WaitForAssertion(() => Assert.Equal(2, app.FindAll("tbody tr").Count), TimeSpan.FromSeconds(10));

        Fill(app, "Search", "cash");
        // Searching "cash" must leave only the Cash flow appointment, identified by the id in its
        // first cell.
        app.WaitForAssertion(() => Assert.Equal(cashFlow.Id.ToString(), Assert.Single(app.FindAll("tbody tr")).QuerySelector("td")!.TextContent.Trim()));
        // The first button in a row opens the payment dialog.
        app.Find("tbody tr").QuerySelectorAll("button")[0].Click();
        PayInDialog(app, "1500");
        app.WaitForAssertion(() => Button(app, "Yes").Click());
        app.WaitForAssertion(() => Assert.Single(data.Payments));
        var payment = data.Payments.Values.Single();
        // The payment must be tied to the appointment's invoice, with the chosen bank and
        // reference, and must be waiting for approval.
        Assert.Equal((cashFlow.InvoiceId, BankType.BPI, "778899", ApprovalStatus.Pending), ((int?)payment.InvoiceId, payment.BankType, payment.RefNo, payment.Status));
        // The stored receipt URL must serve exactly the uploaded bytes.
        var receipt = await ctx.Stub.CreateClient().GetByteArrayAsync(Assert.Single(payment.Receipts));
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, receipt);

        // The third row button opens the invoice view. Its Download passes the content-to-pdf
        // element's id to the JS generator.
        app.Find("tbody tr").QuerySelectorAll("button")[2].Click();
        app.WaitForAssertion(() => Assert.Contains("Cash flow", app.Find("#content-to-pdf").TextContent));
        Button(app, "Download").Click();
        Assert.Contains(ctx.JSInterop.Invocations, i => i.Identifier == "html2pdfInterop.generatePdf" && (string?)i.Arguments[0] == "content-to-pdf");

        // Closing the row's download dialog before it is done also takes its "Downloading..." overlay away.
        app.FindAll("tbody tr").First(r => r.QuerySelector("td")!.TextContent.Trim() == cashFlow.Id.ToString()).QuerySelectorAll("button")[1].Click();
        app.WaitForAssertion(() => Assert.Contains("Downloading...", app.Markup));
        // Cancel runs through InvokeAsync because it changes component state and must run on the
        // renderer's dispatcher.
        await app.InvokeAsync(() => app.FindComponents<MudBlazor.MudDialogInstance>().Last().Instance.Cancel());
        app.WaitForAssertion(() => Assert.DoesNotContain("Downloading...", app.Markup));
    }

    [Fact]
    public async Task ClientFindsAnInvoiceSeesItsItemsPaysItAndDownloadsThePdf()
    {
        await using var ctx = new ClientContext();
        var business = await SignInWithBusiness(ctx);
        await BookConcerns(ctx, business, "Cash flow", "Hiring", "Branding");
        var data = ctx.Stub.Data<StubData>();
        // Each concern invoice's first item description ends with the concern text, which is how
        // the Hiring invoice is found.
        var hiring = data.Invoices.Values.Single(i => i.Items[0].Description.EndsWith("Hiring"));
        ctx.Service<NavigationManager>().NavigateTo("/invoice-table");
        var app = (IRenderedComponent<IComponent>)(object)ctx.Render<App>();
        app.WaitForAssertion(() => Assert.Equal(3, app.FindAll("tbody tr").Count), TimeSpan.FromSeconds(10));

        Fill(app, "Search", "hiring");
        app.WaitForAssertion(() => Assert.Equal(hiring.Id.ToString(), Assert.Single(app.FindAll("tbody tr")).QuerySelector("td")!.TextContent.Trim()));
        // The invoice page must show the invoice number, the concern line and the price.
        app.Find("tbody tr button").Click();
        app.WaitForAssertion(() => Assert.Contains($"Invoice #{hiring.Id}", app.Markup));
        Assert.Contains("Business concern consultation: Hiring", app.Markup);
        Assert.Contains("P 1500", app.Markup);

        Button(app, "Payment").Click();
        PayInDialog(app, "1500");
        app.WaitForAssertion(() => Button(app, "Yes").Click());
        app.WaitForAssertion(() => Assert.Contains("Invoice was paid.", app.Markup));
        Assert.Equal(hiring.Id, data.Payments.Values.Single().InvoiceId);
        // Once paid, the invoice's Payment button is disabled.
        Assert.True(Button(app, "Payment").HasAttribute("disabled"));

        Button(app, "Invoice PDF").Click();
        app.WaitForAssertion(() => Assert.Contains("Hiring", app.Find("#content-to-pdf").TextContent));
        Button(app, "Download").Click();
        Assert.Contains(ctx.JSInterop.Invocations, i => i.Identifier == "html2pdfInterop.generatePdf");

        // Closing the page's download dialog before it is done also takes its "Downloading..." overlay away.
        await app.InvokeAsync(() => app.FindComponents<MudBlazor.MudDialogInstance>().Last().Instance.Cancel());
        app.FindAll("button.mud-icon-button.rounded-lg").Last().Click();
        app.WaitForAssertion(() => Assert.Contains("Downloading...", app.Markup));
        await app.InvokeAsync(() => app.FindComponents<MudBlazor.MudDialogInstance>().Last().Instance.Cancel());
        app.WaitForAssertion(() => Assert.DoesNotContain("Downloading...", app.Markup));
    }

    [Fact]
    public async Task AnUnknownInvoiceShowsPageNotFound()
    {
        await using var ctx = new ClientContext();
        await SignInWithBusiness(ctx);
        // An invoice id with no record must render "Page not found." instead of the invoice page.
        ctx.Service<NavigationManager>().NavigateTo("/invoice/999999");
        var app = ctx.Render<App>();
        app.WaitForAssertion(() => Assert.Contains("Page not found.", app.Markup), TimeSpan.FromSeconds(10));
    }

    /// <summary>Pays an appointment's invoice through the client's service, as the payment dialog does after uploading the receipt.</summary>
    private static async Task<int> Pay(ClientContext ctx, StoredAppointment appointment, string refNo)
        => await ctx.Service<RaldaTor.Services.ClientRaldaTor.ClientZALRIVOPaymentServices.IClientZALRIVOPaymentService>().CreatePayment(new RaldaTor.Shared.DTOs.ZALRIVOPaymentDTO.CreatePaymentDTO
        {
            AppointmentId = appointment.Id, InvoiceId = appointment.InvoiceId!.Value, BankType = BankType.BPI, Amount = 1500, RefNo = refNo,
            PaymentImgs = { $"/api/BlobStorage/files/{refNo}/receipt.png" },
        });

    [Fact]
    public async Task PaymentsPageCountsListsSearchesAndShowsAPaymentsDetailsAndReceipt()
    {
        await using var ctx = new ClientContext();
        var business = await SignInWithBusiness(ctx);
        await BookConcerns(ctx, business, "Cash flow", "Hiring", "Branding");
        var data = ctx.Stub.Data<StubData>();
        await Pay(ctx, data.Appointments.Values.Single(a => a.BizConcern == "Cash flow"), "111");
        var rejected = data.Payments[await Pay(ctx, data.Appointments.Values.Single(a => a.BizConcern == "Hiring"), "222")];
        (rejected.Status, rejected.RejectReason) = (ApprovalStatus.Rejected, "Receipt is unreadable");
        ctx.Service<NavigationManager>().NavigateTo("/zalrivo-payment");
        var app = (IRenderedComponent<IComponent>)(object)ctx.Render<App>();
        app.WaitForAssertion(() => Assert.Equal(2, app.FindAll("tbody tr").Count), TimeSpan.FromSeconds(10));
        // The counters must add up to 2 in total: one pending, none approved and one rejected.
        foreach (var count in new[] { "All: 2", "Pending: 1", "Approved: 0", "Rejected: 1" })
            Assert.Contains(count, app.Markup);

        Fill(app, "Search", "hiring");
        app.WaitForAssertion(() => Assert.Contains("222", Assert.Single(app.FindAll("tbody tr")).TextContent));
        app.Find("tbody tr").QuerySelectorAll("button")[0].Click();
        // The first row button opens the details, which show the rejection reason and the concern.
        app.WaitForAssertion(() => Assert.Contains("Receipt is unreadable", app.Find("#pdf-content").TextContent));
        Assert.Contains("Hiring", app.Find("#pdf-content").TextContent);
        var logo = app.Find("#pdf-content img").GetAttribute("src")!;
        // The logo's src is stripped of leading dots and slashes, and the stub must serve it with
        // 200 OK.
        Assert.Equal(System.Net.HttpStatusCode.OK, (await ctx.Stub.CreateClient().GetAsync(logo.TrimStart('.', '/'))).StatusCode);
        Button(app, "Download").Click();
        Assert.Contains(ctx.JSInterop.Invocations, i => i.Identifier == "html2pdfInterop.generatePdf" && (string?)i.Arguments[0] == "pdf-content");

        // Among the rows, the first one with two buttons is taken. Its second button opens the
        // proof-of-payment view, which shows that payment's receipt URL and bank.
        app.FindAll("tbody tr").First(r => r.QuerySelectorAll("button").Length == 2).QuerySelectorAll("button")[1].Click();
        app.WaitForAssertion(() => Assert.Contains("PROOF OF PAYMENT", app.Markup));
        Assert.Contains("/api/BlobStorage/files/222/receipt.png", app.Markup);
        Assert.Contains(app.FindAll("input"), i => i.GetAttribute("value") == "BPI");
    }

    [Fact]
    public async Task OnlyARejectedPaymentIsPaidAgainAndNeverForLessThanTheInvoice()
    {
        await using var ctx = new ClientContext();
        var business = await SignInWithBusiness(ctx);
        await BookConcerns(ctx, business, "Cash flow", "Hiring");
        var data = ctx.Stub.Data<StubData>();
        var cashFlow = data.Appointments.Values.Single(a => a.BizConcern == "Cash flow");
        var pending = data.Payments[await Pay(ctx, cashFlow, "111")];
        var rejected = data.Payments[await Pay(ctx, data.Appointments.Values.Single(a => a.BizConcern == "Hiring"), "222")];
        rejected.Status = ApprovalStatus.Rejected;
        // Paying an appointment that already has a pending payment is refused with 0.
        Assert.Equal(0, await Pay(ctx, cashFlow, "333"));

        ctx.Service<NavigationManager>().NavigateTo("/appointment-table");
        var app = (IRenderedComponent<IComponent>)(object)ctx.Render<App>();
        app.WaitForAssertion(() => Assert.Equal(2, app.FindAll("tbody tr").Count));
        IElement PayButton(int appointmentId) => app.FindAll("tbody tr").Single(r => r.QuerySelector("td")!.TextContent.Trim() == appointmentId.ToString()).QuerySelector("button")!;
        // The pending appointment's pay button is disabled, so only the rejected one can be paid
        // again.
        Assert.True(PayButton(cashFlow.Id).HasAttribute("disabled"));

        PayButton(rejected.AppointmentId).Click();
        PayInDialog(app, "1000");
        // An amount of 1000 is below the 1500 invoice and is refused with this message, without
        // closing the dialog.
        app.WaitForAssertion(() => Assert.Contains("Insufficient payment amount.", app.Markup));
        Fill(app, "Amount", "1500");
        Button(app, "PAY").Click();
        app.WaitForAssertion(() => Button(app, "Yes").Click());
        // The retry must turn the rejected payment back to Pending while the payment count stays
        // 2. The payment is reused, not added, and the other payment is untouched.
        app.WaitForAssertion(() => Assert.Equal(ApprovalStatus.Pending, rejected.Status));
        Assert.Equal(2, data.Payments.Count);
        Assert.Equal(ApprovalStatus.Pending, pending.Status);
    }
}
