/*
 * Dialog body for entering one petty cash record: it checks the amount and closes the dialog with
 * the record as its result, which the list page then saves.
 */
using Microsoft.AspNetCore.Components;
using RaldaTor.Utilities;
using MudBlazor;
using RaldaTor.Shared.DTOs.PettyCashDTO;
using RaldaTor.Services.ClientNest.ClientPettyCashService;

namespace RaldaTor.AuthPages.PettyCash
{
    public partial class SinglePettyCash
    {
        [Inject] private ModifiedSnackBar ModifiedSnackBar {get; set;}

        [Inject] private IClientPettyCashService ClientPettyCashService {get; set;}
        [CascadingParameter] MudDialogInstance MudDialog { get; set; } = new MudDialogInstance();

        [Parameter] public CreatePettyCash createPettyCash { get; set;} = new CreatePettyCash();
        public bool isLoading;

        private void Cancel() => MudDialog.Cancel();

        private async Task HandleSubmit()
        {   
            // Zero or negative amounts show a warning and keep the dialog open with nothing
            // returned.
            if(createPettyCash.Amount <= 0)
            {
                ModifiedSnackBar.ShowMessage("Amount is required.", Severity.Warning);
                return;
            }

            MudDialog.Close(DialogResult.Ok(createPettyCash));
        }
    }
}
