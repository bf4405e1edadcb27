/*
 * Dialog that collects revision text and hands it back through the cascading MudBlazor dialog
 * instance as an Ok result, or cancels with none. On each parameter set it works out the free
 * revisions left and swaps the prompt once none remain.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;

namespace RaldaTor.AuthPages.Components.Dialog
{
    public partial class RejectConfirmationDialog
    {
        [CascadingParameter] 
        private MudDialogInstance MudDialog { get; set; } = new MudDialogInstance();
        [Parameter]
        public int Revisions { get; set; }

        [Parameter] 
        public string RevisionDetails { get; set; } = string.Empty;

        public int RevisionLeft = 2;
        private string prompt = $"Hi there! Please let us know what changes or additions you would like to make to your availed service.";
        private void Submit()
        {
            MudDialog.Close(DialogResult.Ok(RevisionDetails));
        }

        private void Cancel() => MudDialog.Cancel();

         protected override async Task OnParametersSetAsync()
        {
            // Two free revisions: Revisions 1 leaves 1, while Revisions 3 gives -1, which the <= 0
            // check still catches.
            RevisionLeft = 2 - Revisions;

            if(RevisionLeft <= 0)
            {
                prompt = $"Oops! You've reached the limit of your free revisions.";
            }
        }

        private void ActionNothing()
        {
            
        }
    }
}
