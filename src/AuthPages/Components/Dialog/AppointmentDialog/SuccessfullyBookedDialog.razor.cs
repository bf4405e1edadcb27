/*
 * Code-behind for a dialog shown after a booking, whose action leads to the dashboard. Before
 * navigating, it refreshes the auth token, loads the business by BizId, re-reads the
 * authentication state and stores the email when one was passed.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using MudBlazor;
using RaldaTor.Services.ClientAuthService;
using RaldaTor.Services.ClientBusinessService;

namespace RaldaTor.AuthPages.Components.Dialog.AppointmentDialog
{
    public partial class SuccessfullyBookedDialog
    {
        [CascadingParameter] public MudDialogInstance MudDialog { get; set; } = new();
        [Parameter] public int BizId { get; set; }
        [Parameter] public string Email { get; set; } = string.Empty;

        [Inject] private IClientBusinessServices bizService {  get; set; } = default!;
        [Inject] private IClientAuthService authService {  get; set; } = default!;
        [Inject] private ILocalStorageService LocalStorageService {  get; set; } = default!;
        [Inject] NavigationManager NavigationManager {  get; set; } = default!;
        [Inject] AuthenticationStateProvider AuthStateProvider { get; set; } = default!;

        protected override async Task OnInitializedAsync()
        {

        }

        private async Task GoToDashboard()
        {
            // Each call is awaited in turn, so the business fetch and the state read start only
            // after the token refresh finishes.
            await authService.RefreshToken();
            await bizService.GetBiz(BizId);
            await AuthStateProvider.GetAuthenticationStateAsync();

            // A null or empty Email leaves whatever is already stored under "Email" unchanged.
            if (!string.IsNullOrEmpty(Email))
                await LocalStorageService.SetItemAsStringAsync("Email", Email);

            StateHasChanged();
            // forceLoad false keeps navigation inside the running app, and replace false adds a
            // new history entry.
            NavigationManager.NavigateTo("dashboard", false, false);
        }
    }
}
