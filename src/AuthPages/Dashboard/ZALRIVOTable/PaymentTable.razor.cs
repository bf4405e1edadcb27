/*
 * Loads the client's payment counts and first page on start, then reloads the page whenever the
 * search text, page index or page size changes. Every reload goes through one shared
 * GetZALRIVOPaginatedDTO. Its SearchValue stays set after a search, so later paging keeps calling
 * SearchPayment until the text is cleared. SetPage copies each response's total and rows into the
 * fields the table binds to.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using MudBlazor;
using RaldaTor.AuthPages.Components.Dialog.PaymentDialog;
using RaldaTor.Client.Response;
using RaldaTor.Services.ClientRaldaTor.ClientZALRIVOPaymentServices;
using RaldaTor.Shared.DTOs.ZALRIVOPaymentDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;
using RaldaTor.Shared.Response;

namespace RaldaTor.AuthPages.Dashboard.ZALRIVOTable;

/// <summary>
/// The client's payments for the selected business (ClientNav's Payment > Manage): counts by
/// status, the paged and searchable list, and each payment's details and receipts.
/// </summary>
[Route("/zalrivo-payment")]
public partial class PaymentTable
{
    [Inject] IJSRuntime JavaScript { get; set; }
    [Inject] IClientZALRIVOPaymentService paymentService { get; set; }
    [Inject] IDialogService DialogService { get; set; }

    private int RowsPerPage { get; set; } = 10;
    /// <summary>
    /// Starts with Skip and Take at 0; the handlers below overwrite both before each reload.
    /// </summary>
    private GetZALRIVOPaginatedDTO Paginated = new GetZALRIVOPaginatedDTO();
    private List<GetAllPaymentsDTO> payments { get; set; } = new List<GetAllPaymentsDTO>();
    private PaginatedCountsResponse PaginatedCounts = new PaginatedCountsResponse();
    /// <summary>
    /// loadingProgress covers only the first load; tableLoading is raised again around each reload.
    /// </summary>
    private bool loadingProgress = true;
    private bool tableLoading = true;
    private int TotalItems { get; set; }

    private List<BreadcrumbItem> _items =
            [
                new BreadcrumbItem("Payments", href: "#", disabled: true),
                new BreadcrumbItem("Manage", href: "/zalrivo-payment", disabled: false)
            ];

    protected override async Task OnInitializedAsync()
    {
        loadingProgress = true;
        tableLoading = true;

        // The service puts the stored business id in the request itself.
        PaginatedCounts = await paymentService.GetZALRIVOPaymentCounts() ?? new PaginatedCountsResponse();
        SetPage(await paymentService.GetAllPayments(Paginated));

        // Runs the page's TablePaginate script after the first data has arrived.
        await JavaScript.InvokeVoidAsync("TablePaginate");

        loadingProgress = false;
        tableLoading = false;
    }

    private void SetPage(PaginatedTableResponse<GetAllPaymentsDTO> response)
    {
        TotalItems = response.Count;
        payments = response.ResponseData;
    }

    private async Task HandleRowsPerPageChangedInRazor(TableStates state)
    {
        // Stored so that a later search asks for the same page size.
        RowsPerPage = state.PageSize;
        await HandlePaginatedBtn(state);
    }

    private async Task HandleSearchTextValue(string textValue)
    {
        tableLoading = true;
        // A new search always starts from the first page; blank or whitespace text goes to the
        // plain list call instead.
        Paginated.Skip = 0;
        Paginated.Take = RowsPerPage;
        Paginated.SearchValue = textValue;
        SetPage(string.IsNullOrWhiteSpace(textValue)
            ? await paymentService.GetAllPayments(Paginated)
            : await paymentService.SearchPayment(Paginated));
        tableLoading = false;
    }

    private async Task HandlePaginatedBtn(TableStates state)
    {
        tableLoading = true;
        // The page index is zero-based: index 2 with 10 rows gives Skip 20 and Take 10.
        Paginated.Skip = state.Page * state.PageSize;
        Paginated.Take = state.PageSize;
        SetPage(string.IsNullOrWhiteSpace(Paginated.SearchValue)
            ? await paymentService.GetAllPayments(Paginated)
            : await paymentService.SearchPayment(Paginated));
        tableLoading = false;
    }

    private void ShowDetails(GetAllPaymentsDTO payment)
    {
        var parameters = new DialogParameters { { "payment", payment } };
        DialogService.Show<ViewPaymentDetailsDialog>("", parameters, new DialogOptions { MaxWidth = MaxWidth.Medium, CloseButton = true });
    }

    private void ShowReceipt(GetAllPaymentsDTO payment)
    {
        // The receipt dialog receives the payment under the parameter name order.
        var parameters = new DialogParameters { { "order", payment } };
        DialogService.Show<ViewPayment>("", parameters, new DialogOptions { MaxWidth = MaxWidth.Medium, CloseButton = true });
    }
}
