/*
 * Runs a five-step appointment booking dialog in which the user chooses an existing or new
 * account, then an existing or new business, and then confirms. The navigation handlers move
 * currPage between the steps and set the isRegistered and newBiz flags on AppointmentData.
 * CreateAppointment reads those flags to decide which details to clear, check and send. It sends
 * the request only when every check passes and then acts on the returned status string.
 * disableConfirm stays set while a submission runs and is cleared on each failed check and after
 * each handled response.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.JSInterop;
using MudBlazor;
using RaldaTor.AuthPages.Components.Dialog.ServiceDialog;
using RaldaTor.Response;
using RaldaTor.Services.ClientAuthService;
using RaldaTor.Services.ClientBusinessService;
using RaldaTor.Services.ClientRaldaTor.ClientZALRIVOAppointmentSevices;
using RaldaTor.Shared.DTOs.AppoinmentDTO;
using RaldaTor.Shared.DTOs.BizDTO;
using RaldaTor.Shared.Enum;
using RaldaTor.Utilities;
using Blazored.LocalStorage;

namespace RaldaTor.AuthPages.Components.Dialog.AppointmentDialog
{
    public partial class ScheduleAppointmentDialog : ComponentBase
    {
        [CascadingParameter]
        private MudDialogInstance MudDialog { get; set; } = new();
        /// <summary>
        /// Page numbers start at 1; IsLastPage compares against totalPages, so with five pages the
        /// last one is 5.
        /// </summary>
        private int currPage = 1;
        private bool IsFirstPage => currPage == 1;
        private bool IsLastPage => currPage == totalPages;
        private bool disableConfirm = false;

        [Inject]
        private ILocalStorageService LocalStorageService { get; set; }
        [Inject]
        private IClientBusinessServices bizService { get; set; }
        [Inject]
        private IClientAuthService AuthService { get; set; }
        [Inject]
        private AuthenticationStateProvider AuthStateProvider { get; set; }
        [Inject]
        private ISnackbar snackbar { get; set; }
        [Inject]
        private NavigationManager NavigationManager { get; set; }
        [Inject]
        private IDialogService dialog { get; set; }
        [Inject]
        private IClientAppointmentService _appointmentService { get; set; }
       

        public CreateAppointmentDTO AppointmentData { get; set; } = new();
        public RegisterBizDTO RegisterDTO { get; set; } = new();

        /// <summary>
        /// Filled only for registered users, by OnInitializedAsync or Login; NewAccount resets it
        /// to empty.
        /// </summary>
        public List<GetBizDTO> businesses = new();

        public PersonalDetailsForm PersonalDetailsFormRef { get; set; } = new();
        public BizDetailsForm BizDetailsFormRef { get; set; } = new();

        private readonly int totalPages = 5;

        /// <summary>
        /// Loads businesses at start-up only when AppointmentData is already marked as registered.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            if (AppointmentData.isRegistered)
            {
                businesses = await bizService.GetAllBiz();
            }
        }

        private async Task CreateAppointment()
        {
            disableConfirm = true;

            //if user is registered, they don't need to pass in the personal details. it will just cause errors
            if (AppointmentData.isRegistered)
            {
                AppointmentData.UserDetails = new AppointmentRegistrationDTO();
            }
            if (AppointmentData.newBiz)
            {
                // Awaited before the copy below, so any change it makes to RegisterDTO ends up in
                // the request.
                await BizDetailsFormRef.UpdateBizImage();
                AppointmentData.RegisterBizDTO = new CreateAppointmentBizDTO
                {
                    BusinessName = RegisterDTO.BusinessName,
                    CompanyEmail = RegisterDTO.CompanyEmail,
                    CompanyImage = RegisterDTO.CompanyImage,
                    NatureOfBusiness = RegisterDTO.NatureOfBusiness,
                    Address = RegisterDTO.Address,
                    City = RegisterDTO.City,
                    Region = RegisterDTO.Region,
                    Phone = RegisterDTO.Phone,
                    Website = RegisterDTO.Website
                };
            }

            string[] biz = { "CompanyImage", "NatureOfBusiness", "City", "Region", "Website" };

            // The checks run in this order, and the first one that fails shows its warning and
            // re-enables confirm, so nothing is sent. Registered users skip the personal-details
            // check, which is why replacing their UserDetails with an empty object above does not
            // cause a failure.
            if (!AppointmentData.isRegistered && RaldaTor.Utilities.Helpers.HasEmptyProperties(AppointmentData.UserDetails))
            {
                snackbar.Add("Please input your personal details", Severity.Warning);
                disableConfirm = false;

            }
            else if (AppointmentData.newBiz && RaldaTor.Utilities.Helpers.HasEmptyProperties(AppointmentData.RegisterBizDTO, biz))
            {
                snackbar.Add("Please select a business or create new business first", Severity.Warning);
                disableConfirm = false;
            }
            else if (AppointmentData.ZALRIVOAppointmentSlot != null && AppointmentData.ZALRIVOAppointmentSlot.Date < DateTime.Today)
            {
                snackbar.Add("Please select a date that is not earlier than today.", Severity.Warning);
                disableConfirm = false;
            }
            else
            {
                AppointmentResponse response = await _appointmentService.AddAppointment(AppointmentData);

                // Statuses are matched case-insensitively. For this status, if the user does not
                // cancel the alert, the dialog jumps to page 4 instead of closing.
                if (response.Status.Equals("Free Already Used", StringComparison.OrdinalIgnoreCase))
                {
                    var result = await dialog.Show<ConsultationAlertDialog>("").Result;
                    if (!result.Canceled)
                    {
                        currPage = 4;
                    }
                }
                else if (response.Status.Equals("Success", StringComparison.OrdinalIgnoreCase))
                {
                    MudDialog.Close();
                    // Email is null for registered users because their UserDetails was replaced
                    // with an empty object.
                    DialogParameters param = new()
                    {
                        { "Email", AppointmentData.isRegistered ? null! : AppointmentData.UserDetails.Email },
                        { "BizId", response.BizResponse.Id}
                    };
                    dialog.Show<SuccessfullyBookedDialog>("", param);
                }
                else if (response.Status.Equals("Registration Error", StringComparison.OrdinalIgnoreCase))
                {
                    snackbar.Add(response.Status?.ToUpper(), Severity.Error);
                }
                else if (response.Status.Equals("Email Already Exist", StringComparison.OrdinalIgnoreCase))
                {
                    dialog.Show<ErrorDialog>("");
                }
                else
                {
                    // Any status not listed above closes the dialog and shows the status in upper
                    // case.
                    MudDialog.Close();
                    snackbar.Add(response.Status?.ToUpper(), Severity.Error);
                }
                disableConfirm = false;
            }
        }

        /// <summary>
        /// This is a page-local flag, kept apart from AppointmentData.newBiz. It makes selecting -1
        /// a two-click step: the first click sets it and stays on the page, and the second click
        /// advances.
        /// </summary>
        private bool newBiz = false;

        public int selectedBizId;

        public AppointmentType appointmentType;
        /// <summary>
        /// Advances without loading businesses; Login does the loading.
        /// </summary>
        private void ExistingAccount()
        {
            AppointmentData.isRegistered = true;
            StateHasChanged();
            currPage++;
        }

        /// <summary>
        /// A new account has no businesses, so the list and selection are cleared and a new
        /// business is forced.
        /// </summary>
        private void NewAccount()
        {
            AppointmentData.isRegistered = false;
            businesses = new List<GetBizDTO>();
            selectedBizId = 0;
            StateHasChanged();
            AppointmentData.newBiz = true;

            currPage++;
        }

        private void PrevPage() => currPage--;
        private void NextPage()
        {
            currPage++;
        }
        private void ActionNothing()
        {

        }

        /// <summary>
        /// isAuthenticating stays true while the business list is fetched, then the dialog moves on
        /// one page.
        /// </summary>
        public async Task Login()
        {
            PersonalDetailsFormRef.isAuthenticating = true;

            AppointmentData.isRegistered = true;
            businesses = await bizService.GetAllBiz();
            StateHasChanged();
            currPage++;


            PersonalDetailsFormRef.isAuthenticating = false;
        }

        /// <summary>
        /// Worked cases: selectedBizId 0 or -5 only warns. A value of 7 sets BizId to 7 and
        /// advances. A first -1 turns on newBiz without moving. A second -1 advances with newBiz
        /// kept true.
        /// </summary>
        private async Task HandleSelectedBiz()
        {
            if (selectedBizId <= 0 && selectedBizId != -1)
            {
                snackbar.Add("Please select a business", Severity.Warning);
            }
            else if (selectedBizId > 0)
            {
                AppointmentData.BizId = selectedBizId;
                AppointmentData.newBiz = false;
                currPage++;
            }
            else if (selectedBizId == -1 && !newBiz)
            {
                newBiz = true;
                AppointmentData.newBiz = true;
                StateHasChanged();
            }
            else if (newBiz)
            {
                AppointmentData.newBiz = true;
                currPage++;
            }

        }
        /// <summary>
        /// Resetting newBiz means the next -1 selection once again takes two clicks.
        /// </summary>
        private void HandleBackSelection()
        {
            newBiz = false;
            currPage--;
        }
    }
}
