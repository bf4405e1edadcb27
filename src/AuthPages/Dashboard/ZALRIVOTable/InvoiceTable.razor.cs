/*
 * Renders a routed invoice list page by building its render tree by hand: a skeleton while the
 * first load runs, then a title, breadcrumbs and a PaginatedTable showing the current page of
 * invoices. On initialization it fetches the first page with the default request and calls the
 * "TablePaginate" JavaScript function. The table's paging, page-size and search callbacks all
 * change the one shared Paginated request. Each then calls the plain listing or the search
 * service, depending on whether TextValue holds text, replaces currentInvoices and TotalItems, and
 * re-renders. tableLoading is raised before each request, lowered after it, and passed down to the
 * table.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MudBlazor;
using RaldaTor.AuthPages.Components.Buttons;
using RaldaTor.AuthPages.Components.MudChip;
using RaldaTor.AuthPages.Components.Skeleton;
using RaldaTor.AuthPages.Components.Table;
using RaldaTor.Client.Response;
using RaldaTor.Services.ClientRaldaTor.ClientZALRIVOInvoiceServices;
using RaldaTor.Shared.DTOs.AppoinmentDTO;
using RaldaTor.Shared.DTOs.ZALRIVOInvoiceDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;
using RaldaTor.Shared.Enum;
using RaldaTor.Shared.Response;

namespace RaldaTor.AuthPages.Dashboard.ZALRIVOTable;

[Route("/invoice-table")]
public class InvoiceTable : ComponentBase
{
    [Inject] private ISnackbar Snackbar { get; set; } = null!;

    [Inject] private IJSRuntime JavaScript { get; set; } = null!;

    [Inject] private IDialogService DialogService { get; set; } = null!;

    [Inject] private IClientZALRIVOInvoiceService invoiceService { get; set; } = null!;

    [Inject] private NavigationManager NavigationManager { get; set; } = null!;

    /// <summary>
    /// Holds the last page size from a paging event, so clearing a search can restore Take to it.
    /// </summary>
    private int RowsPerPage { get; set; } = 10;
    /// <summary>
    /// The last search text; while it is non-blank, paging and page-size changes go to
    /// SearchInvoice instead of the full listing.
    /// </summary>
    public string TextValue { get; set; } = string.Empty;

    /// <summary>
    /// One request object reused by every fetch; handlers overwrite Skip, Take and SearchValue in
    /// place, so values set by one event carry into the next request.
    /// </summary>
    private GetZALRIVOPaginatedDTO Paginated = new GetZALRIVOPaginatedDTO();

    private List<GetAllZALRIVOInvoiceDTO> currentInvoices { get; set; } = new List<GetAllZALRIVOInvoiceDTO>();

    private PaginatedCountsResponse PaginatedCounts = new PaginatedCountsResponse();

    /// <summary>
    /// Gates the whole page; only OnInitializedAsync clears it, so later fetches show the table's
    /// own loading state instead of the skeleton.
    /// </summary>
    private bool loadingProgress = true;
    private bool tableLoading = true;

    private GetAppointmentDTO RequestedAppointment { get; set; } = new GetAppointmentDTO();

    public int appointmentId;

    private List<BreadcrumbItem> _items = new List<BreadcrumbItem>
    {
        new BreadcrumbItem("Invoice", href: "#", disabled: true),
        new BreadcrumbItem("Manage", href: "/invoice-table")
    };

    private int TotalItems { get; set; }

    private const string ViewInvoiceIcon =
        "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M19.5 3.5L18 2l-1.5 1.5L15 2l-1.5 1.5L12 2l-1.5 1.5L9 2 7.5 3.5 6 2 4.5 3.5 3 2v20l1.5-1.5L6 22l1.5-1.5L9 22l1.5-1.5L12 22l1.5-1.5L15 22l1.5-1.5L18 22l1.5-1.5L21 22V2l-1.5 1.5zM19 19.09H5V4.91h14v14.18zM6 15h12v2H6zm0-4h12v2H6zm0-4h12v2H6z\"/>";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The style block is emitted before the loading check, so it is present in both the
        // skeleton and the table render.
        builder.AddMarkupContent(0, "<style>\n    .tbl-parent td {\n        vertical-align: middle;\n    }\n</style>");

        if (loadingProgress)
        {
            builder.OpenComponent<TableSkeletonLoading>(1);
            builder.CloseComponent();
            // Returning here renders nothing but the skeleton until the first load finishes.
            return;
        }

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "Class", "pa-sm-10 pa-5");

        builder.OpenComponent<MudText>(4);
        builder.AddComponentParameter(5, "Typo", Typo.h4);
        builder.AddComponentParameter(6, "ChildContent", (RenderFragment)(title => title.AddContent(7, "INVOICE")));
        builder.CloseComponent();

        builder.OpenComponent<MudBreadcrumbs>(8);
        builder.AddComponentParameter(9, "Items", _items);
        builder.AddComponentParameter(10, "Class", "ml-n2");
        builder.CloseComponent();

        // Sequence numbers are fixed constants per call site, which Blazor's diffing relies on to
        // match elements between renders.
        builder.OpenComponent<PaginatedTable<GetAllZALRIVOInvoiceDTO>>(12);
        builder.AddComponentParameter(13, "RowsPerPageChanged", EventCallback.Factory.Create<TableStates>(this, HandleRowsPerPageChangedInRazor));
        builder.AddComponentParameter(14, "SearchBar", EventCallback.Factory.Create<string>(this, HandleSearchTextValue));
        builder.AddComponentParameter(15, "Paginated", EventCallback.Factory.Create<TableStates>(this, HandlePaginatedBtn));
        builder.AddComponentParameter(16, "THCount", 9);
        builder.AddComponentParameter(17, "TotalItems", TotalItems);
        builder.AddComponentParameter(18, "tableLoading", tableLoading);
        builder.AddComponentParameter(19, "Title", "INVOICE");
        builder.AddComponentParameter(20, "Items", currentInvoices);
        // The header emits five columns, the last one empty above the per-row view button.
        builder.AddComponentParameter(22, "TableHeader", (RenderFragment)RenderInvoiceHeader);
        builder.AddComponentParameter(27, "RowTemplate", new RenderFragment<GetAllZALRIVOInvoiceDTO>(RenderInvoiceRow));
        builder.CloseComponent();

        builder.CloseElement();
    }

    private void RenderInvoiceHeader(RenderTreeBuilder header)
    {
        header.AddMarkupContent(23, "<th class=\"text-center\" style=\"padding-left: 20px;\">Invoice No.</th>\n                ");
        header.AddMarkupContent(24, "<th class=\"text-center\">Date Created</th>\n                ");
        header.AddMarkupContent(25, "<th class=\"text-center\">Total Amount</th>\n                ");
        header.AddMarkupContent(26, "<th class=\"text-center\">Status</th>\n                <th class=\"text-center\"></th>");
    }

    /// <summary>
    /// Builds one table row per invoice: four data cells plus an action cell, lining up with the
    /// header's five columns. The data-title attributes label each cell.
    /// </summary>
    private RenderFragment RenderInvoiceRow(GetAllZALRIVOInvoiceDTO invoice) => row =>
    {
        row.OpenElement(28, "td");
        row.AddAttribute(29, "data-title", "ID");
        row.AddAttribute(30, "class", "py-sm-5 py-3 text-end text-sm-center");
        row.AddContent(31, invoice.Id);
        row.CloseElement();

        row.OpenElement(33, "td");
        row.AddAttribute(34, "data-title", "Date");
        row.AddAttribute(35, "class", "py-sm-5 py-3 text-end text-sm-center");
        // Formats as the full month name, two-digit day and four-digit year, using the current
        // culture's month names.
        row.AddContent(36, invoice.DateCreated.ToString("MMMM dd, yyyy"));
        row.CloseElement();

        row.OpenElement(38, "td");
        row.AddAttribute(39, "data-title", "Amount");
        row.AddAttribute(40, "class", "py-sm-5 py-3 text-end text-sm-center");
        row.AddContent(41, invoice.TotalAmount);
        row.CloseElement();

        row.OpenElement(43, "td");
        row.AddAttribute(44, "data-title", "Status");
        row.AddAttribute(45, "class", "py-sm-5 py-3 text-end text-sm-center");
        row.OpenComponent<StatusMudChip>(46);
        // The approval value is passed to the chip as its enum name string.
        row.AddComponentParameter(47, "PaymentStatus", invoice.PaymentApproval.ToString());
        row.CloseComponent();
        row.CloseElement();

        row.OpenElement(49, "td");
        row.OpenComponent<IconButton>(50);
        row.AddComponentParameter(51, "icon", ViewInvoiceIcon);
        row.AddComponentParameter(52, "className", "view-icon");
        row.AddComponentParameter(53, "tooltip", "View Invoice");
        // The relative path resolves against the app's base URI, so Id 42 goes to "invoice/42"
        // without a full page reload or replacing the history entry.
        row.AddComponentParameter(54, "OnClick", EventCallback.Factory.Create(this, () => NavigationManager.NavigateTo($"invoice/{invoice.Id}", false, false)));
        row.CloseComponent();
        row.CloseElement();
    };

    protected override async Task OnInitializedAsync()
    {
        this.loadingProgress = true;
        tableLoading = true;

        PaginatedTableResponse<GetAllZALRIVOInvoiceDTO> currentInvoicesDataRes =
            await invoiceService.GetAllZALRIVOInvoice(Paginated);

        // Count becomes the table's total for its pager, while ResponseData holds only the rows of
        // the requested window.
        this.TotalItems = currentInvoicesDataRes.Count;
        currentInvoices = currentInvoicesDataRes.ResponseData;
        await this.JavaScript.InvokeVoidAsync("TablePaginate");
        this.loadingProgress = false;
        tableLoading = false;
    }

    private async void HandleRowsPerPageChangedInRazor(TableStates state)
    {
        tableLoading = true;
        RowsPerPage = state.PageSize;
        // Skip is the page index times the page size, so Page 2 with PageSize 25 gives Skip 50 and
        // Take 25.
        Paginated.Skip = state.Page * state.PageSize;
        Paginated.Take = state.PageSize;
        // A blank search text means the full listing; otherwise the search runs with the
        // SearchValue left by the last search.
        PaginatedTableResponse<GetAllZALRIVOInvoiceDTO> res = string.IsNullOrWhiteSpace(TextValue)
            ? await invoiceService.GetAllZALRIVOInvoice(Paginated)
            : await invoiceService.SearchInvoice(Paginated);
        TotalItems = res.Count;
        currentInvoices = res.ResponseData;
        tableLoading = false;
        // The callback wraps a void handler, so the automatic re-render happens at the first
        // await, before data arrives; this explicit call shows the fetched rows.
        StateHasChanged();
    }

    private async void HandleSearchTextValue(string textValue)
    {
        TextValue = textValue;
        if (!string.IsNullOrWhiteSpace(textValue))
        {
            tableLoading = true;
            // A new search starts from the first page. Take keeps whatever the last paging event
            // set, so the search request goes out with that page size.
            Paginated.Skip = 0;
            Paginated.SearchValue = textValue;
            PaginatedTableResponse<GetAllZALRIVOInvoiceDTO> invoices = await invoiceService.SearchInvoice(Paginated);
            TotalItems = invoices.Count;
            currentInvoices = invoices.ResponseData;
            tableLoading = false;
            StateHasChanged();
        }
        else
        {
            tableLoading = true;
            // Clearing the search returns to the first page with the remembered page size.
            Paginated.Skip = 0;
            Paginated.Take = RowsPerPage;
            PaginatedTableResponse<GetAllZALRIVOInvoiceDTO> invoices = await invoiceService.GetAllZALRIVOInvoice(Paginated);
            TotalItems = invoices.Count;
            currentInvoices = invoices.ResponseData;
            tableLoading = false;
            StateHasChanged();
        }
    }

    private async void HandlePaginatedBtn(TableStates state)
    {
        tableLoading = true;
        // Same window arithmetic as the page-size handler: Page 3 with PageSize 10 gives Skip 30.
        Paginated.Skip = state.Page * state.PageSize;
        Paginated.Take = state.PageSize;
        // Page changes stay inside the active search when TextValue has text, so paging walks
        // through search results.
        PaginatedTableResponse<GetAllZALRIVOInvoiceDTO> invoices = string.IsNullOrWhiteSpace(TextValue)
            ? await invoiceService.GetAllZALRIVOInvoice(Paginated)
            : await invoiceService.SearchInvoice(Paginated);
        TotalItems = invoices.Count;
        currentInvoices = invoices.ResponseData;
        tableLoading = false;
        // The same explicit re-render as the other handlers, needed because the data arrives after
        // the first await.
        StateHasChanged();
    }

    /// <summary>
    /// Reloads the window currently held in Paginated from the full listing, whatever TextValue
    /// holds, and re-renders without toggling tableLoading.
    /// </summary>
    private async Task ChangeSelectedStatus(ApprovalStatus? status)
    {
        var invoices = await invoiceService.GetAllZALRIVOInvoice(Paginated);
        TotalItems = invoices.Count;
        currentInvoices = invoices.ResponseData;
        StateHasChanged();
    }
}
