/*
 * Runs a Blazor page at /all-payment-approval that lists pending PO payments in a server-paged
 * table, with search, detail dialogs and approve, reject and cancel actions. Every load goes
 * through ClientPOPaymentService with the shared Paginated object. The paging and search handlers
 * change its Skip, Take and SearchValue before each call, so later calls reuse the last page and
 * search state. Each load copies the result's Count into TotalItems and its ResponseData into
 * GetPaymentDTOs, and raises tableLoading around the call. After an approve, reject or cancel, the
 * list is reloaded through the all-pending endpoint, and the new count is handed as a string to
 * the cascaded PaymentCallBack.
 */
namespace RaldaTor.AuthPages.POPayment
{
    using Client.Response;
    using global::RaldaTor.Shared.DTOs.PaymentCycleDTO.POPaymentDTO;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.SignalR.Client;
    using Microsoft.JSInterop;
    using MudBlazor;
    using Services.ClientNest.ClientPOPaymentService;
    using Shared.DTOs.PaymentCycleDTO.PurchaseOrderDTO;
    using Shared.Response;
    using RaldaTor.AuthPages.Components.Buttons;
    using RaldaTor.AuthPages.Components.Dialog;
    using RaldaTor.AuthPages.PurchaseOrder;
    using System.Threading.Tasks;
    using System.Collections.Generic;

    [Route("/all-payment-approval")]
    public partial class AllMasterPaymentApproval
    {
        [Inject] private IJSRuntime JavaScript { get; set; }
        [Inject] private IDialogService DialogService { get; set; }
        [Inject] private IClientPOPaymentService ClientPOPaymentService { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Cascaded from an ancestor component; its PaymentCallBack receives the refreshed pending
        /// count as a string after each approve, reject or cancel.
        /// </summary>
        [CascadingParameter] private ValueCallBackContainer<string> ValueCallBackContainer { get; set; } = new();

        /// <summary>
        /// Count from the most recent service result, replaced on every load.
        /// </summary>
        private int TotalItems { get; set; }
        /// <summary>
        /// Remembers the last page size so that clearing the search box can restore Take; it starts
        /// at 10.
        /// </summary>
        private int RowsPerPage { get; set; } = 10;
        /// <summary>
        /// Blank or whitespace sends the paging handlers to the all-pending endpoint; any other
        /// text sends them to the search endpoint.
        /// </summary>
        public string TextValue { get; set; } = string.Empty;

        /// <summary>
        /// Request state shared by every service call: Skip, Take and SearchValue carry over from
        /// one handler to the next.
        /// </summary>
        private GetPaginatedDTO Paginated = new();
        private List<GetPOPaymentDTO> GetPaymentDTOs = new();
        private PaginatedCountsResponse PaginatedCounts = new();

        /// <summary>
        /// Both flags start true so the first render shows loading until OnInitializedAsync
        /// finishes.
        /// </summary>
        private bool loadingProgress = true;
        private bool tableLoading = true;

        private List<BreadcrumbItem> _items = new()
        {
            new BreadcrumbItem("Payment", "#", disabled: true),
            new BreadcrumbItem("For Approval", "/all-payment-approval")
        };

        /// <summary>
        /// The first load uses Paginated as GetPaginatedDTO constructs it, since no handler has set
        /// Skip or Take yet.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            loadingProgress = true;
            tableLoading = true;

            var paginatedResult = await ClientPOPaymentService.GetAllPendingPaymentPaginated(Paginated);
            TotalItems = paginatedResult.Count;
            GetPaymentDTOs = paginatedResult.ResponseData;

            // Runs the TablePaginate JavaScript function only after the rows have been assigned,
            // then clears both loading flags.
            await JavaScript.InvokeVoidAsync("TablePaginate");
            loadingProgress = false;
            tableLoading = false;
        }
        /// <summary>
        /// Opens the ViewPayment dialog at small width with the poId parameter and waits until it
        /// closes.
        /// </summary>
        private async Task ShowPOP(int poId)
        {
            var parameters = new DialogParameters();
            parameters.Add("poId", poId);

            var options = new DialogOptions
            {
                MaxWidth = MaxWidth.Small,
                FullWidth = true,
                CloseButton = true,
            };

            var dialog = DialogService.Show<ViewPayment>("", parameters, options);
            var result = await dialog.Result;
        }
        /// <summary>
        /// Same as ShowPOP, but opens ViewPurchaseOrder at large width.
        /// </summary>
        private async Task ShowOrder(int poId)
        {
            var parameters = new DialogParameters();
            parameters.Add("poId", poId);

            var options = new DialogOptions
            {
                MaxWidth = MaxWidth.Large,
                FullWidth = true,
                CloseButton = true,
            };

            var dialog = DialogService.Show<ViewPurchaseOrder>("", parameters, options);
            var result = await dialog.Result;
        }
        /// <summary>
        /// Stores the new page size in RowsPerPage and reloads from the page given by the table
        /// state.
        /// </summary>
        private async void HandleRowsPerPageChangedInRazor(TableStates state)
        {
            tableLoading = true;

            RowsPerPage = state.PageSize;
            // Skip is the page index times the page size; for example, page 2 with a size of 25
            // gives Skip 50 and Take 25.
            Paginated.Skip = state.Page * state.PageSize;
            Paginated.Take = state.PageSize;

            // The endpoint is chosen by TextValue, so a change of size while a search is active
            // keeps searching with Paginated.SearchValue.
            var paginatedResult = string.IsNullOrWhiteSpace(TextValue)
                ? await ClientPOPaymentService.GetAllPendingPaymentPaginated(Paginated)
                : await ClientPOPaymentService.SearchPendingPayment(Paginated);
            TotalItems = paginatedResult.Count;
            GetPaymentDTOs = paginatedResult.ResponseData;

            tableLoading = false;
            StateHasChanged();
        }

        private async void HandleSearchTextValue(string textValue)
        {
            TextValue = textValue;
            // A non-blank search goes to the search endpoint from the first page with the current Take;
            // clearing the box resets to the first page at the remembered RowsPerPage.
            if (string.IsNullOrWhiteSpace(textValue) == false)
            {
                tableLoading = true;

                // SearchValue stays on Paginated, so later paging calls search with it too.
                Paginated.SearchValue = textValue;
                Paginated.Skip = 0;
                var paginatedResult = await ClientPOPaymentService.SearchPendingPayment(Paginated);
                TotalItems = paginatedResult.Count;
                GetPaymentDTOs = paginatedResult.ResponseData;

                tableLoading = false;
                StateHasChanged();
            }
            else
            {
                tableLoading = true;

                Paginated.Skip = 0;
                Paginated.Take = RowsPerPage;

                var paginatedResult = await ClientPOPaymentService.GetAllPendingPaymentPaginated(Paginated);
                TotalItems = paginatedResult.Count;
                GetPaymentDTOs = paginatedResult.ResponseData;

                tableLoading = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Same paging as the rows-per-page handler, except that RowsPerPage is left unchanged.
        /// </summary>
        private async void HandlePaginatedBtn(TableStates state)
        {
            tableLoading = true;

            Paginated.Skip = state.Page * state.PageSize;
            Paginated.Take = state.PageSize;

            var paginatedResult = string.IsNullOrWhiteSpace(TextValue)
                ? await ClientPOPaymentService.GetAllPendingPaymentPaginated(Paginated)
                : await ClientPOPaymentService.SearchPendingPayment(Paginated);
            TotalItems = paginatedResult.Count;
            GetPaymentDTOs = paginatedResult.ResponseData;

            tableLoading = false;
            StateHasChanged();
        }
        /// <summary>
        /// Asks for confirmation in an ApprovalDialog; the payment is approved only when the dialog
        /// returns Data equal to true.
        /// </summary>
        private async Task ApprovePayment(int Id)
        {
            var parameter = new DialogParameters();
            parameter.Add("ContentText", "Are you sure you want approve this payment?");
            parameter.Add("ButtonText", "Yes");
            parameter.Add("Color", MudBlazor.Color.Success);

            var dialog = DialogService.Show<ApprovalDialog>("Approve Payment", parameter);
            var result = await dialog.Result;

            // A dismissed dialog or any non-bool Data skips approval, and the list is not
            // reloaded.
            if (result.Data is bool isOk && isOk)
            {
                await ClientPOPaymentService.ApprovePayment(Id);
                // Reloads with the current Paginated, so the table stays on the same Skip and Take
                // after the approval.
                var paginatedResult = await ClientPOPaymentService.GetAllPendingPaymentPaginated(Paginated);
                // The null-conditional call lets the page run with no callback assigned; the count
                // reported is the one from this reload.
                ValueCallBackContainer.PaymentCallBack?.Invoke(paginatedResult.Count.ToString());
                TotalItems = paginatedResult.Count;
                GetPaymentDTOs = paginatedResult.ResponseData;
                StateHasChanged();
            }
        }
        /// <summary>
        /// Collects a reason through QuickRejectDialog and sends it in a RejectPODTO to
        /// RejectPayment, then reloads as approval does.
        /// </summary>
        private async Task RejectPayment(int Id)
        {
            var parameters = new DialogParameters
            {
                { "title", "Payment" }
            };

            var options = new DialogOptions
            {
                MaxWidth = MaxWidth.ExtraSmall,
                FullWidth = true,
                CloseOnEscapeKey = true,
            };

            var dialog = DialogService.Show<QuickRejectDialog>("Reject Payment", parameters, options);
            var result = await dialog.Result;

            // Only string Data counts as a confirmed reason; closing with Escape or without data
            // does nothing.
            if (result.Data is string reason)
            {
                var rejectDto = new RejectPODTO
                {
                    Reason = reason,
                };

                await ClientPOPaymentService.RejectPayment(Id, rejectDto);
                var paginatedResult = await ClientPOPaymentService.GetAllPendingPaymentPaginated(Paginated);
                ValueCallBackContainer.PaymentCallBack?.Invoke(paginatedResult.Count.ToString());
                TotalItems = paginatedResult.Count;
                GetPaymentDTOs = paginatedResult.ResponseData;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Same flow as RejectPayment with a "Cancel Payment" title; it reuses RejectPODTO for the
        /// reason but calls CancelPayment.
        /// </summary>
        private async Task CancelPayment(int Id)
        {
            var parameters = new DialogParameters
            {
                { "title", "Payment" }
            };

            var options = new DialogOptions
            {
                MaxWidth = MaxWidth.ExtraSmall,
                FullWidth = true,
                CloseOnEscapeKey = true,
            };

            var dialog = DialogService.Show<QuickRejectDialog>("Cancel Payment", parameters, options);
            var result = await dialog.Result;

            if (result.Data is string reason)
            {
                var rejectDto = new RejectPODTO
                {
                    Reason = reason,
                };

                await ClientPOPaymentService.CancelPayment(Id, rejectDto);
                var paginatedResult = await ClientPOPaymentService.GetAllPendingPaymentPaginated(Paginated);
                ValueCallBackContainer.PaymentCallBack?.Invoke(paginatedResult.Count.ToString());
                TotalItems = paginatedResult.Count;
                GetPaymentDTOs = paginatedResult.ResponseData;
                StateHasChanged();
            }
        }
    }
}
