/*
 * Supports a dialog that shows a purchase order's payment. On initialization it fetches the
 * payment for poId through the injected payment service and copies each carousel entry's image URL
 * into imgs for display. It clears loadingProgress once the fetch finishes.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.SignalR.Client;
using MudBlazor;
using RaldaTor.AuthPages.Components.Header;
using RaldaTor.AuthPages.Components.Skeleton;
using RaldaTor.Layout;
using RaldaTor.Services.ClientNest.ClientPOPaymentService;
using RaldaTor.Shared.DTOs.PaymentCycleDTO.POPaymentDTO;
using RaldaTor.Shared.Enum;

namespace RaldaTor.AuthPages.POPayment;

public partial class ViewPayment
{
    [CascadingParameter] MudDialogInstance MudDialog { get; set; } = new MudDialogInstance();
    string PaymentImage = string.Empty;
    GetPOPaymentDTO order = new();
    bool loadingProgress = true;
    [Parameter] public int poId { get; set; }
    [Inject]
    private IClientPOPaymentService ClientPOPaymentService { get; set; } = null!;
    [Inject]
    private NavigationManager NavigationManager { get; set; }


    private List<string> imgs = new();
    void Cancel() => MudDialog.Cancel();



    protected override async Task OnInitializedAsync()
    {
        loadingProgress = true;
        order = await ClientPOPaymentService.GetPaymentDetails(poId);

        // A null result leaves imgs empty, but the loading flag is still cleared.
        if (order != null)
        {
            foreach (var item in order.PaymentCarousels)
            {
                imgs.Add(item.ImageURL);
            }
        }

        // This line runs only if the fetch doesn't throw. If it throws, loadingProgress stays
        // true.
        loadingProgress = false;
    }
}
