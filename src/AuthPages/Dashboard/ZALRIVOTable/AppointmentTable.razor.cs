/*
 * Renders a paginated table of one business's appointments and drives paying for them and viewing
 * their invoices through MudBlazor dialogs. The business id comes from local storage and is placed
 * on the shared Paginated request. The paging, page-size and search handlers all change that same
 * request before fetching again. TextValue decides whether a fetch uses SearchAppointments or
 * GetAllAppointments. For payments, AddPayment fills singlePayment and records
 * RequestedAppointment before it opens the dialog. The dialog calls back into SubmitPayment, which
 * reads RequestedAppointment to choose between creating and updating the payment.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MudBlazor;
using RaldaTor.AuthPages.Components.MudChip;
using RaldaTor.AuthPages.Components.Skeleton;
using RaldaTor.AuthPages.Components.Buttons;
using RaldaTor.AuthPages.Components.Table;
using RaldaTor.Client.Response;
using RaldaTor.Services.ClientNest;
using RaldaTor.Services.ClientNest.ClientPurchaseOrderService;
using RaldaTor.Services.ClientRaldaTor.ClientZALRIVOAppointmentSevices;
using RaldaTor.Services.ClientRaldaTor.ClientZALRIVOPaymentServices;
using RaldaTor.Shared.DTOs.ZALRIVOPaymentDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;
using RaldaTor.Shared.Response;
using RaldaTor.Utilities;
using RaldaTor.Shared.Enum;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Text.Json;
using Microsoft.AspNetCore.SignalR.Client;
using RaldaTor.Shared.DTOs.AppoinmentDTO;
using RaldaTor.AuthPages.Components.Dialog.InvoiceDialog;
using RaldaTor.AuthPages.Components.Dialog.PaymentDialog;
using System.Collections.Generic;
using RaldaTor.AuthPages.Components.Loading;

namespace RaldaTor.AuthPages.Dashboard.ZALRIVOTable
{
    /// <summary>
    /// Routable component whose markup is built by hand in BuildRenderTree, with no Razor template.
    /// </summary>
    [Route("/appointment-table")]
    public class AppointmentTable: ComponentBase
    {
        [Inject] ILocalStorageService _localStorageService { get; set; }
        [Inject]
        private ISnackbar Snackbar { get; set; }

        [Inject] IClientZALRIVOPaymentService paymentService {  get; set; }

        [Inject] IJSRuntime JavaScript { get; set; }
        [Inject] IClientAppointmentService appointmentService { get; set; }
        [Inject] IDialogService DialogService { get; set; }
        [Inject] IClientPurchaseOrderService ClientPurchaseOrderService { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
        /// <summary>
        /// Page size kept between fetches, so clearing the search can restore the size the user
        /// last picked.
        /// </summary>
        int RowsPerPage { get; set; } = 10;
        /// <summary>
        /// Last search text received; when it is non-blank, paging and page-size changes fetch
        /// through SearchAppointments instead of GetAllAppointments.
        /// </summary>
        public string TextValue { get; set; } = string.Empty;
        /// <summary>
        /// Single request object changed in place by every handler (BizId, Skip, Take,
        /// SearchValue), so each fetch sends whatever the earlier handlers left on it.
        /// </summary>
        private GetZALRIVOPaginatedDTO Paginated = new GetZALRIVOPaginatedDTO();
        private List<GetAppointmentDTO> currentAppointments { get; set; } = new List<GetAppointmentDTO>();
        private PaginatedCountsResponse PaginatedCounts = new PaginatedCountsResponse();
        /// <summary>
        /// True until the first load finishes; while set, only the skeleton is rendered.
        /// </summary>
        private bool loadingProgress = true;
        /// <summary>
        /// Passed to the table so it can show its own busy state during later fetches while the
        /// page stays rendered.
        /// </summary>
        private bool tableLoading = true;
        /// <summary>
        /// Total row count reported by the service, used by the table for paging; not the length of
        /// currentAppointments.
        /// </summary>
        private int TotalItems { get; set; }
        /// <summary>
        /// Appointment whose pay button was clicked last; SubmitPayment reads it after the dialog
        /// calls back.
        /// </summary>
        private GetAppointmentDTO RequestedAppointment { get; set; } = new GetAppointmentDTO();
        public int appointmentId;
        /// <summary>
        /// Payment object handed to AddPaymentDialog, which edits it and passes it back to
        /// SubmitPayment.
        /// </summary>
        public CreatePaymentDTO singlePayment = new CreatePaymentDTO();
        /// <summary>
        /// Reference to the open "Downloading..." overlay, kept so CloseLoading can close it later.
        /// </summary>
        private IDialogReference? loadingDialog;
        /// <summary>
        /// Breadcrumb trail shown under the title; the first item is disabled and the second links
        /// to the payment management page.
        /// </summary>
        private List<BreadcrumbItem> _items = new()
        {
           new BreadcrumbItem("Availed Services", href: "#", disabled: true),
           new BreadcrumbItem("Manage", href: "/appointment-payment", disabled: false)
        };

        /// <summary>
        /// Cell classes shared by every data cell; the literal Attendance cell in BuildRow repeats
        /// the same string and has to be kept in step with it.
        /// </summary>
        private const string CellClass = "py-sm-5 py-3 text-end text-sm-center";

        /// <summary>
        /// SVG path markup passed as the icon parameter of the pay button.
        /// </summary>
        private const string PayIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M20 4H4c-1.11 0-1.99.89-1.99 2L2 18c0 1.11.89 2 2 2h16c1.11 0 2-.89 2-2V6c0-1.11-.89-2-2-2zm0 14H4v-6h16v6zm0-10H4V6h16v2z\"/>";

        private const string DownloadIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M16.59 9H15V4c0-.55-.45-1-1-1h-4c-.55 0-1 .45-1 1v5H7.41c-.89 0-1.34 1.08-.71 1.71l4.59 4.59c.39.39 1.02.39 1.41 0l4.59-4.59c.63-.63.19-1.71-.7-1.71zM5 19c0 .55.45 1 1 1h12c.55 0 1-.45 1-1s-.45-1-1-1H6c-.55 0-1 .45-1 1z\"/>";

        private const string InvoiceIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M19.5 3.5L18 2l-1.5 1.5L15 2l-1.5 1.5L12 2l-1.5 1.5L9 2 7.5 3.5 6 2 4.5 3.5 3 2v20l1.5-1.5L6 22l1.5-1.5L9 22l1.5-1.5L12 22l1.5-1.5L15 22l1.5-1.5L18 22l1.5-1.5L21 22V2l-1.5 1.5zM19 19.09H5V4.91h14v14.18zM6 15h12v2H6zm0-4h12v2H6zm0-4h12v2H6z\"/>";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Style markup is added before the loading check, so it is emitted on both the
            // skeleton pass and the full pass.
            builder.AddMarkupContent(0, "<style>\n    .tbl-parent td {\n        vertical-align: middle;\n    }\n</style>");

            // The early return skips the table entirely, so none of its callbacks exist until
            // OnInitializedAsync clears this flag.
            if (loadingProgress)
            {
                builder.OpenComponent<TableSkeletonLoading>(1);
                builder.CloseComponent();
                return;
            }

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "Class", "pa-sm-10 pa-5");

            builder.OpenComponent<MudText>(4);
            builder.AddComponentParameter(5, "Typo", Typo.h4);
            builder.AddComponentParameter(6, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(7, "BOOKED APPOINTMENT")));
            builder.CloseComponent();

            builder.OpenComponent<MudBreadcrumbs>(8);
            builder.AddComponentParameter(9, "Items", _items);
            builder.AddComponentParameter(10, "Class", "ml-n2");
            builder.CloseComponent();

            // Sequence numbers here must stay fixed for each source position so Blazor can diff
            // renders; the same holds in BuildHeader and BuildRow, whose numbers do not overlap
            // with these.
            builder.OpenComponent<PaginatedTable<GetAppointmentDTO>>(12);
            // The three callbacks are how the table reports page-size, search and page changes
            // back to this component.
            builder.AddComponentParameter(13, "RowsPerPageChanged", EventCallback.Factory.Create<TableStates>(this, HandleRowsPerPageChangedInRazor));
            builder.AddComponentParameter(14, "SearchBar", EventCallback.Factory.Create<string>(this, HandleSearchTextValue));
            builder.AddComponentParameter(15, "Paginated", EventCallback.Factory.Create<TableStates>(this, HandlePaginatedBtn));
            // Column count: eight named headers plus the empty actions header in BuildHeader gives
            // 9.
            builder.AddComponentParameter(16, "THCount", 9);
            builder.AddComponentParameter(17, "TotalItems", TotalItems);
            builder.AddComponentParameter(18, "tableLoading", tableLoading);
            builder.AddComponentParameter(19, "Title", "APPOINTMENTS");
            builder.AddComponentParameter(20, "Items", currentAppointments);
            builder.AddComponentParameter(22, "TableHeader", (RenderFragment)BuildHeader);
            // Each row's markup is produced by BuildRow, with the row's appointment captured in
            // the lambda.
            builder.AddComponentParameter(31, "RowTemplate", (RenderFragment<GetAppointmentDTO>)(appointment => rowBuilder => BuildRow(rowBuilder, appointment)));
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Emits the header cells as raw markup; their order must match the cell order in BuildRow.
        /// </summary>
        private void BuildHeader(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(23, "<th class=\"text-center\" style=\"padding-left: 20px;\">Appointment Id</th>\n");
            builder.AddMarkupContent(24, "<th class=\"text-center\">Date</th>\n");
            builder.AddMarkupContent(25, "<th class=\"text-center\">Start</th>\n");
            builder.AddMarkupContent(26, "<th class=\"text-center\">End</th>\n");
            builder.AddMarkupContent(27, "<th class=\"text-center\">Type</th>\n");
            builder.AddMarkupContent(28, "<th class=\"text-center\">Status</th>\n");
            builder.AddMarkupContent(29, "<th class=\"text-center\">Price</th>\n");
            builder.AddMarkupContent(30, "<th class=\"text-center\">Attendance</th>\n<th></th>");
        }

        /// <summary>
        /// Builds one row's cells in header order. Optional values (start, end, attendance) are
        /// shown as a dash when they are absent.
        /// </summary>
        private void BuildRow(RenderTreeBuilder builder, GetAppointmentDTO appointment)
        {
            builder.OpenElement(32, "td");
            builder.AddAttribute(33, "data-title", "ID");
            builder.AddAttribute(34, "class", CellClass);
            builder.AddContent(35, appointment.Id);
            builder.CloseElement();

            builder.OpenElement(37, "td");
            builder.AddAttribute(38, "data-title", "Date");
            builder.AddAttribute(39, "class", CellClass);
            builder.AddContent(40, appointment.Date.ToString("MMMM dd yyyy"));
            builder.CloseElement();

            builder.OpenElement(42, "td");
            builder.AddAttribute(43, "data-title", "Time Start");
            builder.AddAttribute(44, "class", CellClass);
            // The if and else branches use distinct sequence numbers (46 and 45), so the diff can
            // tell a time cell from a dash cell.
            if (appointment.Start.HasValue)
                builder.AddContent(46, Helpers.FormatTime(appointment.Start.GetValueOrDefault()));
            else
                builder.AddMarkupContent(45, "<span> - </span>");
            builder.CloseElement();

            builder.OpenElement(48, "td");
            builder.AddAttribute(49, "data-title", "Time End");
            builder.AddAttribute(50, "class", CellClass);
            if (appointment.End.HasValue)
                builder.AddContent(52, Helpers.FormatTime(appointment.End.GetValueOrDefault()));
            else
                builder.AddMarkupContent(51, "<span> - </span>");
            builder.CloseElement();

            builder.OpenElement(54, "td");
            builder.AddAttribute(55, "data-title", "Type");
            builder.AddAttribute(56, "class", CellClass);
            builder.AddContent(57, appointment.AppointmentType.ToString());
            builder.CloseElement();

            builder.OpenElement(59, "td");
            builder.AddAttribute(60, "data-title", "Status");
            builder.AddAttribute(61, "class", CellClass);
            builder.OpenComponent<StatusMudChip>(62);
            builder.AddComponentParameter(63, "Approval", appointment.ApprovalStatus.ToString());
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(65, "td");
            builder.AddAttribute(66, "data-title", "Price");
            builder.AddAttribute(67, "class", CellClass);
            builder.AddContent(68, appointment.Price);
            builder.CloseElement();

            // With an attendance value the cell holds a status chip. Without one it is a literal
            // markup cell, which skips the chip component altogether.
            if (appointment.Attendance.HasValue)
            {
                builder.OpenElement(69, "td");
                builder.AddAttribute(70, "data-title", "Attendance");
                builder.AddAttribute(71, "class", CellClass);
                builder.OpenComponent<StatusMudChip>(72);
                builder.AddComponentParameter(73, "Attendance", appointment.Attendance.ToString());
                builder.CloseComponent();
                builder.CloseElement();
            }
            else
            {
                builder.AddMarkupContent(74, "<td data-title=\"Attendance\" class=\"py-sm-5 py-3 text-end text-sm-center\">-</td>");
            }

            builder.OpenElement(75, "td");
            builder.AddAttribute(76, "class", CellClass);

            // Paying is allowed only for an approved appointment whose payment status is Approved
            // or Rejected and which has no pending submission. For example, Approved with
            // PaymentStatus Rejected and isPendingPayment false enables the button; PaymentStatus
            // Pending disables it.
            bool canPay = appointment.ApprovalStatus == ApprovalStatus.Approved
                && (appointment.PaymentStatus == ApprovalStatus.Approved || appointment.PaymentStatus == ApprovalStatus.Rejected)
                && !appointment.isPendingPayment;

            builder.OpenComponent<IconButton>(77);
            builder.AddComponentParameter(78, "OnClick", EventCallback.Factory.Create(this, () => AddPayment(appointment)));
            builder.AddComponentParameter(79, "icon", PayIcon);
            builder.AddComponentParameter(80, "Disable", !canPay);
            builder.AddComponentParameter(81, "className", "view-icon");
            builder.AddComponentParameter(82, "tooltip", "Pay appointment");
            builder.CloseComponent();

            // This button and the view-invoice button below use opposite display classes (d-inline
            // d-sm-none against d-none d-sm-inline), so one is visible at small widths and the
            // other from the sm breakpoint up.
            builder.OpenComponent<IconButton>(84);
            builder.AddComponentParameter(85, "className", "view-icon d-inline d-sm-none");
            builder.AddComponentParameter(86, "icon", DownloadIcon);
            builder.AddComponentParameter(87, "OnClick", EventCallback.Factory.Create(this, () => DownloadInvoicePDF(appointment)));
            builder.CloseComponent();

            builder.OpenComponent<IconButton>(89);
            builder.AddComponentParameter(90, "OnClick", EventCallback.Factory.Create(this, () => ShowInvoice(appointment)));
            // The view button is disabled when the appointment has no invoice, so ShowInvoice is
            // reached only with a non-null invoice from this button.
            builder.AddComponentParameter(91, "Disable", appointment.Invoice == null);
            builder.AddComponentParameter(92, "icon", InvoiceIcon);
            builder.AddComponentParameter(93, "className", "view-icon d-none d-sm-inline");
            builder.AddComponentParameter(94, "tooltip", "View Invoice");
            builder.CloseComponent();

            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            // Both flags are set again here so the skeleton shows for the whole first load.
            loadingProgress = true;
            tableLoading = true;

            // Parse the businessId
            int.TryParse(await _localStorageService.GetItemAsync<string>("BizId"), out int businessId);

            Paginated.BizId = businessId;

            // The first fetch uses Paginated's default Skip and Take, because no paging handler
            // has run yet.
            PaginatedTableResponse<GetAppointmentDTO> appointments = await appointmentService.GetAllAppointments(Paginated);
            TotalItems = appointments.Count;
            currentAppointments = appointments.ResponseData;

            // Calls the page-level JavaScript function TablePaginate after the data has arrived
            // and before the flags are cleared.
            await JavaScript.InvokeVoidAsync("TablePaginate");

            loadingProgress = false;
            tableLoading = false;
        }
        /// <summary>
        /// Opens the invoice dialog for viewing, at medium width with a close button, passing the
        /// appointment's invoice as getInvoice.
        /// </summary>
        private void ShowInvoice(GetAppointmentDTO appointment)
        {
            var maxWidth = MaxWidth.Medium;

            var options = new DialogOptions { MaxWidth = maxWidth, CloseButton = true };
            DialogParameters parameters = new();
            parameters.Add("getInvoice", appointment.Invoice);

            DialogService.Show<InvoicePDFDialog>("", parameters, options);
        }
        /// <summary>
        /// Opens the invoice dialog in download mode behind a non-dismissable "Downloading..."
        /// overlay. The overlay is closed once the dialog returns a result.
        /// </summary>
        private async Task DownloadInvoicePDF(GetAppointmentDTO appointment)
        {
            ShowLoading();
            DialogParameters parameters = new();
            parameters.Add("getInvoice", appointment.Invoice);
            parameters.Add("isDownload", true);
            var dialog = DialogService.Show<InvoicePDFDialog>("", parameters);
            // The overlay stays up for as long as this await lasts, which ends only when
            // InvoicePDFDialog returns a result.
            var result = await dialog.Result;

            CloseLoading();
        }
        private void ShowLoading()
        {
            // The overlay has no close button and ignores backdrop clicks, so only CloseLoading
            // removes it.
            var options = new DialogOptions { CloseButton = false, BackdropClick = false, };
            DialogParameters parameters = new();
            parameters.Add("ContentText", "Downloading...");
            IDialogReference dialog = DialogService.Show<LoadingAnimation>("", parameters, options);


            // Only the latest overlay is remembered; a second ShowLoading before CloseLoading
            // replaces the reference.
            loadingDialog = dialog;
        }
        private void CloseLoading()
        {
            // Does nothing if no overlay has been shown yet.
            loadingDialog?.Close();
        }
        /// <summary>
        /// Fills a new singlePayment instance for the payment dialog to edit. With an existing
        /// payment, its fields and receipts are copied so a resubmission starts from them.
        /// Otherwise only the appointment is linked.
        /// </summary>
        private void GetPaymentDetails(GetAppointmentDTO appointment)
        {
            // A new instance each time, so values from an appointment opened earlier do not carry
            // over into this dialog.
            singlePayment = new CreatePaymentDTO();
            if (appointment.Payment != null)
            {
                var getPayment = appointment.Payment;
                singlePayment.AppointmentId = appointment.Id;
                singlePayment.Id = getPayment.Id;
                singlePayment.BankType = getPayment.BankType;
                singlePayment.Amount = getPayment.Amount;
                singlePayment.RefNo = getPayment.RefNo;
                singlePayment.AvailedServiceId = getPayment.AvailedServiceId;
                singlePayment.PaymentCarousel = ConvertToCreatePaymentCarousel(getPayment.PaymentCarousel, getPayment.Id);
                singlePayment.PaymentImgs = getPayment.PaymentImgs;
            }
            else
            {
                singlePayment.AppointmentId = appointment.Id;
            }

            // Set in both branches, and it reads appointment.Invoice, which therefore has to be
            // present for any appointment that reaches this method.
            singlePayment.InvoiceId = appointment.Invoice.Id;
        }
        /// <summary>
        /// Re-tags each existing receipt image with the payment id so it is tied to the payment
        /// being resubmitted. For example, two receipts on payment 7 give two entries, each with
        /// ZALRIVOPaymentId 7. Order is preserved, and an empty list yields an empty list.
        /// </summary>
        private List<CreateZALRIVOPaymentCarouselDTO> ConvertToCreatePaymentCarousel(List<GetPaymentCarouselDTO> request, int Id)
        {
            return request.Select(receipt => new CreateZALRIVOPaymentCarouselDTO
            {
                PaymentImageUrl = receipt.PaymentImageUrl,
                ZALRIVOPaymentId = Id
            }).ToList();
        }
        /// <summary>
        /// GetPaymentDetails has to run first, because the dialog receives the singlePayment
        /// instance that it creates.
        /// </summary>
        private void AddPayment(GetAppointmentDTO appointment)
        {
            GetPaymentDetails(appointment);

            RequestedAppointment = appointment;
            DialogParameters parameters = new();
            // SubmitPayment is passed as a callback, so the dialog's submit goes back to this
            // component rather than straight to the service.
            parameters.Add("SubmitPayment", EventCallback.Factory.Create<CreatePaymentDTO>(this, SubmitPayment));
            parameters.Add("singlePayment", singlePayment);
            parameters.Add("TotalAmount", appointment.Invoice.TotalAmount);
            DialogService.Show<AddPaymentDialog>("", parameters);
        }
        private async Task SubmitPayment(CreatePaymentDTO paymentRequest)
        {
            // Updates only a payment that exists and was rejected, matching the resubmission path
            // set up in GetPaymentDetails. Any other case creates a new payment.
            if (RequestedAppointment.Payment != null && RequestedAppointment.PaymentStatus == ApprovalStatus.Rejected)
            {
                await UpdatePayment(new UpdatePaymentDTO
                {

                    Id = paymentRequest.Id.GetValueOrDefault(),
                    BankType = paymentRequest.BankType,
                    Amount = paymentRequest.Amount,
                    RefNo = paymentRequest.RefNo,
                    AvailedServiceId = paymentRequest.AvailedServiceId,
                    AppointmentId = paymentRequest.AppointmentId,
                    PaymentImgs = paymentRequest.PaymentImgs,
                    PaymentCarousel = paymentRequest.PaymentCarousel
                });
            }
            else
            {
                await CreatePayment(paymentRequest);
            }
        }
        private async Task CreatePayment(CreatePaymentDTO paymentRequest)
        {
            var Id = await paymentService.CreatePayment(paymentRequest);

            // A positive return counts as success; zero or a negative value shows an error
            // snackbar and leaves the row unchanged.
            if (Id > 0)
            {
                if (currentAppointments != null)
                {
                    // Marks the matching loaded row as pending so its pay button renders disabled,
                    // since canPay requires isPendingPayment to be false, without a new fetch.
                    var appointment = currentAppointments?.FirstOrDefault(a => a.Id == paymentRequest.AppointmentId);

                    if (appointment != null)
                        appointment.isPendingPayment = true;
                }

                // Pending means a second SubmitPayment for the same appointment would not take the
                // update branch, which needs Rejected.
                RequestedAppointment.PaymentStatus = ApprovalStatus.Pending;
    
                // Re-renders before the success dialog opens so the disabled pay button shows at
                // once.
                StateHasChanged();
                DialogService.Show<SuccessfulPaymentDialog>("");
            }
            else
            {
                Snackbar.Add("Payment failed.", Severity.Error);
            }
        }
        private async Task UpdatePayment(UpdatePaymentDTO paymentRequest)
        {
            var result = await paymentService.UpdatePayment(paymentRequest);

            // Service result codes: 1 is success, 0 means the payment was not found, 2 means it
            // failed, and any other value asks the user to retry later.
            if (result == 1)
            {
                if (currentAppointments != null)
                {
                    var appointment = currentAppointments?.FirstOrDefault(a => a.Id == paymentRequest.AppointmentId);

                    if (appointment != null)
                        appointment.isPendingPayment = true;
                }

                RequestedAppointment.PaymentStatus = ApprovalStatus.Pending;

                StateHasChanged();
                DialogService.Show<SuccessfulPaymentDialog>("");
            }
            else if (result == 0)
            {
                Snackbar.Add("Payment not found", Severity.Warning);
            }
            else if (result == 2)
            {
                Snackbar.Add("Payment failed", Severity.Warning);
            }
            else
            {
                Snackbar.Add("Please make your request later", Severity.Warning);
            }
        }
        /// <summary>
        /// Handles a new page size. Skip is computed from the page and size, for example page 2 at
        /// 10 rows gives Skip 20 and Take 10.
        /// </summary>
        private async void HandleRowsPerPageChangedInRazor(TableStates state)
        {
            tableLoading = true;

            // Kept so that clearing the search restores this size.
            RowsPerPage = state.PageSize;
            Paginated.Skip = state.Page * state.PageSize;
            Paginated.Take = state.PageSize;

            // Keeps searching while search text is present, so changing the page size does not
            // drop the filter.
            var serviceRequests = string.IsNullOrWhiteSpace(TextValue)
                ? await appointmentService.GetAllAppointments(Paginated)
                : await appointmentService.SearchAppointments(Paginated);
            TotalItems = serviceRequests.Count;
            currentAppointments = serviceRequests.ResponseData;

            tableLoading = false;
            // Called explicitly because this handler is async void, and its completion is not
            // awaited by the table's callback.
            StateHasChanged();
        }
        /// <summary>
        /// Blank text returns to the unfiltered list; any other text runs a search. Both branches
        /// restart at the first row.
        /// </summary>
        private async void HandleSearchTextValue(string textValue)
        {
            TextValue = textValue;
            if (!string.IsNullOrWhiteSpace(textValue))
            {
                tableLoading = true;
                // SearchValue is written only on this branch; the blank branch leaves it as it was
                // and calls GetAllAppointments instead.
                Paginated.SearchValue = textValue;
                Paginated.Skip = 0;

                // Search starts from the first row and keeps the current Take.
                var res = await appointmentService.SearchAppointments(Paginated);

                TotalItems = res.Count;

                currentAppointments = res.ResponseData;
                tableLoading = false;
                StateHasChanged();
            }
            else
            {
                tableLoading = true;

                Paginated.Skip = 0;
                // Restores the page size from RowsPerPage, which HandleRowsPerPageChangedInRazor
                // last set.
                Paginated.Take = RowsPerPage;

                var serviceRequests = await appointmentService.GetAllAppointments(Paginated);

                TotalItems = serviceRequests.Count;
                currentAppointments = serviceRequests.ResponseData;


                tableLoading = false;
                StateHasChanged();
            }
        }
        /// <summary>
        /// Handles a page change in the same way as a page-size change but leaves RowsPerPage
        /// alone; for example, page 3 at 25 rows gives Skip 75.
        /// </summary>
        private async void HandlePaginatedBtn(TableStates state)
        {
            tableLoading = true;

            Paginated.Skip = state.Page * state.PageSize;
            Paginated.Take = state.PageSize;

            // The choice between search and the full list follows TextValue, so paging through
            // search results stays filtered.
            var serviceRequests = string.IsNullOrWhiteSpace(TextValue)
                ? await appointmentService.GetAllAppointments(Paginated)
                : await appointmentService.SearchAppointments(Paginated);
            TotalItems = serviceRequests.Count;
            currentAppointments = serviceRequests.ResponseData;

            tableLoading = false;
            StateHasChanged();
        }
        /// <summary>
        /// Refetches with the current Paginated through GetAllAppointments, whatever the search
        /// text, and re-renders without touching the loading flags.
        /// </summary>
        private async Task ChangeSelectedStatus(ApprovalStatus? status)
        {
            PaginatedTableResponse<GetAppointmentDTO> appointments = await appointmentService.GetAllAppointments(Paginated);
            TotalItems = appointments.Count;
            currentAppointments = appointments.ResponseData;

            StateHasChanged();
        }


    }
}
