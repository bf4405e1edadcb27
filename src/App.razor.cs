/*
 * The root component shows nothing until a startup token check finishes, then renders Blazor
 * routing inside cascading authentication state. OnInitializedAsync asks the client auth service
 * to refresh when no token value is held, and on a "success" result reads the role claim from the
 * authentication state provider. It then clears isVisible, and BuildRenderTree emits the router
 * only once that flag is false.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using RaldaTor.Layout;
using RaldaTor.Services.ClientAuthService;
using System.Security.Claims;

namespace RaldaTor
{
    public class App : ComponentBase
    {
        [Inject] private IClientAuthService ClientAuthService { get; set; }
        [Inject] private AuthenticationStateProvider AuthStateProvider { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
        /// <summary>
        /// Starts true, so the render that happens while OnInitializedAsync is still awaiting
        /// outputs nothing.
        /// </summary>
        private bool isVisible = true;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // While the flag is true no routed page or authorization check runs, so pages cannot
            // load before the token attempt completes.
            if (!isVisible)
            {
                builder.OpenComponent<CascadingAuthenticationState>(0);
                // The sequence numbers 0 to 21 are fixed literals that the renderer uses to diff
                // trees, so each one must stay constant at its call site.
                builder.AddAttribute(1, "ChildContent", (RenderFragment)(routerBuilder =>
                {
                    routerBuilder.OpenComponent<Router>(2);
                    routerBuilder.AddComponentParameter(3, "AppAssembly", typeof(App).Assembly);
                    routerBuilder.AddAttribute(4, "Found", (RenderFragment<RouteData>)(routeData => foundBuilder =>
                    {
                        foundBuilder.OpenComponent<AuthorizeRouteView>(5);
                        foundBuilder.AddComponentParameter(6, "RouteData", routeData);
                        foundBuilder.AddComponentParameter(7, "DefaultLayout", typeof(AuthLayout));
                        // An empty fragment, so users who are not authorized see a blank area
                        // rather than the default message.
                        foundBuilder.AddAttribute(8, "NotAuthorized", (RenderFragment<AuthenticationState>)(context => notAuthorizedBuilder => { }));
                        foundBuilder.CloseComponent();
                        foundBuilder.AddMarkupContent(9, "\n                ");
                        // After each navigation, focus moves to the first element matching the h1
                        // selector.
                        foundBuilder.OpenComponent<FocusOnNavigate>(10);
                        foundBuilder.AddComponentParameter(11, "RouteData", routeData);
                        foundBuilder.AddComponentParameter(12, "Selector", "h1");
                        foundBuilder.CloseComponent();
                    }));
                    routerBuilder.AddAttribute(13, "NotFound", (RenderFragment)(notFoundBuilder =>
                    {
                        notFoundBuilder.OpenComponent<PageTitle>(14);
                        notFoundBuilder.AddAttribute(15, "ChildContent", (RenderFragment)(titleBuilder =>
                        {
                            titleBuilder.AddContent(16, "Not found");
                        }));
                        notFoundBuilder.CloseComponent();
                        notFoundBuilder.AddMarkupContent(17, "\n                ");
                        notFoundBuilder.OpenComponent<LayoutView>(18);
                        notFoundBuilder.AddComponentParameter(19, "Layout", typeof(AuthLayout));
                        notFoundBuilder.AddAttribute(20, "ChildContent", (RenderFragment)(layoutBuilder =>
                        {
                            layoutBuilder.AddMarkupContent(21, "<p role=\"alert\">Sorry, there's nothing at this address.</p>");
                        }));
                        notFoundBuilder.CloseComponent();
                    }));
                    routerBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }
        }

        protected override async Task OnInitializedAsync()
        {
            // Initialize Token to prevent unauthorized attempt
            if (string.IsNullOrEmpty(ClientAuthService.Token.value))
            {
                string refreshToken = await ClientAuthService.RefreshToken();
                // Any result other than the exact string "success" skips reading the claims.
                if (refreshToken == "success")
                {
                    Claim? roleClaim = (await AuthStateProvider.GetAuthenticationStateAsync()).User.Claims.FirstOrDefault(claim => claim.Type == ClaimTypes.Role);
                    string? role = roleClaim?.Value;
                }
            }
            // Runs whether the refresh succeeded or not; Blazor renders again after this method
            // completes, and the router appears then.
            isVisible = false;
        }
    }
}
