/*
 * Code-behind for a Blazor page that lists purchase orders awaiting approval in a paged,
 * searchable table whose rows can be viewed, approved, rejected or cancelled. Page offset, page
 * size, search text and status filter are all kept in the shared Paginated object, and every load
 * sends it to the client purchase-order service, then copies the returned Count and ResponseData
 * into TotalItems and GetOrderDTOs. Approve, reject and cancel each open a MudBlazor dialog first
 * and call the service only if the dialog returns the expected data. After such a call the list is
 * reloaded with the same Paginated, and the new count is pushed to the cascaded
 * ValueCallBackContainer.
 */
namespace RaldaTor.AuthPages.PurchaseOrder
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.JSInterop;
    using MudBlazor;
    using RaldaTor.AuthPages.Components.Dialog;
    using RaldaTor.Client.Response;
    using RaldaTor.Services.ClientNest.ClientPurchaseOrderService;
    using RaldaTor.Shared.DTOs.PaymentCycleDTO.PurchaseOrderDTO;
    using RaldaTor.Shared.Enum;
    using RaldaTor.Shared.Response;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public partial class AllMasterPOApproval : ComponentBase
    {
        // Inject services
        [Inject]
        private IJSRuntime JavaScript { get; set; } = null!;

        [Inject]
        private IDialogService DialogService { get; set; } = null!;

        [Inject]
        private IClientPurchaseOrderService ClientPurchaseOrderService { get; set; } = null!;

        [Inject]
        private NavigationManager NavigationManager { get; set; } = null!;

        [CascadingParameter]
        private ValueCallBackContainer<string> ValueCallBackContainer { get; set; } = new ValueCallBackContainer<string>();

        // Table properties
        private int RowsPerPage { get; set; } = 10;
        /// <summary>
        /// Holds the Count returned with each page rather than the number of rows shown, so the
        /// pager can size itself.
        /// </summary>
        private int TotalItems { get; set; } = 0;
        /// <summary>
        /// Blank or whitespace means the plain pending list is paged; any other text makes paging
        /// go through the search endpoint instead.
        /// </summary>
        public string TextValue { get; set; } = string.Empty;

        /// <summary>
        /// Paging, search text and status filter all live in this one object, so every reload
        /// (paging, approve, reject, cancel) keeps the current page, search and filter.
        /// </summary>
        private GetPaginatedDTO Paginated = new GetPaginatedDTO();
        private List<GetOrderDTO> GetOrderDTOs = new List<GetOrderDTO>();
        private PaginatedCountsResponse PaginatedCounts = new PaginatedCountsResponse();
        private bool loadingProgress = true;
        private bool tableLoading = true;

        // Breadcrumbs
        private List<BreadcrumbItem> _items = new List<BreadcrumbItem>
        {
            new BreadcrumbItem("Purchase Order", href: "#", disabled: true),
            new BreadcrumbItem("For Approval", href: @"/all-po-approval", disabled: false)
        };

        protected override async Task OnInitializedAsync()
        {
            // Both flags are raised before the first fetch so the page and table show their
            // loading state until data arrives.
            loadingProgress = true;
            tableLoading = true;

            // On first render Paginated still holds its default values, so this loads the initial
            // page with no search or filter.
            var pagedData = await ClientPurchaseOrderService.GetAllPendingPOPaginated(Paginated);
            TotalItems = pagedData.Count;
            GetOrderDTOs = pagedData.ResponseData;

            // Initialize table pagination
            await JavaScript.InvokeVoidAsync("TablePaginate");

            loadingProgress = false;
            tableLoading = false;
        }

        // Show order details in dialog
        private async Task ShowOrder(int poId)
        {
            // The "poId" key must match a parameter name on ViewPurchaseOrder, because MudBlazor
            // passes dialog parameters to the component by name.
            var parameters = new DialogParameters
            {
                { "poId", poId },
            };

            var options = new DialogOptions()
            {
                MaxWidth = MaxWidth.Large,
                FullWidth = true,
                CloseButton = true,
            };

            var result = await DialogService.Show<ViewPurchaseOrder>("", parameters, options).Result;
        }

        // Handle rows per page change
        private async void HandleRowsPerPageChangedInRazor(TableStates state)
        {
            // The handler is async void, so the framework does not await it; the explicit
            // StateHasChanged at the end is what renders the new rows.
            tableLoading = true;
            RowsPerPage = state.PageSize;
            // Skip is the page index times page size, e.g. state.Page 2 with PageSize 10 gives
            // Skip 20, Take 10.
            Paginated.Skip = state.Page * state.PageSize;
            Paginated.Take = state.PageSize;

            // The search endpoint relies on Paginated.SearchValue, which was set when the text was
            // entered.
            var paginatedResults = string.IsNullOrWhiteSpace(TextValue)
                ? await ClientPurchaseOrderService.GetAllPendingPOPaginated(Paginated)
                : await ClientPurchaseOrderService.SearchPendingPO(Paginated);
            TotalItems = paginatedResults.Count;
            GetOrderDTOs = paginatedResults.ResponseData;

            tableLoading = false;
            StateHasChanged();
        }

        // Handle search text value
        private async void HandleSearchTextValue(string textValue)
        {
            // Stored before branching so later paging handlers pick the matching endpoint.
            TextValue = textValue;
            if (!string.IsNullOrWhiteSpace(textValue))
            {
                tableLoading = true;
                Paginated.SearchValue = textValue;
                // A new search restarts at the first page; keeping an old Skip of 20 would hide
                // the first 20 matches.
                Paginated.Skip = 0;

                var restPOs = await ClientPurchaseOrderService.SearchPendingPO(Paginated);
                TotalItems = restPOs.Count;
                GetOrderDTOs = restPOs.ResponseData;

                tableLoading = false;
                StateHasChanged();
            }
            else
            {
                // Reset to original data when search is cleared
                tableLoading = true;
                Paginated.Skip = 0;
                // Take is restored from RowsPerPage, which still holds the last page size chosen
                // in the pager.
                Paginated.Take = RowsPerPage;

                var results = await ClientPurchaseOrderService.GetAllPendingPOPaginated(Paginated);
                TotalItems = results.Count;
                GetOrderDTOs = results.ResponseData;

                tableLoading = false;
                StateHasChanged();
            }
        }

        // Handle pagination button clicks
        private async void HandlePaginatedBtn(TableStates state)
        {
            tableLoading = true;
            // Same offset arithmetic as the rows-per-page handler, but RowsPerPage is left
            // unchanged because only the page index moved.
            Paginated.Skip = state.Page * state.PageSize;
            Paginated.Take = state.PageSize;

            var paginatedResults = string.IsNullOrWhiteSpace(TextValue)
                ? await ClientPurchaseOrderService.GetAllPendingPOPaginated(Paginated)
                : await ClientPurchaseOrderService.SearchPendingPO(Paginated);
            TotalItems = paginatedResults.Count;
            GetOrderDTOs = paginatedResults.ResponseData;

            tableLoading = false;
            StateHasChanged();
        }

        // Change selected status filter
        private async Task ChangeSelectedStatus(ApprovalStatus? status)
        {
            // The filter stays in Paginated, so later paging and refreshes keep it; Skip is not
            // reset, so the current offset applies to the filtered list.
            Paginated.ApprovalStatus = status;
            var results = await ClientPurchaseOrderService.GetAllPendingPOPaginated(Paginated);
            TotalItems = results.Count;
            GetOrderDTOs = results.ResponseData;
            StateHasChanged();
        }

        // Approve order
        private async Task ApproveOrder(int Id)
        {
            var parameters = new DialogParameters
            {
                { "ContentText", "Are you sure you want approve this order?" },
                { "ButtonText", "Yes" },
                { "Color", Color.Success },
            };

            var dialog = await DialogService.Show<ApprovalDialog>("Approve Order", parameters).Result;
            // Only an explicit true from the dialog proceeds; closing it without confirming
            // returns no bool and nothing is sent.
            if (dialog.Data is bool approved && approved)
            {
                await ClientPurchaseOrderService.ApprovePO(Id);
                // Refresh the list after approval
                var paginatedData = await ClientPurchaseOrderService.GetAllPendingPOPaginated(Paginated);
                // The fresh count goes to the callback as text, e.g. 7 remaining orders is sent as
                // "7".
                ValueCallBackContainer.POCallBack?.Invoke(paginatedData.Count.ToString());
                TotalItems = paginatedData.Count;
                GetOrderDTOs = paginatedData.ResponseData;
                StateHasChanged();
            }
        }

        // Reject order
        private async Task RejectOrder(int Id)
        {
            var parameters = new DialogParameters
            {
                { "title", "Order" },
            };

            var options = new DialogOptions()
            {
                MaxWidth = MaxWidth.ExtraExtraLarge,
                FullWidth = true,
                CloseOnEscapeKey = true
            };

            // The dialog is expected to return the typed reason as a string.
            var dialog = await DialogService.Show<QuickRejectDialog>("Reject Order", parameters, options).Result;
            // Only a string result proceeds; dismissing the dialog, e.g. with Escape, yields no
            // string and the order is left untouched.
            if (dialog.Data is string reasonText)
            {
                var rejectOrder = new RejectPODTO()
                {
                    Reason = reasonText
                };
                // The reason is wrapped in a RejectPODTO because that is the body RejectPO takes.
                await ClientPurchaseOrderService.RejectPO(Id, rejectOrder);
                // Refresh the list after rejection
                var paginatedData = await ClientPurchaseOrderService.GetAllPendingPOPaginated(Paginated);
                // The refresh reuses Paginated unchanged, so the user stays on the same page and
                // filter while the cascaded count is updated.
                ValueCallBackContainer.POCallBack?.Invoke(paginatedData.Count.ToString());
                TotalItems = paginatedData.Count;
                GetOrderDTOs = paginatedData.ResponseData;
                StateHasChanged();
            }
        }

        // Cancel order
        private async Task CancelOrder(int Id)
        {
            var parameters = new DialogParameters
            {
                { "title", "Order" },
            };

            var options = new DialogOptions()
            {
                MaxWidth = MaxWidth.ExtraExtraLarge,
                FullWidth = true,
                CloseOnEscapeKey = true
            };

            // Cancelling reuses the reject dialog and RejectPODTO for its reason; it differs from
            // RejectOrder only in the title and in calling CancelPO.
            var dialog = await DialogService.Show<QuickRejectDialog>("Cancel Order", parameters, options).Result;
            if (dialog.Data is string reasonText)
            {
                var rejectOrder = new RejectPODTO()
                {
                    Reason = reasonText
                };
                await ClientPurchaseOrderService.CancelPO(Id, rejectOrder);
                // Refresh the list after cancellation
                var paginatedData = await ClientPurchaseOrderService.GetAllPendingPOPaginated(Paginated);
                // As with approve and reject, the cascaded callback receives the new count so
                // other views can show it.
                ValueCallBackContainer.POCallBack?.Invoke(paginatedData.Count.ToString());
                TotalItems = paginatedData.Count;
                GetOrderDTOs = paginatedData.ResponseData;
                StateHasChanged();
            }
        }
    }
}
