/*
 * Dialog content that turns a numeric response code into a page number, passes it to the parent
 * through the SetPage callback and then closes its MudBlazor dialog.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;
using System.Net.Http.Json;
using System.Security.Claims;
using Microsoft.AspNetCore.Components.Forms;
using RaldaTor.Services.ClientRaldaTor;

namespace RaldaTor.AuthPages.Components.Dialog.ServiceDialog;

public partial class ServiceResponseDialog: ComponentBase
{
    [Parameter] public EventCallback<int> SetPage { get; set; }
    [Inject] IDialogService dialog { get; set; }
    [Inject] NavigationManager navigationManager { get; set; }
    [Inject] IClientCompanyProfileService companyProfileService { get; set; }

    [CascadingParameter] private MudDialogInstance MudDialog { get; set; } = new MudDialogInstance();

    [Parameter] public string Service { get; set; } = string.Empty;
    [Parameter] public int Response { get; set; }
    public CProfileDialog CProfileDialogRef = new CProfileDialog();
    public BizPlanDialog BizPlanDialogRef = new BizPlanDialog();


    public void Navigate()
    {
        int Page = 1;

        // Response 3 gives page 2, 4 or 8 give page 1, and any other value, including the default
        // 0, gives page 20.
        if(Response == 3)
        {
            Page = 2;
        }
        else if(Response == 4 || Response == 8)
        {
            Page = 1;
        }
        else
        {
            Page = 20;
        }
        // The page goes to the parent before the dialog closes.
        SetPage.InvokeAsync(Page);
        MudDialog.Close();
    }
}
