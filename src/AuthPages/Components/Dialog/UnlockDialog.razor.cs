/*
 * Dialog that explains why a document is locked, picking its text from the status of the availed
 * service passed in. On each parameter set, a Pending status sets the pending flag, and while the
 * flag is set the payment-pending message is shown; otherwise the unlock explanation is shown.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;
using static RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.ZALRIVOServiceDTO;
using RaldaTor.AuthPages.Components;
using static MudBlazor.CategoryTypes;
using RaldaTor.Shared.Enum;

namespace RaldaTor.AuthPages.Components.Dialog;

public partial class UnlockDialog
{
    [Inject] IDialogService dialog { get; set; }

    private GetCProfileDTO CprofileDTO { get; set; } = new GetCProfileDTO();
    [Parameter] public GetAvailedServicesDTO AvailedService { get; set; } = new();
    [Parameter] public GetCProfileDTO DTO {get; set;}
    [Parameter] public GetZALRIVOServiceOutput ZALRIVOServiceOutput {get; set;}
    [Parameter] public EventCallback Function {get; set;}

    private GetZALRIVOServiceOutput ServiceDTO = new GetZALRIVOServiceOutput();
   
    private string UnlockText = string.Empty;
    private bool isPending = false;

    protected override async Task OnParametersSetAsync()
    {
       // The flag is only ever set to true here, so once a Pending status has been seen, the
       // pending text stays even if later parameters carry another status.
       if(AvailedService.Status == DocumentServiceStatus.Pending)
       {
            isPending = true;
       }

       if(isPending == true)
       {
            UnlockText = "Your payment is currently pending approval. Please be patient as we process your request.";
       }
       else
       {
            UnlockText = "You need to unlock this document to access its full content. Once unlocked, you can view, ask for revision, approve, or download the document.";
       }
    }

}
