using Blazored.LocalStorage;
using Bunit;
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

    protected override async ValueTask DisposeAsyncCore()
    {
        await base.DisposeAsyncCore();
        await Stub.DisposeAsync();
    }
}
