/*
 * Dialog that shows an optional message and, when clicked, either goes to a given route or just
 * closes itself.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using MudBlazor;

namespace RaldaTor.AuthPages.Components.Dialog;


public partial class SuccessDialog
{
    
    [Inject]
    NavigationManager NavigationManager { get; set; }

    [Inject]
    AuthenticationStateProvider AuthStateProvider { get; set; }

    [Parameter]
    public string? Message { get; set; }

    [Parameter]
    public string? Navigate { get; set; }

    [CascadingParameter]
    public MudDialogInstance MudDialog {get; set;} = new MudDialogInstance();




    public void OnClickEvent()
    {
        
        // When a route is given, only navigation happens and Close is not called; a null route
        // just closes the dialog.
        if(Navigate != null)
        {   
            NavigationManager.NavigateTo(Navigate, forceLoad :false, replace: false);
        }
        else
        {
            MudDialog.Close();
        }

    }

}
