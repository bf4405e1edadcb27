/*
 * Loads a business's availed services into a paged, searchable table and routes each row's actions
 * to order pages or invoice dialogs. Initialization reads the business id from local storage into
 * one shared Paginated query object. Every later page, page-size, search and reload handler
 * changes that object and sends it again. Whether a handler calls the search endpoint or the plain
 * listing depends on TextValue, which only the search handler sets. Each handler puts the returned
 * rows and count in place, sets tableLoading around the call and asks for a re-render.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using MudBlazor;
using RaldaTor.AuthPages.Components;
using RaldaTor.AuthPages.Components.Dialog.InvoiceDialog;
using RaldaTor.AuthPages.Components.Loading;
using RaldaTor.Client.Response;
using RaldaTor.Services.ClientNest.ClientPurchaseOrderService;
using RaldaTor.Services.ClientRaldaTor.ClientAvailedServiceServices;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;
using RaldaTor.Shared.Enum;
using RaldaTor.Shared.Response;

namespace RaldaTor.AuthPages.Dashboard.ZALRIVOTable;

[Route("/service-table")]
public partial class AvailedServices
{
    //Inject
    
    [Inject]
    ILocalStorageService _localStorageService { get; set; }

    [Inject]
    IJSRuntime JavaScript { get; set; }
    
    [Inject]
    IClientAvailedServicesService availedServicesService { get; set; }

    [Inject] 
    IDialogService DialogService { get; set; }
    
    [Inject] 
    IClientPurchaseOrderService ClientPurchaseOrderService { get; set; }
    
    [Inject]
    NavigationManager NavigationManager { get; set; }

    /// <summary>
    /// Starting page size. It sets the first request's Take, page-size changes overwrite it, and it
    /// is restored when the search box is cleared.
    /// </summary>
    private int RowsPerPage { get; set; } = 10;
    
    public string TextValue { get; set; } = string.Empty;
    
    /// <summary>
    /// Query state shared by all loads. BizId is set once at initialization and kept for every
    /// later request, while Skip, Take and SearchValue change per handler.
    /// </summary>
    private GetZALRIVOPaginatedDTO Paginated = new GetZALRIVOPaginatedDTO();
    
    private List<GetAvailedServicesDTO> availedServices { get; set; } = new List<GetAvailedServicesDTO>();
   
    private PaginatedCountsResponse PaginatedCounts = new PaginatedCountsResponse();
    
    /// <summary>
    /// Only initialization clears loadingProgress, while tableLoading is toggled around every table
    /// reload.
    /// </summary>
    private bool loadingProgress = true;
    private bool tableLoading = true;
    
    private int TotalItems { get; set; }
    
    private IDialogReference loadingDialog;
    
    private List<BreadcrumbItem> _items =
            [
                new BreadcrumbItem("Availed Services", href: "#", disabled: true),
                new BreadcrumbItem("Manage", href: "/service-table", disabled: false)
            ];

    protected override async Task OnInitializedAsync()
    {
        loadingProgress = true;
        tableLoading = true;
        
        // int.Parse throws when nothing numeric is stored under this key, which ends
        // initialization before any data is requested.
        var Bid = await _localStorageService.GetItemAsync<string>("BizId");
        Paginated.BizId = (int.Parse(Bid));
        Paginated.Take = RowsPerPage;
        
        var response = await availedServicesService.GetAllASPaginated(Paginated);
        TotalItems = response.Count;
        availedServices = response.ResponseData;
        
        // The script function runs only after the first page of rows has been assigned.
        await JavaScript.InvokeVoidAsync("TablePaginate");
        
        loadingProgress = false;
        tableLoading = false;
    }

    private void ShowOrder(string ServiceName, ServiceType? serviceType, int AvailedId)
    {
        // The name check is exact and case-sensitive, and it is tested before the service type.
        // For example, a Retainers row named "Audit" goes to Availed-Services/Audit, while a row
        // of another type named "Audit" with id 7 goes to Availed-Services/7/Audit.
        if (ServiceName.Equals("Company Profile")) NavigationManager.NavigateTo("company-profile");
        else if (serviceType == ServiceType.Retainers) NavigationManager.NavigateTo($"Availed-Services/{ServiceName}");
        else NavigationManager.NavigateTo($"Availed-Services/{AvailedId}/{ServiceName}");
    }

    private void ShowInvoice(GetAvailedServicesDTO availed)
    {
        
    // The dialog's result is not awaited, so nothing runs when it closes.
    DialogOptions maxWidth = new() { MaxWidth = MaxWidth.ExtraLarge, CloseButton = true };
        
    DialogParameters parameters = new DialogParameters();
    parameters.Add("getInvoice", availed.Invoice);
    var dialog = DialogService.Show<InvoicePDFDialog>("", parameters, maxWidth);

    }
    
    private async Task DownloadInvoicePDF(GetAvailedServicesDTO availed)
    {
        // The loading dialog opens before the invoice dialog and is closed once that dialog
        // returns, whether or not it was canceled.
        ShowLoading();
        DialogParameters parameters = new DialogParameters();
        parameters.Add("getInvoice", availed.Invoice);
        parameters.Add("isDownload", true);
        // This is the same dialog as ShowInvoice, but with isDownload set to true and default
        // dialog options.
        var dialog = DialogService.Show<InvoicePDFDialog>("", parameters);
        var result = await dialog.Result;

        CloseLoading();
       
    }

    private void ShowLoading()
    {
        // With backdrop clicks and the close button turned off, the user cannot dismiss the
        // loading dialog; only CloseLoading closes it.
        DialogOptions maxWidth = new() { BackdropClick = false, CloseButton = false };
        DialogParameters parameters = new DialogParameters();
        parameters.Add("ContentText", "Downloading...");
        // The reference is kept so that CloseLoading can dismiss this dialog later.
        loadingDialog =  DialogService.Show<LoadingAnimation>("", parameters, maxWidth);
    }
    
    private void CloseLoading()
    {
        // Does nothing if no loading dialog has been shown yet.
        loadingDialog?.Close();
    }
    
    // TABLE EVENTS

    private async void HandleRowsPerPageChangedInRazor(TableStates state)
    {
        tableLoading = true;
        RowsPerPage = state.PageSize;
        
        // The offset is the page times the page size. For example, page 2 at 10 rows gives Skip 20
        // and Take 10.
        Paginated.Skip = state.Page * state.PageSize;
        Paginated.Take = state.PageSize;
        
        // While TextValue is non-blank, paging stays within search results, using the SearchValue
        // still held in Paginated.
        var av = string.IsNullOrWhiteSpace(TextValue)
            ? await availedServicesService.GetAllASPaginated(Paginated)
            : await availedServicesService.SearchAvailedService(Paginated);
        TotalItems = av.Count;
        availedServices = av.ResponseData;
        
        tableLoading = false;
        StateHasChanged();
    }
    
    private async void HandleSearchTextValue(string textValue)
    {
        TextValue = textValue;
        if (!string.IsNullOrWhiteSpace(textValue))
        {
            tableLoading = true;
            
            // The search starts from the first page and reuses the current Take and BizId held in Paginated.
            Paginated.Skip = 0;
            Paginated.SearchValue = textValue;
            var response = await availedServicesService.SearchAvailedService(Paginated);
            TotalItems = response.Count;
            availedServices = response.ResponseData;
            
            tableLoading = false;
            StateHasChanged();
        }
        else
        {
            // Clearing the search returns to the first page of the unfiltered listing at
            // RowsPerPage.
            tableLoading = true;
            Paginated.Skip = 0;
            Paginated.Take = RowsPerPage;
            
            var response = await availedServicesService.GetAllASPaginated(Paginated);
            TotalItems = response.Count;
            availedServices = response.ResponseData;
            
            tableLoading = false;
            StateHasChanged();
        }
        
    }
    
    private async void HandlePaginatedBtn(TableStates state)
    {
        tableLoading = true;

        // Uses the same offset rule and endpoint choice as the page-size handler, but RowsPerPage
        // is not updated here.
        Paginated.Skip = state.Page * state.PageSize;
        Paginated.Take = state.PageSize;
        
        var response = string.IsNullOrWhiteSpace(TextValue)
            ? await availedServicesService.GetAllASPaginated(Paginated)
            : await availedServicesService.SearchAvailedService(Paginated);
        TotalItems = response.Count;
        availedServices = response.ResponseData;
        
        tableLoading = false;
        StateHasChanged();
    }

    private async Task ChangeSelectedStatus(ApprovalStatus? status)
    {
        // Reloads through the plain listing with whatever Skip, Take and SearchValue Paginated
        // currently holds, without toggling tableLoading.
        var response = await availedServicesService.GetAllASPaginated(Paginated);
        TotalItems = response.Count;
        availedServices = response.ResponseData;
        StateHasChanged();
    }
    
}
