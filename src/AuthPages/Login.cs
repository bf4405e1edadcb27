/*
 * When the page initializes, a user who is already signed in is redirected, and the "BizId" value
 * in local storage decides where they go. A user who is not authenticated stays on the login page.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using RaldaTor.Layout;


namespace RaldaTor.AuthPages
{
	[Layout(typeof(AuthMainLayout)), Route("/login")]
	public partial class Login : ComponentBase
	{
        [Inject] ILocalStorageService LocalStorageService { get; set; }
        [Inject] NavigationManager NavigationManager { get; set; }
		[Inject] AuthenticationStateProvider AuthStateProvider { get; set; }

		protected override async Task OnInitializedAsync()
        {
			string LocalBizId = await LocalStorageService.GetItemAsStringAsync("BizId");
			int.TryParse(LocalBizId, out int BizId);
            var authState = await AuthStateProvider.GetAuthenticationStateAsync();
            if (authState.User.Identity != null && authState.User.Identity.IsAuthenticated)
            {
                // This test uses the raw stored string, so any non-empty value counts, even one
                // that failed to parse.
                if (string.IsNullOrEmpty(LocalBizId))
                {
                    // Both redirects navigate client-side, without a full page reload, and add a
                    // history entry.
                    NavigationManager.NavigateTo("/business-selection", false, false);
                }
                else
                {
                    NavigationManager.NavigateTo("/dashboard", false, false);
                }
			}
        }
    }
}
