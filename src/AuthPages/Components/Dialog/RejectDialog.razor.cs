/*
 * Yes/no confirmation dialog whose caller supplies the text, button label and colour; Submit
 * closes with the given flag as an Ok result, and Cancel closes as cancelled.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace RaldaTor.AuthPages.Components.Dialog;

public partial class RejectDialog
{
    [CascadingParameter] private MudDialogInstance MudDialog { get; set; } = new MudDialogInstance();

    [Parameter] public string ContentText { get; set; } = string.Empty;
    [Parameter] public string ButtonText { get; set; } = string.Empty;
    [Parameter] public Color Color { get; set; }

    private void Submit(bool confirmed)
    {
        MudDialog.Close(DialogResult.Ok(confirmed));
    }

    private void Cancel() => MudDialog.Cancel();
}
