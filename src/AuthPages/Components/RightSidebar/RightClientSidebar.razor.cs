/*
 * Code-behind for the client's right sidebar, which loads the signed-in user's profile at startup
 * and offers profile editing, password change, end-of-cash navigation and logout. The dialogs are
 * driven by two boolean flags that the Open and toggle methods flip. Logout runs in a fixed order:
 * the auth service call, then clearing locally stored business data, then a fresh
 * authentication-state read, then navigation to the login page.
 */
using System.Security.Claims;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using MudBlazor;
using RaldaTor.Services.ClientAuthService;
using RaldaTor.Services.ClientBusinessService;
using RaldaTor.Shared.DTOs.AuthDTO;

namespace RaldaTor.AuthPages.Components.RightSidebar
{
    public partial class RightClientSidebar
    {
        /// <summary>
        /// Inline SVG markup strings used as sidebar icon content.
        /// </summary>
        private const string businessIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><g><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zM7.35 18.5C8.66 17.56 10.26 17 12 17s3.34.56 4.65 1.5c-1.31.94-2.91 1.5-4.65 1.5s-3.34-.56-4.65-1.5zm10.79-1.38C16.45 15.8 14.32 15 12 15s-4.45.8-6.14 2.12C4.7 15.73 4 13.95 4 12c0-4.42 3.58-8 8-8s8 3.58 8 8c0 1.95-.7 3.73-1.86 5.12z\"/><path d=\"M12 6c-1.93 0-3.5 1.57-3.5 3.5S10.07 13 12 13s3.5-1.57 3.5-3.5S13.93 6 12 6zm0 5c-.83 0-1.5-.67-1.5-1.5S11.17 8 12 8s1.5.67 1.5 1.5S12.83 11 12 11z\"/></g></g>";

        private const string settingsIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M19.43 12.98c.04-.32.07-.64.07-.98 0-.34-.03-.66-.07-.98l2.11-1.65c.19-.15.24-.42.12-.64l-2-3.46c-.09-.16-.26-.25-.44-.25-.06 0-.12.01-.17.03l-2.49 1c-.52-.4-1.08-.73-1.69-.98l-.38-2.65C14.46 2.18 14.25 2 14 2h-4c-.25 0-.46.18-.49.42l-.38 2.65c-.61.25-1.17.59-1.69.98l-2.49-1c-.06-.02-.12-.03-.18-.03-.17 0-.34.09-.43.25l-2 3.46c-.13.22-.07.49.12.64l2.11 1.65c-.04.32-.07.65-.07.98 0 .33.03.66.07.98l-2.11 1.65c-.19.15-.24.42-.12.64l2 3.46c.09.16.26.25.44.25.06 0 .12-.01.17-.03l2.49-1c.52.4 1.08.73 1.69.98l.38 2.65c.03.24.24.42.49.42h4c.25 0 .46-.18.49-.42l.38-2.65c.61-.25 1.17-.59 1.69-.98l2.49 1c.06.02.12.03.18.03.17 0 .34-.09.43-.25l2-3.46c.12-.22.07-.49-.12-.64l-2.11-1.65zm-1.98-1.71c.04.31.05.52.05.73 0 .21-.02.43-.05.73l-.14 1.13.89.7 1.08.84-.7 1.21-1.27-.51-1.04-.42-.9.68c-.43.32-.84.56-1.25.73l-1.06.43-.16 1.13-.2 1.35h-1.4l-.19-1.35-.16-1.13-1.06-.43c-.43-.18-.83-.41-1.23-.71l-.91-.7-1.06.43-1.27.51-.7-1.21 1.08-.84.89-.7-.14-1.13c-.03-.31-.05-.54-.05-.74s.02-.43.05-.73l.14-1.13-.89-.7-1.08-.84.7-1.21 1.27.51 1.04.42.9-.68c.43-.32.84-.56 1.25-.73l1.06-.43.16-1.13.2-1.35h1.39l.19 1.35.16 1.13 1.06.43c.43.18.83.41 1.23.71l.91.7 1.06-.43 1.27-.51.7 1.21-1.07.85-.89.7.14 1.13zM12 8c-2.21 0-4 1.79-4 4s1.79 4 4 4 4-1.79 4-4-1.79-4-4-4zm0 6c-1.1 0-2-.9-2-2s.9-2 2-2 2 .9 2 2-.9 2-2 2z\"/>";

        [Inject]
        private AuthenticationStateProvider AuthStateProvider { get; set; }

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        [Inject] 
        IDialogService DialogService { get; set; }

        [Inject]
        private IClientAuthService ClientAuthService { get; set; }

        [Inject]
        private IClientBusinessServices BizService { get; set; }

        /// <summary>
        /// Starts as an empty DTO so the markup has a non-null object during the first render,
        /// before GetSingleUser completes.
        /// </summary>
        private EditProfileDTO dbUser { get; set; } = new EditProfileDTO();
        private string UserRole { get; set; }
        public string avatar { get; set; } = string.Empty;
        private string cash_total = string.Empty;

        private int validate_session_response = 0;

        /// <summary>
        /// Visibility flags for the change-password and edit-profile dialogs; true shows the
        /// dialog.
        /// </summary>
        private bool visibleChangePass;
        private bool visibleEditProfile;
        /// <summary>
        /// Each dialog has its own options instance, so changing one does not affect the other.
        /// </summary>
        DialogOptions dialogOptionsChangePass = new() { MaxWidth = MaxWidth.Large, FullWidth = true, CloseButton = true };
        DialogOptions dialogOptionsEditProfile = new() { MaxWidth = MaxWidth.Large, FullWidth = true, CloseButton = true };

        /// <summary>
        /// Open methods always set the flag to true, while ChangePassword and EditProfile below
        /// flip its current value.
        /// </summary>
        private void OpenDialogChangePass()
        {
            visibleChangePass = true;
        }

        private void OpenDialogEditProfile()
        {
            visibleEditProfile = true;
        }

        protected override async Task OnInitializedAsync()
        {
            dbUser = await ClientAuthService.GetSingleUser();

            var state = await AuthStateProvider.GetAuthenticationStateAsync();

            // Takes the first role claim only; with no role claim the result is null, and so is
            // Role.
            Claim? UserRoleClaim = state.User.Claims.FirstOrDefault(claim => claim.Type == ClaimTypes.Role);
            string? Role = UserRoleClaim?.Value;
        }

        /// <summary>
        /// Public so other code can push a new avatar into the loaded profile.
        /// </summary>
        public void UpdateAvatar(string userAvatar)
        {
            this.dbUser.Avatar = userAvatar;
            // A change made from outside this component's own event handlers does not re-render it
            // by itself, so the render is requested explicitly.
            StateHasChanged();
        }

        private void EndCash()
        {
            NavigationManager.NavigateTo("/end-cash");
        }

        private async Task BeginLogOut()
        {
            var result = await ClientAuthService.Logout();
            // Only the exact string "success" counts; any other result leaves the user on the page
            // with local data untouched.
            if(result == "success")
            {
                // Stored business data is cleared before leaving, so the next login does not see
                // the previous session's business.
                await BizService.RemoveBizLocal();
                // The authentication state is read again after logout, before redirecting to the
                // login page.
                await AuthStateProvider.GetAuthenticationStateAsync();
                NavigationManager.NavigateTo("/login");
            }
        }

        /// <summary>
        /// Flips the flag, so the same call both opens and closes the dialog.
        /// </summary>
        private void ChangePassword()
        {
            this.visibleChangePass = !this.visibleChangePass;
        }

        private void EditProfile()
        {
            this.visibleEditProfile = !this.visibleEditProfile;
        }
    }
}
