/*
 * Submits the add-business dialog. It first has the child BizDetailsForm upload any chosen image,
 * then passes UserBiz to the business service to create the business. On success it shows a
 * success snackbar, stores the returned business locally and navigates to the dashboard. A null
 * result shows an error snackbar instead and keeps the dialog open.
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
    public partial class AddBizDialog
    {
        [Inject] ISnackbar snackbar { get; set; }
        [Inject] NavigationManager NavigationManager { get; set; }
        [Inject] IClientBusinessServices ClientBusinessService { get; set; }
        [Inject] IClientBlobStorageService ClientBlobStorageService { get; set; }
        [Inject] IDialogService dialog { get; set; }
        [CascadingParameter] MudDialogInstance MudDialog { get; set; } = new MudDialogInstance();
        public RegisterBizDTO UserBiz { get; set; } = new RegisterBizDTO();
        private BizDetailsForm BizDetailsFormRef;

        public IBrowserFile FileData { get; set; }

        private async Task HandleSubmit()
        {
            // This is awaited before CreateBiz so the upload has finished, and any image URL the
            // form wrote into its DTO is in place, before the business is saved.
            await BizDetailsFormRef.UpdateBizImage();

            var bizvar = await ClientBusinessService.CreateBiz(UserBiz);

            // A null return is the only failure signal checked here.
            if (bizvar is not null)
            {
                snackbar.Add("Business added successfully!", Severity.Success);
                // The business is stored locally only after the create call succeeds, and before
                // navigation leaves the dialog.
                await ClientBusinessService.AddBizLocal(bizvar);
                NavigationManager.NavigateTo("dashboard");
            }
            else
            {
                snackbar.Add("Please add business details.", Severity.Error);
            }
        }
    }
}
