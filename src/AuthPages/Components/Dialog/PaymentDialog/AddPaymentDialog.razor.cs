/*
 * Collects one payment in a MudBlazor dialog. Selected receipt images are checked, kept in files
 * and shown as base64 previews in PaymentCarousel. Submit then checks the amount against
 * TotalAmount, the reference number and the receipts, and asks for confirmation through
 * ApprovalDialog. After a yes, it uploads the images as multipart content and stores the returned
 * list in singlePayment.PaymentImgs. It then raises SubmitPayment and closes the dialog with
 * Ok(true). The files list links the steps: HandleFilesSelected fills it and ClearFile empties it,
 * while TransferImageToMultiContentForm reads it to build content.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using MudBlazor;
using RaldaTor.AuthPages.Components.Dialog;
using RaldaTor.Services.ClientNest.ClientBlobStorageService;
using RaldaTor.Services.ClientRaldaTor.ClientZALRIVOPaymentServices;
using RaldaTor.Shared.DTOs.ZALRIVOPaymentDTO;
using RaldaTor.Shared.Enum;
using System.Net.Http.Headers;

namespace RaldaTor.AuthPages.Components.Dialog.PaymentDialog
{
    public partial class AddPaymentDialog
    {
        [Inject] IClientBlobStorageService ClientBlobStorageService { get; set; } = default!;
        [Parameter] public EventCallback<CreatePaymentDTO> SubmitPayment { get; set; }
        [Inject] ISnackbar Snackbar { get; set; } = default!;
        [Inject] IClientZALRIVOPaymentService paymentService { get; set; } = default!;
        [Inject] IDialogService DialogService { get; set; } = default!;
        [CascadingParameter] private MudDialogInstance MudDialog { get; set; } = new MudDialogInstance();

        [Parameter] public CreatePaymentDTO singlePayment { get; set; } = default!;

        [Parameter] public float TotalAmount { get; set; }

        private MultipartFormDataContent content = new MultipartFormDataContent();
        private List<IBrowserFile> files = new List<IBrowserFile>();
        /// <summary>
        /// The same 5 MB limit is used by isImageValid and as the cap passed to OpenReadStream, so
        /// only files that pass validation get read.
        /// </summary>
        private long maxFileSize = 1024 * 1024 * 5; // 1024 * 1024 * 5 = 5MB
        /// <summary>
        /// Holds either the image strings of a payment passed in or the data URLs of newly picked
        /// files; ClearFile sets it back to null.
        /// </summary>
        private List<string>? PaymentCarousel { get; set; }
        private bool loadingProgress = true;
        private string CarouselImg { get; set; } = default!;
        public bool isLoading;
        public IBrowserFile FileData = default!;

        private void Cancel() => MudDialog.Cancel();

        protected override void OnInitialized()
        {
            loadingProgress = true;
            // A payment passed in with at least one image starts with those images in the
            // carousel; without a payment, a new empty DTO is created so Submit never reads a null
            // singlePayment.
            if (singlePayment is not null)
            {
                if (singlePayment.PaymentImgs is not null && singlePayment.PaymentImgs.Count > 0)
                {
                    PaymentCarousel = singlePayment.PaymentImgs;
                }

            }
            else
            {
                singlePayment = new CreatePaymentDTO();
            }
            loadingProgress = false;
        }

        public async Task HandleFileDataChanged(IBrowserFile fileData)
        {
            FileData = fileData;
        }

        private void CalculateTotalAmount()
        {
        }

        private async Task Submit()
        {
            isLoading = true;
            // The checks run in order and stop at the first failure, each clearing isLoading
            // first. For example, with TotalAmount 500, an Amount of 0 gets the valid-amount
            // warning, while 450 gets the insufficient-amount warning.
            if (singlePayment.Amount <= 0)
            {
                isLoading = false;
                Snackbar.Add("Please enter a valid amount.", Severity.Warning);
                return;
            }
            if (singlePayment.Amount < TotalAmount)
            {
                isLoading = false;
                Snackbar.Add("Insufficient payment amount.", Severity.Warning);
                return;
            }
            if (string.IsNullOrEmpty(singlePayment.RefNo))
            {
                isLoading = false;
                StateHasChanged();
                Snackbar.Add("Ref No. is required.", Severity.Warning);
                return;
            }

            // Builds a fresh form from the current files on every attempt, so files picked after
            // an earlier failed attempt are the ones that get uploaded.
            TransferImageToMultiContentForm();

            if (files.Count == 0)
            {
                isLoading = false;
                StateHasChanged();
                Snackbar.Add("Receipt is required.", Severity.Warning);
                return;
            }


            var parameters = new DialogParameters();
            parameters.Add("ContentText", $"Are you sure you want add this payment?");
            parameters.Add("ButtonText", $"Yes");
            parameters.Add("Color", Color.Success);
            var dialog = DialogService.Show<ApprovalDialog>("Confirmation", parameters);
            var result = await dialog.Result;
            // Only an explicit true from the confirmation dialog goes ahead; a cancel or any other
            // result just clears isLoading.
            if (result.Data is bool confirm && confirm)
            {
                isLoading = true;
                var uploaded = await ClientBlobStorageService.UploadPaymentCarousel(content);
                // The uploaded result replaces any PaymentImgs the payment arrived with; it does
                // not add to them.
                singlePayment.PaymentImgs = uploaded;
                await SubmitPayment.InvokeAsync(singlePayment);
                MudDialog.Close(DialogResult.Ok(true));
                isLoading = false;
            }
            else isLoading = false;
        }

        private void TransferImageToMultiContentForm()
        {
            content = new MultipartFormDataContent();
            foreach (var file in files)
            {
                var imageContent = new StreamContent(file.OpenReadStream(maxFileSize));
                imageContent.Headers.ContentType = new MediaTypeHeaderValue(file.ContentType);
                // Each image goes into the form under the files field, with its own content type
                // and original file name.
                content.Add(content: imageContent, "\"files\"", file.Name);
            }
        }

        /// <summary>
        /// Accepts only the jpeg, png and jpg content types at up to maxFileSize; on failure it
        /// shows an error snackbar and returns false.
        /// </summary>
        private bool isImageValid(IBrowserFile file)
        {
            if (file.ContentType != "image/jpeg" && file.ContentType != "image/png" && file.ContentType != "image/jpg")
            {
                Snackbar.Add("Please upload a valid image.", Severity.Error);
                return false;
            }

            if (file.Size > maxFileSize)
            {
                Snackbar.Add("The uploaded image is too large.", Severity.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each new selection replaces the earlier files and previews. Invalid files are skipped
        /// with a message, while the valid ones are still added.
        /// </summary>
        private async Task HandleFilesSelected(IReadOnlyList<IBrowserFile> selectedFiles)
        {
            files.Clear();
            PaymentCarousel = new List<string>();
            foreach (var selectedFile in selectedFiles)
            {
                if (!isImageValid(selectedFile))
                {
                    continue;
                }
                files.Add(selectedFile);
                var imageFormat = $"img/png";
                // The buffer length matches the reported size, which validation has already kept
                // within 5 MB, so ReadExactlyAsync fills it completely.
                var buffer = new byte[selectedFile.Size];
                await selectedFile.OpenReadStream(maxFileSize).ReadExactlyAsync(buffer);
                var imageUrl = $"data:{imageFormat};base64,{Convert.ToBase64String(buffer)}";
                Console.WriteLine(imageUrl);
                // After the loop, CarouselImg holds the last valid image that was read.
                CarouselImg = imageUrl;
                PaymentCarousel.Add(imageUrl);
                StateHasChanged();
            }
        }

        private void ClearFile()
        {
            files.Clear();
            PaymentCarousel = null;
        }
    }
}
