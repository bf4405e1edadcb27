using AngleSharp.Dom;
using Blazored.LocalStorage;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Identity;
using RaldaTor.Api;
using RaldaTor.AuthPages.Components.RightSidebar;
using RaldaTor.Layout;
using RaldaTor.Services.ClientAuthService;
using RaldaTor.Services.ClientBusinessService;
using RaldaTor.Shared.DTOs.BizDTO;

namespace RaldaTor.Tests;

/// <summary>
/// Sign-up, sign-in, password and profile flows, driven through the rendered pages and checked
/// against the stub's StubData.
/// </summary>
public class AuthTests
{
    /// <summary>
    /// The client account SignInAsClient signs in; its password is Client#2026 until a test changes
    /// it.
    /// </summary>
    private const string Email = "client@raldator.test";

    /// <summary>The input of the MudTextField labelled so.</summary>
    private static IElement Field(IRenderedComponent<IComponent> cut, string label)
        => cut.FindAll("label").First(l => l.TextContent.Trim() == label).Closest(".mud-input-control")!.QuerySelector("input")!;

    /// <summary>Clicks the button with that text once it is shown (a busy button shows another text).</summary>
    private static void ClickButton(IRenderedComponent<IComponent> cut, string text)
        => cut.WaitForAssertion(() => cut.FindAll("button").First(b => b.TextContent.Trim() == text).Click());

    /// <summary>Opens the right sidebar's Settings group and clicks one of its links.</summary>
    private static void Settings(IRenderedComponent<IComponent> cut, string link)
    {
        // The links exist only while the group is expanded, so the link lookup waits after the
        // toggle.
        cut.Find("button[aria-label='Toggle Settings']").Click();
        cut.WaitForAssertion(() => cut.FindAll(".mud-nav-link").First(a => a.TextContent.Trim() == link).Click());
    }

    /// <summary>Fills the sign-up's required user details but the first name.</summary>
    private static void FillUserDetails(IRenderedComponent<IComponent> cut, string lastName)
    {
        // With First Name these are the six fields counted as Required in
        // WrongPasswordAndTakenEmailAreRefused; First Name is left to the caller so that test can
        // see the error first.
        Field(cut, "Last Name").Change(lastName);
        Field(cut, "Address").Change("1 Sample Street");
        Field(cut, "City").Change("Quezon City");
        Field(cut, "Region").Change("Luzon");
        Field(cut, "Phone No.").Change("+63900000000");
    }

    /// <summary>
    /// False for an unknown email; any result but Failed, rehash-needed included, counts as a
    /// match.
    /// </summary>
    private static bool HasPassword(StubData data, string email, string password)
        => data.FindUser(email) is { } user && data.Hasher.VerifyHashedPassword(user, user.PasswordHash, password) != PasswordVerificationResult.Failed;

    /// <summary>
    /// before runs ahead of the navigation, so sign-in and seeded data are in place when the caller
    /// renders App at path.
    /// </summary>
    private static async Task<ClientContext> AppAt(string path, Func<ClientContext, Task>? before = null)
    {
        var ctx = new ClientContext();
        if (before != null) await before(ctx);
        ctx.Service<NavigationManager>().NavigateTo(path);
        return ctx;
    }

    /// <summary>Signs in as a client, then renders the right sidebar as AuthLayout does.</summary>
    private static async Task<(ClientContext, IRenderedComponent<IComponent>)> RightSidebar()
    {
        // The caller owns the returned context and must dispose it.
        var ctx = new ClientContext();
        await ctx.SignInAsClient();
        var cut = ctx.RenderWithProviders(b =>
        {
            // CascadingAuthenticationState wraps the sidebar so it receives the signed-in user.
            b.OpenComponent<CascadingAuthenticationState>(0);
            b.AddAttribute(1, "ChildContent", (RenderFragment)(c => { c.OpenComponent<RightClientSidebar>(2); c.CloseComponent(); }));
            b.CloseComponent();
        });
        // Typed as IRenderedComponent<IComponent> so the shared helpers apply to it.
        IRenderedComponent<IComponent> sidebar = cut;
        // Waits for the user's name so every test starts from a loaded sidebar.
        sidebar.WaitForAssertion(() => Assert.Contains("Cleo Client", sidebar.Markup));
        return (ctx, sidebar);
    }

    [Fact]
    public async Task RegisterWithVerifiedEmailThenSignInShowsBusinessSelectionAndClientMenu()
    {
        const string email = "new.client@raldator.test";
        await using var ctx = await AppAt("/register");
        // A booking made earlier on this browser left its email behind; the menu must show the signed-in user's.
        await ctx.Service<ILocalStorageService>().SetItemAsStringAsync("Email", "booked@raldator.test");
        var app = ctx.Render<App>();
        var data = ctx.Stub.Data<StubData>();

        // Inside WaitForAssertion because First throws until the label renders, and each throw is
        // retried.
        app.WaitForAssertion(() => Field(app, "Email").Input(email));
        ClickButton(app, "SEND VERIFICATION CODE");
        // data.Codes holds the code the stub sent to each email, so the test reads it there.
        app.WaitForAssertion(() => Field(app, "Verification Code").Input(data.Codes[email]));
        ClickButton(app, "VERIFY");
        // The details step appears only after verification, hence the wait.
        app.WaitForAssertion(() => Field(app, "First Name").Change("Nina"));
        FillUserDetails(app, "Reyes");
        Field(app, "Password").Input("Nina#2026");
        Field(app, "Confirm Password").Input("Nina#2026");
        ClickButton(app, "NEXT");
        app.WaitForAssertion(() => Field(app, "Company Name").Change("Reyes Bakery"));
        ClickButton(app, "SIGN UP");

        // Sign-up ends on /login; it does not sign the user in.
        app.WaitForAssertion(() => Assert.EndsWith("/login", ctx.Service<NavigationManager>().Uri));
        var user = data.FindUser(email)!;
        Assert.Equal(("Nina", "Reyes", StubData.ClientRole), (user.FirstName, user.LastName, user.Role));
        // The company name from the business step became a business owned by the new user.
        Assert.Contains(data.Businesses.Values, b => b.OwnerId == user.Id);

        app.WaitForAssertion(() => Field(app, "Email").Input(email));
        Field(app, "Password").Input("Nina#2026");
        ClickButton(app, "SIGN IN");
        app.WaitForAssertion(() => Assert.EndsWith("/business-selection", ctx.Service<NavigationManager>().Uri));

        // Rendered on its own; CascadingAuthenticationState supplies the user signed in above.
        var menu = ctx.Render<CascadingAuthenticationState>(p => p.AddChildContent<AuthNavMenu>());
        menu.WaitForAssertion(() => Assert.Contains(email, menu.Markup));
        Assert.DoesNotContain("booked@raldator.test", menu.Markup);
        Assert.Contains("Offered Services", menu.Markup);
    }

    [Fact]
    public async Task WrongPasswordAndTakenEmailAreRefused()
    {
        // Signing in then out leaves the Email account in place with no session.
        await using var ctx = await AppAt("/login", c => c.SignInAsClient());
        await ctx.Service<IClientAuthService>().Logout();
        var app = ctx.Render<App>();
        app.WaitForAssertion(() => Field(app, "Email").Input(Email));
        Field(app, "Password").Input("wrong");
        ClickButton(app, "SIGN IN");
        app.WaitForAssertion(() => Assert.Contains("Invalid email or password.", app.Find(".login-error").TextContent));
        Assert.EndsWith("/login", ctx.Service<NavigationManager>().Uri);

        var data = ctx.Stub.Data<StubData>();
        var register = ctx.RenderWithProviders<RaldaTor.AuthPages.Components.Auth.CRegister>();
        Field(register, "Email").Input(Email);
        ClickButton(register, "SEND VERIFICATION CODE");
        register.WaitForAssertion(() => Field(register, "Verification Code").Input("not-the-code"));
        ClickButton(register, "VERIFY");
        register.WaitForAssertion(() => Assert.Contains("Invalid verification code.", register.Markup));
        Field(register, "Verification Code").Input(data.Codes[Email]);
        ClickButton(register, "VERIFY");
        register.WaitForAssertion(() => Field(register, "Password").Input("Other#2026"));
        Field(register, "Confirm Password").Input("Other#2026");
        // The user details CUserDetails marks Required are enforced before the business step.
        ClickButton(register, "NEXT");
        // Six Required errors and no Company Name field mean NEXT stayed on the details step.
        register.WaitForAssertion(() => Assert.Equal(6, register.FindAll(".mud-input-helper-text.mud-input-error").Count(e => e.TextContent.Trim() == "Required")));
        Assert.DoesNotContain(register.FindAll("label"), l => l.TextContent.Trim() == "Company Name");
        Field(register, "First Name").Change("Other");
        FillUserDetails(register, "Client");
        ClickButton(register, "NEXT");
        register.WaitForAssertion(() => ClickButton(register, "SIGN UP"));
        // A taken email is refused only at the final SIGN UP, after both steps pass.
        register.WaitForAssertion(() => Assert.Contains("Email already exists.", register.Markup));
        // The refused sign-up added no account and left the old password.
        Assert.Single(data.Users, u => u.Email == Email);
        Assert.True(HasPassword(data, Email, "Client#2026"));
    }

    [Fact]
    public async Task ReloadKeepsTheUserSignedIn()
    {
        await using var ctx = await AppAt("/login", c => c.SignInAsClient());
        // A reload starts the client afresh: no token in memory, only the refresh cookie.
        var auth = ctx.Service<IClientAuthService>();
        // An empty token, as after a fresh start.
        auth.Token = new();
        ctx.Service<HttpClient>().DefaultRequestHeaders.Authorization = null;
        ((ClientAuthStateProvider)ctx.Service<AuthenticationStateProvider>()).SetToken(null);

        var app = ctx.Render<App>();
        // Reaching /business-selection needs a new token obtained from the refresh cookie alone.
        app.WaitForAssertion(() => Assert.EndsWith("/business-selection", ctx.Service<NavigationManager>().Uri));
        Assert.False(string.IsNullOrEmpty(auth.Token.value));
    }

    [Fact]
    public async Task ForgotPasswordRefusesAWrongCodeThenSetsTheNewPassword()
    {
        await using var ctx = await AppAt("/forgot-password", c => c.SignInAsClient());
        var data = ctx.Stub.Data<StubData>();
        var app = ctx.Render<App>();
        app.WaitForAssertion(() => Field(app, "Email").Input(Email));
        ClickButton(app, "Send Verification Code");
        app.WaitForAssertion(() => Assert.Contains("show-verify-code", app.Markup));

        // A code the stub never sent; the new-password form must stay hidden.
        Field(app, "Verification Code").Change("000");
        ClickButton(app, "Verify");
        app.WaitForAssertion(() => Assert.Contains("invalid-code", app.Markup));
        Assert.Contains("hide-forgot-pass", app.Markup);

        Field(app, "Verification Code").Change(data.Codes[Email]);
        ClickButton(app, "Verify");
        app.WaitForAssertion(() => Assert.Contains("show-forgot-pass", app.Markup));
        Field(app, "New Password").Input("Fresh#2026");
        Field(app, "Confirm Password").Input("Fresh#2026");
        ClickButton(app, "Change Password");
        app.WaitForAssertion(() => Assert.True(HasPassword(data, Email, "Fresh#2026")));
        await ctx.SignIn(Email, "Fresh#2026");
    }

    [Fact]
    public async Task EditProfileSavesFieldsAndAvatarThatComeBackAfterReload()
    {
        var (ctx, sidebar) = await RightSidebar();
        // Disposes the context RightSidebar returned when the test ends.
        await using var _ = ctx;
        Settings(sidebar, "Edit Profile");
        sidebar.WaitForAssertion(() => Assert.Equal("Cleo", Field(sidebar, "First Name").GetAttribute("value")));
        foreach (var (label, value) in new[] { ("First Name", "Carla"), ("Last Name", "Cruz"), ("Address", "1 Main St"), ("City", "Makati"), ("Region", "NCR"), ("Phone No.", "+63911111111") })
            Field(sidebar, label).Input(value);
        // Compared byte for byte after the round trip through the stub.
        var png = new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 };
        sidebar.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(png, "me.png", contentType: "image/png"));
        ClickButton(sidebar, "UPDATE");

        var user = ctx.Stub.Data<StubData>().FindUser(Email)!;
        sidebar.WaitForAssertion(() => Assert.Equal(("Carla", "Cruz", "NCR"), (user.FirstName, user.LastName, user.Region)));
        // Avatar is a rooted path; trimming the slash resolves it against the HttpClient's base
        // address.
        Assert.Equal(png, await ctx.Service<HttpClient>().GetByteArrayAsync(user.Avatar.TrimStart('/')));

        // A fresh render must read the saved name and avatar back from the stub.
        var reloaded = ctx.Render<CascadingAuthenticationState>(p => p.AddChildContent<RightClientSidebar>());
        reloaded.WaitForAssertion(() => Assert.Contains("Carla Cruz", reloaded.Markup));
        Assert.Contains(user.Avatar, reloaded.Markup);
    }

    [Fact]
    public async Task ChangePasswordWithTheMailedCodeThenSignInWithIt()
    {
        var (ctx, sidebar) = await RightSidebar();
        await using var _ = ctx;
        var data = ctx.Stub.Data<StubData>();
        Settings(sidebar, "Change Password");
        sidebar.WaitForAssertion(() => ClickButton(sidebar, "Send Code"));
        sidebar.WaitForAssertion(() => Assert.Contains($"A verification code was sent to {Email}.", sidebar.Markup));

        // A code that was never sent.
        Field(sidebar, "Verification Code").Input("000000");
        Field(sidebar, "New Password").Input("Changed#2026");
        Field(sidebar, "Confirm Password").Input("Changed#2026");
        ClickButton(sidebar, "UPDATE");
        sidebar.WaitForAssertion(() => Assert.Contains("Invalid verification code.", sidebar.Markup));
        // A wrong code leaves the old password in force.
        Assert.True(HasPassword(data, Email, "Client#2026"));

        Field(sidebar, "Verification Code").Input(data.Codes[Email]);
        ClickButton(sidebar, "UPDATE");
        sidebar.WaitForAssertion(() => Assert.True(HasPassword(data, Email, "Changed#2026")));
        // The new password must also work for a real sign-in.
        await ctx.SignIn(Email, "Changed#2026");
    }

    [Fact]
    public async Task LogoutReturnsToLoginAndHidesTheClientPages()
    {
        await using var ctx = await AppAt("/dashboard", async c =>
        {
            var user = await c.SignInAsClient();
            // A business stored locally lets /dashboard open for this client.
            var biz = c.Stub.Data<StubData>().AddBusiness(user.Id, new RegisterBizDTO { BusinessName = "Cleo Bakery" });
            await c.Service<IClientBusinessServices>().AddBizLocal(new GetBizDTO { Id = biz.Id, BusinessName = "Cleo Bakery" });
        });
        var app = ctx.Render<App>();
        app.WaitForAssertion(() => Assert.Contains("Cleo Client", app.Markup));
        Settings(app, "Logout");

        var nav = ctx.Service<NavigationManager>();
        app.WaitForAssertion(() => Assert.EndsWith("/login", nav.Uri));
        app.WaitForAssertion(() => Assert.Contains("SIGN IN", app.Markup));
        // Logout must also end the refresh session, not only the in-memory token.
        Assert.NotEqual("success", await ctx.Service<IClientAuthService>().RefreshToken());
        nav.NavigateTo("/business-selection");
        // Without a session this page shows neither the sign-in form nor the client pages.
        app.WaitForAssertion(() => Assert.DoesNotContain("SIGN IN", app.Markup));
        Assert.DoesNotContain("WELCOME", app.Markup);
        Assert.DoesNotContain("Logout", app.Markup);

        // The next client to sign in on this browser chooses a business of their own.
        ClientContext.AddClient(ctx.Stub.Data<StubData>(), "other@raldator.test");
        nav.NavigateTo("/login");
        app.WaitForAssertion(() => Field(app, "Email").Input("other@raldator.test"));
        Field(app, "Password").Input("Client#2026");
        ClickButton(app, "SIGN IN");
        app.WaitForAssertion(() => Assert.EndsWith("/business-selection", nav.Uri));
        // The previous client's stored BizId is gone, so no business is picked for them.
        Assert.Null(await ctx.Service<ILocalStorageService>().GetItemAsStringAsync("BizId"));
    }

    [Fact]
    public async Task StaffAccountFromSettingsSignsInToTheDashboard()
    {
        // No sign-in beforehand; the staff account must already exist.
        await using var ctx = await AppAt("/login");
        var app = ctx.Render<App>();
        app.WaitForAssertion(() => Field(app, "Email").Input("accountant@raldator.test"));
        Field(app, "Password").Input("Accountant#2026");
        ClickButton(app, "SIGN IN");
        app.WaitForAssertion(() => Assert.EndsWith("/dashboard", ctx.Service<NavigationManager>().Uri));
        var user = (await ctx.Service<AuthenticationStateProvider>().GetAuthenticationStateAsync()).User;
        // A staff account lands on /dashboard, skipping business selection, and carries its role
        // in the claims.
        Assert.True(user.IsInRole("BranchAccountant"));
    }
}
