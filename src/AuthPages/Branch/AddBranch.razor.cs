/*
 * Creates a branch for a given user after a confirmation prompt. HandleSubmit shows an
 * ApprovalDialog, and only a true answer sends CreateBranchDTO with userId to the branch service.
 * After that call finishes, it resets the form model and closes the host dialog through the
 * cascaded MudDialog instance.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using RaldaTor.AuthPages.Components.Dialog;
using RaldaTor.Services.ClientNest.ClientBranchService;
using RaldaTor.Shared.DTOs.AuthDTO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace RaldaTor.AuthPages.Branch
{
    [Authorize]
    public partial class AddBranch :ComponentBase
    {
        [Parameter]
        public CreateBranchDTO CreateBranchDTO { get; set; } = new CreateBranchDTO();

        [Parameter]
        public Guid userId { get; set; }

        public bool isLoading = false;
        public bool loadingProgress = false;

        private void Cancel()
        {
            MudDialog.Cancel();
        }

        

        private async Task HandleSubmit()
        {
            var dialogResult = await DialogService.Show<ApprovalDialog>(
            "Confirmation",
            new DialogParameters
            {
                { "ContentText", $"Are you sure you want add this branch?" },
                { "ButtonText", $"Yes" },
                { "Color", Color.Success }
            }
            ).Result;

            // Data is read as a nullable bool, so missing or non-bool data gives null, which fails
            // the check below and adds nothing.
            var result = dialogResult.Data as bool?;

            if (result == true)
            {
                isLoading = true;
                await ClientBranchService.AddMoreFranchiseBranch(userId, CreateBranchDTO);

                // A fresh DTO clears the bound form values once the service call has finished.
                CreateBranchDTO = new CreateBranchDTO();
                isLoading = true;
                Cancel();
            }
        }

        [Inject] private IDialogService DialogService { get; set; }
        [Inject] private ISnackbar Snackbar { get; set; }
        [Inject] private IClientBranchService ClientBranchService { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// MudBlazor supplies this when the component is shown inside a dialog, and Cancel closes
        /// the dialog through it.
        /// </summary>
        [CascadingParameter]
        private MudDialogInstance MudDialog { get; set; } = new MudDialogInstance();
    }
}
