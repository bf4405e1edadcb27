using Blazored.LocalStorage;
using Bunit;
using Bunit.Rendering;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using RaldaTor.Api;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using RaldaTor.Services.ClientAuthService;

namespace RaldaTor.Tests;

/// <summary>The stub API, hosted in-process for one test.</summary>
public class StubFactory : WebApplicationFactory<global::Program>
{
    public T Data<T>() where T : notnull => Services.GetRequiredService<T>();
}

/// <summary>
/// A bunit context with the client's services registered as Program does, and its HttpClient
/// pointed at an in-process stub.
/// </summary>
public class ClientContext : BunitContext
{
    public StubFactory Stub { get; } = new();

    static ClientContext()
    {
        // CI machines may be slow and busy; the stub answers in-process but not instantly.
        DefaultWaitTimeout = TimeSpan.FromSeconds(15);
    }

    public ClientContext()
    {
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddSingleton(Stub.CreateClient(new WebApplicationFactoryClientOptions { BaseAddress = new Uri("http://localhost/") }));
        RaldaTor.Program.AddClientServices(Services);
        Services.AddSingleton<ILocalStorageService, MemoryLocalStorage>();
        // bunit puts placeholders in for authorization; the app's own are used instead.
        Services.RemoveAll<IAuthorizationService>();
        Services.RemoveAll<IAuthorizationPolicyProvider>();
        Services.AddAuthorizationCore();
    }

    public T Service<T>() where T : notnull => Services.GetRequiredService<T>();

    public async Task SignIn(string email, string password)
        => Assert.Equal("success", await Service<IClientAuthService>().Login(email, password));

    /// <summary>Puts a client account with the password Client#2026 in a stub, as registering would.</summary>
    public static StubUser AddClient(StubData data, string email)
    {
        var user = new StubUser { Email = email, FirstName = "Cleo", LastName = "Client" };
        user.PasswordHash = data.Hasher.HashPassword(user, "Client#2026");
        data.Users.Add(user);
        return user;
    }

    /// <summary>Puts a client account in the stub and signs in with it.</summary>
    public async Task<StubUser> SignInAsClient(string email = "client@raldator.test")
    {
        var user = AddClient(Stub.Data<StubData>(), email);
        await SignIn(email, "Client#2026");
        return user;
    }

    /// <summary>Renders under MudBlazor's providers, as the layouts do, so dialogs, popovers and snackbars show.</summary>
    public IRenderedComponent<ContainerFragment> RenderWithProviders(RenderFragment content) => Render(builder =>
    {
        builder.OpenComponent<MudPopoverProvider>(0);
        builder.CloseComponent();
        builder.OpenComponent<MudDialogProvider>(1);
        builder.CloseComponent();
        builder.OpenComponent<MudSnackbarProvider>(2);
        builder.CloseComponent();
        builder.AddContent(3, content);
    });

    public IRenderedComponent<ContainerFragment> RenderWithProviders<T>() where T : IComponent
        => RenderWithProviders(builder => { builder.OpenComponent<T>(0); builder.CloseComponent(); });

    protected override async ValueTask DisposeAsyncCore()
    {
        await base.DisposeAsyncCore();
        await Stub.DisposeAsync();
    }
}
