/*
 * Holds state for the business details form. HandleFileDataChanged keeps the picked browser file,
 * and UpdateBizImage later uploads it to blob storage and writes the returned URL into
 * CompanyImage on the DTO parameter. Nothing is uploaded when a file is picked; the upload runs
 * only when a caller invokes UpdateBizImage.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using MudBlazor;
using RaldaTor.Services.ClientNest.ClientBlobStorageService;
using RaldaTor.Shared.DTOs.BizDTO;
using System.Threading.Tasks;
using RaldaTor.Services.ClientBusinessService;

namespace RaldaTor.AuthPages.Components.Dialog.ServiceDialog
{
    public partial class BizDetailsForm
    {
        [Inject] ISnackbar snackbar { get; set; }
        [Inject] NavigationManager NavigationManager { get; set; }
        [Inject] IClientBusinessServices ClientBusinessService { get; set; }
        [Inject] IClientBlobStorageService ClientBlobStorageService { get; set; }
        [Inject] IDialogService dialog { get; set; }
        [CascadingParameter] MudDialogInstance MudDialog { get; set; } = new MudDialogInstance();
        [Parameter] public RegisterBizDTO DTO { get; set; } = new RegisterBizDTO();

        public IBrowserFile FileData { get; set; }

        public async Task UpdateBizImage()
        {
            // With no file picked, CompanyImage keeps whatever value it already had.
            if (FileData != null)
            {
                string imageUrl = await ClientBlobStorageService.UploadCompanyImage(FileData);

                // A null or empty URL from the upload leaves the previous CompanyImage in place.
                if (!string.IsNullOrEmpty(imageUrl))
                {
                    DTO.CompanyImage = imageUrl;
                }
            }
        }
        private async Task SetImageUrl(string imageUrl)
        {
            DTO.CompanyImage = imageUrl;
        }

        public async Task HandleFileDataChanged(IBrowserFile fileData)
        {
            // Only the reference is kept, so picking a new file before submit replaces the earlier
            // one, and only the latest file is uploaded.
            FileData = fileData;
        }
    }
}
