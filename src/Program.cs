/*
 * Starts the Blazor WebAssembly client. It mounts the root components, registers an HttpClient
 * aimed at the host's own address, registers the services the pages inject, then runs the app. The
 * HttpClient and the app's own services are scoped. In Blazor WebAssembly a scope lasts as long as
 * the app instance in the tab, so each acts as one shared instance. State such as
 * ClientMasterProductService's cached lists or the provider's current user therefore persists
 * across pages.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using MudBlazor.Services;
using RaldaTor.Services.ClientAuthService;
using RaldaTor.Services.ClientBusinessService;
using RaldaTor.Services.ClientEventsService;
using RaldaTor.Services.ClientNest.ClientAttendanceService;
using RaldaTor.Services.ClientNest.ClientBlobStorageService;
using RaldaTor.Services.ClientNest.ClientBranchService;
using RaldaTor.Services.ClientNest.ClientBranchSessionService;
using RaldaTor.Services.ClientNest.ClientDashboardService;
using RaldaTor.Services.ClientNest.ClientDiscountService;
using RaldaTor.Services.ClientNest.ClientMasterExpenseService;
using RaldaTor.Services.ClientNest.ClientMasterProductService;
using RaldaTor.Services.ClientNest.ClientMasterSettingService;
using RaldaTor.Services.ClientNest.ClientNotificationSubservice;
using RaldaTor.Services.ClientNest.ClientPODeliveryService;
using RaldaTor.Services.ClientNest.ClientPOPaymentService;
using RaldaTor.Services.ClientNest.ClientPettyCashService;
using RaldaTor.Services.ClientNest.ClientProductBrandService;
using RaldaTor.Services.ClientNest.ClientProductCategoryService;
using RaldaTor.Services.ClientNest.ClientPurchaseOrderService;
using RaldaTor.Services.ClientNest.ClientUserManagementService;
using RaldaTor.Services.ClientRaldaTor;
using RaldaTor.Services.ClientRaldaTor.ClientAvailedServiceServices;
using RaldaTor.Services.ClientRaldaTor.ClientBusinessPlanServices;
using RaldaTor.Services.ClientRaldaTor.ClientZALRIVOAppointmentSevices;
using RaldaTor.Services.ClientRaldaTor.ClientZALRIVOCoreServices;
using RaldaTor.Services.ClientRaldaTor.ClientZALRIVOInvoiceServices;
using RaldaTor.Services.ClientRaldaTor.ClientZALRIVOPaymentServices;
using RaldaTor.Services.ClientRaldaTor.ClientZALRIVOProjectService;
using RaldaTor.Utilities;

namespace RaldaTor;

public class Program
{
    public static async Task Main(string[] args)
    {
        var builder = WebAssemblyHostBuilder.CreateDefault(args);
        // App renders into the element with id app in the host page. HeadOutlet is added after the
        // head's existing content so pages can set the title and head tags.
        builder.RootComponents.Add<App>("#app");
        builder.RootComponents.Add<HeadOutlet>("head::after");

        // Relative paths such as api/masterproduct/... resolve against this base address, so
        // client calls reach the API only if it answers at the app's own origin.
        builder.Services.AddScoped(sp => new HttpClient { BaseAddress = new Uri(builder.HostEnvironment.BaseAddress) });
        AddClientServices(builder.Services);

        // RunAsync keeps the app running, and Main does not return while the app is live.
        await builder.Build().RunAsync();
    }

    /// <summary>
    /// Everything the pages inject except the HttpClient, which the host (or a test) gives.
    /// </summary>
    public static void AddClientServices(IServiceCollection services)
    {
        // MudBlazor's services include IDialogService, which PaymentTable injects.
        services.AddMudServices();
        services.AddBlazoredLocalStorage();
        // Authorization core plus the provider registration below let AuthorizeView and
        // [Authorize] read the user that ClientAuthStateProvider builds. The provider is
        // registered only under the base type, so it is resolved by asking for
        // AuthenticationStateProvider.
        services.AddAuthorizationCore();
        services.AddScoped<AuthenticationStateProvider, ClientAuthStateProvider>();
        // Registered as itself, with no interface; ClientMasterProductService takes it in its
        // constructor.
        services.AddScoped<ModifiedSnackBar>();

        // Each interface is registered once with a single implementation. The container builds
        // each one from its constructor arguments, such as the HttpClient and ModifiedSnackBar for
        // ClientMasterProductService.
        services.AddScoped<IClientAuthService, ClientAuthService>();
        services.AddScoped<IClientZALRIVOEventsService, ClientZALRIVOEventsService>();
        services.AddScoped<IClientBusinessServices, ClientBusinessServices>();
        services.AddScoped<IClientNotificationSubservice, ClientNotificationSubservice>();
        services.AddScoped<IClientBlobStorageService, ClientBlobStorageService>();
        services.AddScoped<IClientAppointmentService, ClientAppointmentService>();
        services.AddScoped<IClientAvailedServicesService, ClientAvailedServicesService>();
        services.AddScoped<IClientBusinessPlanService, ClientBusinessPlanService>();
        services.AddScoped<IClientCompanyProfileService, ClientCompanyProfileService>();
        services.AddScoped<IClientOfferedServicesService, ClientOfferedServicesService>();
        services.AddScoped<IClientZALRIVOCoreService, ClientZALRIVOCoreService>();
        services.AddScoped<IClientZALRIVOInvoiceService, ClientZALRIVOInvoiceService>();
        services.AddScoped<IClientZALRIVOPaymentService, ClientZALRIVOPaymentService>();
        services.AddScoped<IClientZALRIVOProjectService, ClientZALRIVOProjectService>();
        services.AddScoped<IClientDashboardService, ClientDashboardService>();
        services.AddScoped<IClientBranchService, ClientBranchService>();
        services.AddScoped<IClientBranchSessionService, ClientBranchSessionService>();
        services.AddScoped<IClientDiscountService, ClientDiscountService>();
        services.AddScoped<IClientMasterExpenseService, ClientMasterExpenseService>();
        services.AddScoped<IClientPODeliveryService, ClientPODeliveryService>();
        services.AddScoped<IClientPOPaymentService, ClientPOPaymentService>();
        services.AddScoped<IClientPettyCashService, ClientPettyCashService>();
        services.AddScoped<IClientProductBrandService, ClientProductBrandService>();
        services.AddScoped<IClientPurchaseOrderService, ClientPurchaseOrderService>();
        services.AddScoped<IClientAttendanceService, ClientAttendanceService>();
        services.AddScoped<IClientMasterProductService, ClientMasterProductService>();
        services.AddScoped<IClientProductCategoryService, ClientProductCategoryService>();
        services.AddScoped<IClientMasterSettingService, ClientMasterSettingService>();
        services.AddScoped<IClientUserManagementService, ClientUserManagementService>();
    }
}
