/*
 * Backs the company-profile page: on load it reads a business id from browser local storage,
 * fetches the generated company profile for it, prefills a payment DTO from any existing payment,
 * and sets the action-button flags from the service status. Approval and revision requests go
 * through confirmation dialogs before the profile service is called. Payments go through a dialog
 * whose submit callback either updates a rejected payment or creates a new one. After a successful
 * change, the handlers write the new status into the cached profile and refresh the button flags.
 * A confetti overlay plays for five seconds after an approval.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.SignalR.Client;
using MudBlazor;
using RaldaTor.AuthPages.Components.Buttons;
using RaldaTor.AuthPages.Components.Carousel;
using RaldaTor.AuthPages.Components.Dialog;
using RaldaTor.AuthPages.Components.Dialog.PaymentDialog;
using RaldaTor.AuthPages.Components.MudChip;
using RaldaTor.AuthPages.Components.Skeleton;
using RaldaTor.Services.ClientRaldaTor;
using RaldaTor.Services.ClientRaldaTor.ClientZALRIVOAppointmentSevices;
using RaldaTor.Services.ClientRaldaTor.ClientZALRIVOPaymentServices;
using RaldaTor.Shared.DTOs.ZALRIVOPaymentDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;
using RaldaTor.Shared.Enum;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components;

namespace RaldaTor.AuthPages.Dashboard.ServicesPage
{
    [Route("/company-profile")]
    public partial class Result : ComponentBase
    {
        [Inject]
        private IClientCompanyProfileService companyProfile { get; set; }

        /// <summary>
        /// Profile loaded in OnInitializedAsync. Every later method reads AvailedService, Payment,
        /// Invoice or Revisions from it and changes its status locally, so the handlers depend on
        /// that load having finished.
        /// </summary>
        private GetCProfileDTO cprofile { get; set; }
        private bool isLoading = false;

        /// <summary>
        /// Flags are set by UpdateButtonStates, plus the rejected-payment override during
        /// initialization. Their meaning depends on how the page binds them.
        /// </summary>
        public bool PaymentBtn;
        public bool DownloadBtn;
        public bool ApproveBtn;
        public bool RejectBtn;

        private List<BreadcrumbItem> _items;

        /// <summary>
        /// The steps run in a fixed order: the id comes before the fetch, and the payment DTO is
        /// filled before the flags are computed. The rejected-payment override comes last so that
        /// UpdateButtonStates cannot overwrite it.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            isLoading = true;

            var bizIdString = await LocalStorageService.GetItemAsync<string>("BizId");
            // If the key is missing, BizId keeps its initializer of 0 and the profile is requested
            // for id 0. A stored value that is not an integer makes int.Parse throw a
            // FormatException.
            if(bizIdString != null)
            {
                BizId = int.Parse(bizIdString);
            }
            
            cprofile = await companyProfile.GeneratedCProfile(BizId);



            GetPaymentDetails();
            // The enum value's name is compared with the string case labels in UpdateButtonStates.
            UpdateButtonStates(cprofile.AvailedService.Status.ToString());

            // For example, status PAID first sets PaymentBtn to true; a rejected payment then
            // turns it back to false.
            if(cprofile.AvailedService.Payment != null && cprofile.AvailedService.Payment.PaymentStatus == ApprovalStatus.Rejected)
            {
                PaymentBtn = false;
            }

            _items = new List<BreadcrumbItem>
        {
            new BreadcrumbItem("Services", href: "/service-table",true),
            new BreadcrumbItem("Company Profile", href: "/company-profile", false),
        };

            isLoading = false;
        }

        /// <summary>
        /// Copies an existing payment into singlePayment so the payment dialog opens already filled
        /// in. With no payment, only the availed-service link is set. InvoiceId is set in both
        /// branches, so the profile's Invoice must be present.
        /// </summary>
        private void GetPaymentDetails()
        {
            if (cprofile.AvailedService.Payment != null)
            {
                var payment = cprofile.AvailedService.Payment;

                singlePayment.Id = payment.Id;
                singlePayment.BankType = payment.BankType;
                singlePayment.Amount = payment.Amount;
                singlePayment.RefNo = payment.RefNo;
                singlePayment.AvailedServiceId = payment.AvailedServiceId;
                // Receipt images are rebuilt as create DTOs that point back at the existing
                // payment's id.
                singlePayment.PaymentCarousel = ConvertToCreatePaymentCarousel(payment.PaymentCarousel, payment.Id);
                singlePayment.PaymentImgs = payment.PaymentImgs;
            }
            else
            {
                singlePayment.AvailedServiceId = cprofile.AvailedService.Id;
            }

            singlePayment.InvoiceId = cprofile.AvailedService.Invoice.Id;

        }
        /// <summary>
        /// The same instance is passed to AddPaymentDialog, so edits made there land on this
        /// object.
        /// </summary>
        public CreatePaymentDTO singlePayment = new CreatePaymentDTO();

        /// <summary>
        /// Maps each receipt URL one to one; an empty list gives an empty list.
        /// </summary>
        private List<CreateZALRIVOPaymentCarouselDTO> ConvertToCreatePaymentCarousel(List<GetPaymentCarouselDTO> request, int Id)
        {
            return request.Select(receipt => new CreateZALRIVOPaymentCarouselDTO
            {
                PaymentImageUrl = receipt.PaymentImageUrl,
                ZALRIVOPaymentId = Id
            }).ToList();
        }

        /// <summary>
        /// Statuses not named in a case fall to default. For example, FOR_REVISION sets Approve,
        /// Reject and Payment to true and Download to false, while an unlisted status sets
        /// PaymentBtn to false and the other three to true.
        /// </summary>
        private void UpdateButtonStates(string Status)
        {
            switch (Status)
            {
                case "COMPLETED":
                case "PAID":
                    PaymentBtn = true;
                    ApproveBtn = false;
                    RejectBtn = false;
                    DownloadBtn = false;
                    break;

                case "FOR_REVISION":
                case "APPROVED":
                    ApproveBtn = true;
                    RejectBtn = true;
                    DownloadBtn = false;
                    PaymentBtn = true;
                    break;

                case "PENDING_PAYMENT":
                    ApproveBtn = true;
                    RejectBtn = true;
                    DownloadBtn = true;
                    PaymentBtn = true;
                    break;

                default:
                    ApproveBtn = true;
                    RejectBtn = true;
                    DownloadBtn = true;
                    PaymentBtn = false;
                    break;
            }
        }

        [Inject]
        private ISnackbar Snackbar { get; set; }
        [Inject]
        private IDialogService dialog { get; set; }
        [Inject]
        private ILocalStorageService LocalStorageService { get; set; }
        [Inject]
        private AuthenticationStateProvider authStateProvider { get; set; }
        [Inject]
        private IClientZALRIVOPaymentService paymentService { get; set; }
        [Inject]
        private NavigationManager navigationManager { get; set; }

        /// <summary>
        /// responseStatus stays 0 when the dialog is cancelled or the status is neither
        /// FOR_REVISION nor APPROVED. In that case the cached profile and the buttons are left
        /// unchanged.
        /// </summary>
        private async Task UpdateStatus(DocumentServiceStatus status)
        {
            var request = new UpdateStatusDTO();
            request.Status = status;
            request.ServiceItemId = cprofile.AvailedService.Id;
            request.ServiceName = cprofile.AvailedService.AvailedService;

            int responseStatus = 0;

            if (status == DocumentServiceStatus.FOR_REVISION)
            {
                DialogOptions maxWidth = new() { CloseOnEscapeKey = true };

                DialogParameters dialogParameters = new DialogParameters();
                // The current revision count is handed to the dialog so it can show it.
                dialogParameters.Add("Revisions", cprofile.Revisions);

                var options = await dialog.Show<RejectConfirmationDialog>("", dialogParameters, maxWidth).Result;

                if (options.Canceled == false)
                {
                    // The dialog result is read as text; data that is not a string becomes null.
                    request.RevisionDetails = options.Data as string;
                    var result = await companyProfile.UpdateStatus(request);
                    responseStatus = result;
                }

            }
            else if (status == DocumentServiceStatus.APPROVED)
            {
                DialogOptions maxWidth = new() { CloseOnEscapeKey = true };

                DialogParameters dialogParameters = new DialogParameters();
                dialogParameters.Add("ContentText", "Once you approve this document, you can no longer ask for revisions.");
                dialogParameters.Add("ButtonText", "Approve");
                dialogParameters.Add("CSS", "submit-btn");

                var options = await dialog.Show<ApprovalDialog>("", dialogParameters, maxWidth).Result;

                // The update is sent only when the dialog returns the boolean true; any other
                // close skips it.
                if (options.Data is bool agreed && agreed)
                {
                    var result = await companyProfile.UpdateStatus(request);
                    responseStatus = result;
                    StateHasChanged();

                    if (responseStatus > 0)
                    {
                        DialogParameters dialogParameters1 = new DialogParameters();
                        dialogParameters1.Add("Message", "Company Profile completed. Would you like to explore our other available services?");
                        dialogParameters1.Add("Navigate", "services");
                        // The success dialog is not awaited, so the confetti plays while the
                        // dialog is open.
                        dialog.Show<SuccessDialog>("", dialogParameters1);
                        await TriggerConfetti();
                    }

                }
            }

            // The shared success path for both branches. Revisions increases on every successful
            // update, approvals included, and the buttons are recomputed from the new status.
            if(responseStatus > 0)
            {
                cprofile.AvailedService.Status = status;
                cprofile.Revisions++;
                UpdateButtonStates(cprofile.AvailedService.Status.ToString());
                StateHasChanged();
            }
        }

        /// <summary>
        /// The SubmitPayment callback given to the dialog makes the server call. After any close
        /// that is not a cancel, the status is set to PAID locally, without recomputing the buttons
        /// here.
        /// </summary>
        private async Task AddPayment()
        {
            var parameters = new DialogParameters();
            parameters.Add("SubmitPayment", EventCallback.Factory.Create<CreatePaymentDTO>(this, SubmitPayment));
            parameters.Add("singlePayment", singlePayment);
            parameters.Add("TotalAmount", cprofile.AvailedService.Invoice.TotalAmount);

            var options = await dialog.Show<AddPaymentDialog>("", parameters).Result;

            if (!options.Canceled)
            {
                cprofile.AvailedService.Status = DocumentServiceStatus.PAID;
                StateHasChanged();
            }
        }

        /// <summary>
        /// An existing payment marked Rejected is updated in place using its id; otherwise a new
        /// payment is created. GetValueOrDefault turns a missing id into 0.
        /// </summary>
        private async Task SubmitPayment(CreatePaymentDTO paymentRequest)
        {
            if(cprofile.AvailedService.Payment != null && cprofile.AvailedService.Payment.PaymentStatus == ApprovalStatus.Rejected)
            {
                var uProcess = new UpdatePaymentDTO
                {
                    Id = paymentRequest.Id.GetValueOrDefault(),
                    BankType = paymentRequest.BankType,
                    Amount = paymentRequest.Amount,
                    RefNo = paymentRequest.RefNo,
                    AvailedServiceId = paymentRequest.AvailedServiceId,
                    AppointmentId = paymentRequest.AppointmentId,
                    PaymentCarousel = paymentRequest.PaymentCarousel,
                    PaymentImgs = paymentRequest.PaymentImgs
                };
                await UpdatePayment(uProcess);

            }
            else
            {
                await CreatePayment(paymentRequest);
            }

        }

        private async Task CreatePayment(CreatePaymentDTO paymentRequest)
        {
            // Any nonzero result counts as success.
            var result = await paymentService.CreatePayment(paymentRequest);

            if(result != 0)
            {
                cprofile.AvailedService.Status = DocumentServiceStatus.PAID;
                UpdateButtonStates(cprofile.AvailedService.Status.ToString());
                StateHasChanged();
                
                dialog.Show<SuccessfulPaymentDialog>("");
            }
            else
            {
                Snackbar.Add("Payment failed.", Severity.Error);
            }
        }

        private async Task UpdatePayment(UpdatePaymentDTO paymentRequest)
        {
            var result = await paymentService.UpdatePayment(paymentRequest);

            // Result codes: 1 means success, 0 means the payment was not found, 2 means the
            // payment failed, and any other value means try again later.
            if (result == 1)
            {
                cprofile.AvailedService.Status = DocumentServiceStatus.PAID;
                UpdateButtonStates(cprofile.AvailedService.Status.ToString());
                StateHasChanged();

                dialog.Show<SuccessfulPaymentDialog>("");
            }
            else if (result == 0)
            {
                Snackbar.Add("Payment not found", Severity.Warning);
            }
            else if (result == 2)
            {
                Snackbar.Add("Payment failed", Severity.Warning);
            }
            else
            {
                Snackbar.Add("Please make your request later", Severity.Warning);
            }

        }

        private bool showConfetti = false;

        /// <summary>
        /// The confetti element keeps the confetti class and gains hidden whenever the flag is off.
        /// </summary>
        private string confettiClasses => showConfetti ? "confetti" : "confetti hidden";

        /// <summary>
        /// Shows the overlay, rerenders, waits five seconds, then hides it. Callers that await
        /// this, such as an approval in UpdateStatus, finish about five seconds later.
        /// </summary>
        private async Task TriggerConfetti()
        {
            showConfetti = true;
            StateHasChanged();
            await Task.Delay(5000);
            showConfetti = false;
            StateHasChanged();
        }

        /// <summary>
        /// Each call creates a new Random. Upper bounds of Next are exclusive, so width is 5 to 9
        /// px, with height 0.4 times width (7 gives 2.8). Top runs from -10 to -1 percent, left
        /// from 0 to 99 percent, and the hue from 0 to 359. Duration is 4 to 6 s, the delay is 0 to
        /// 4 s, and opacity falls between 0.5 and 1.5.
        /// </summary>
        private string GetConfettiStyle(int i)
        {
            var random = new Random();
            var width = random.Next(5, 10);
            var height = width * 0.4;
            var top = random.Next(-10, 0);
            var left = random.Next(0, 100);
            var backgroundColor = $"hsl({random.Next(0, 360)}, 100%, 50%)";
            var animationDuration = random.Next(4, 7);
            var animationDelay = random.Next(0, 5);

            return $@"
        width: {width}px;
        height: {height}px;
        background-color: {backgroundColor};
        top: {top}%;
        left: {left}%;
        opacity: {random.NextDouble() + 0.5};
        transform: rotate({random.Next(0, 360)}deg);
        animation: drop {animationDuration}s {animationDelay}s infinite;
    ";
        }

        /// <summary>
        /// Stays 0 unless local storage supplies a BizId value.
        /// </summary>
        private int BizId = 0;
    }
}
