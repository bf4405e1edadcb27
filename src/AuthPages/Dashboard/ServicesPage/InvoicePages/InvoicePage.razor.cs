/*
 * Shows one invoice, chosen by route id, as a hand-built render tree: an amount card with payment
 * and PDF actions, a history timeline and an items table. OnInitializedAsync loads the invoice,
 * fills singlePayment from any payment on record, and derives isPaid and isPaymentAccepted, which
 * BuildRenderTree reads to enable the Payment button and pick timeline entries. The Payment button
 * opens a dialog that calls back into SubmitPayment, which resubmits a rejected payment through
 * UpdatePayment or records a new one through CreatePayment. The two PDF actions open the same
 * invoice dialog, the download one behind a loading overlay.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using RaldaTor.AuthPages.Components.Dialog.InvoiceDialog;
using RaldaTor.AuthPages.Components.Dialog.PaymentDialog;
using RaldaTor.AuthPages.Components.Loading;
using RaldaTor.AuthPages.Components.Skeleton;
using MudBlazor;
using RaldaTor.Services.ClientRaldaTor.ClientZALRIVOPaymentServices;
using RaldaTor.Services.ClientRaldaTor.ClientZALRIVOInvoiceServices;
using RaldaTor.Shared.Enum;
using RaldaTor.Shared.DTOs.ZALRIVOInvoiceDTO;
using RaldaTor.Shared.DTOs.ZALRIVOPaymentDTO;
namespace RaldaTor.AuthPages.Dashboard.ServicesPage.InvoicePages;
/// <summary>
/// The int constraint means only whole-number ids match this page, and the bound number arrives in
/// InvoiceId before OnInitializedAsync reads it.
/// </summary>
[Route("/invoice/{InvoiceId:int}")]
public class InvoicePage : ComponentBase
{
    /// <summary>
    /// Emitted as raw markup at the top of every render, including the skeleton and 404 states. The
    /// three table rules left-align the first column and right-align every later one, so Item reads
    /// left while QTY, Price and the totals line up on the right. Below 325px wide the amount
    /// shrinks from 50px to 40px.
    /// </summary>
    private const string PageStyles = """
<style>
    .invoice-content-card {
        background-color: white;
        padding: 30px;
        border-radius: 15px;
    }

    .invoice-amount {
        font-size: 50px !important;
        text-transform: none !important;
        padding-bottom: 10px;
        color: #101642;
        margin: 0;
    }

    .custom-table-header,
    .custom-table-cell,
    .custom-table-footer {
        padding-left: 0 !important;
        padding-right: 0 !important;
        border-bottom: none !important;
        word-break: break-word;
    }
    .custom-table-header:not(:nth-child(1)),
    .custom-table-cell:not(:nth-child(1)),
    .custom-table-footer:not(:nth-child(1))
    {
        text-align: end !important;
    }

    .custom-table-header {
        color: #8899BF !important;
    }

    .custom-table-cell {
        color: #101642 !important;
    }

    .custom-table-footer {
        font-weight: bold;
        font-size: 17px !important;
        border-top: 1px solid rgba(224,224,224,1);
    }

    @media screen and (max-width: 325px)
    {
        .invoice-amount {
            font-size: 40px !important;
        }
    }
</style>
""";
    /// <summary>
    /// SVG inner markup in the string form that MudBlazor icon parameters take; each of these
    /// constants goes straight to an Icon attribute.
    /// </summary>
    private const string BackIcon = "<rect fill=\"none\" height=\"24\" width=\"24\"/><g><path d=\"M16.88,2.88L16.88,2.88c-0.49-0.49-1.28-0.49-1.77,0l-8.41,8.41c-0.39,0.39-0.39,1.02,0,1.41l8.41,8.41 c0.49,0.49,1.28,0.49,1.77,0l0,0c0.49-0.49,0.49-1.28,0-1.77L9.54,12l7.35-7.35C17.37,4.16,17.37,3.37,16.88,2.88z\"/></g>";
    private const string DownloadIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M16.59 9H15V4c0-.55-.45-1-1-1h-4c-.55 0-1 .45-1 1v5H7.41c-.89 0-1.34 1.08-.71 1.71l4.59 4.59c.39.39 1.02.39 1.41 0l4.59-4.59c.63-.63.19-1.71-.7-1.71zM5 19c0 .55.45 1 1 1h12c.55 0 1-.45 1-1s-.45-1-1-1H6c-.55 0-1 .45-1 1z\"/>";
    private const string CheckIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M9 16.17L5.53 12.7c-.39-.39-1.02-.39-1.41 0-.39.39-.39 1.02 0 1.41l4.18 4.18c.39.39 1.02.39 1.41 0L20.29 7.71c.39-.39.39-1.02 0-1.41-.39-.39-1.02-.39-1.41 0L9 16.17z\"/>";
    private const string PaymentIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M20 4H4c-1.11 0-1.99.89-1.99 2L2 18c0 1.11.89 2 2 2h16c1.11 0 2-.89 2-2V6c0-1.11-.89-2-2-2zm0 14H4v-6h16v6zm0-10H4V6h16v2z\"/>";
    private const string MailIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M22 6c0-1.1-.9-2-2-2H4c-1.1 0-2 .9-2 2v12c0 1.1.9 2 2 2h16c1.1 0 2-.9 2-2V6zm-2 0l-8 5-8-5h16zm0 12H4V8l8 5 8-5v10z\"/>";
    private const string ReceiptIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M19.5 3.5L18 2l-1.5 1.5L15 2l-1.5 1.5L12 2l-1.5 1.5L9 2 7.5 3.5 6 2 4.5 3.5 3 2v20l1.5-1.5L6 22l1.5-1.5L9 22l1.5-1.5L12 22l1.5-1.5L15 22l1.5-1.5L18 22l1.5-1.5L21 22V2l-1.5 1.5zM19 19.09H5V4.91h14v14.18zM6 15h12v2H6zm0-4h12v2H6zm0-4h12v2H6z\"/>";
    /// <summary>
    /// TitleStyle and DateStyle style the two text lines of a timeline entry; DateStyle keeps the
    /// date small and muted beneath the message.
    /// </summary>
    private const string TitleStyle = "text-transform: none !important; font-size: 15px !important;";
    private const string DateStyle = "text-transform: none !important; font-size: 10px !important; color: #8899BF !important";
    /// <summary>
    /// Full month name, two-digit day and four-digit year, used for every timeline date.
    /// </summary>
    private const string DateFormat = "MMMM dd, yyyy";

    /// <summary>
    /// Supplied by dependency injection: invoiceService and paymentService carry the invoice fetch
    /// and payment writes, dialogService opens every dialog here, and Snackbar reports failed
    /// writes.
    /// </summary>
    [Inject]
    private IClientZALRIVOPaymentService paymentService { get; set; }
    [Inject]
    private ISnackbar Snackbar { get; set;}
    [Inject]
    private IDialogService dialogService {get; set;}
    [Inject]
    private IClientZALRIVOInvoiceService invoiceService { get; set; }
    [Inject]
    private NavigationManager NavigationManager { get; set; }
    /// <summary>
    /// Bound from the route segment. OnParametersSet is not overridden, so the invoice is fetched
    /// only when the component is first initialized.
    /// </summary>
    [Parameter]
    public int InvoiceId { get; set; }
    /// <summary>
    /// Starts true so the Payment button stays disabled until OnInitializedAsync finds a missing or
    /// rejected payment; it is set true again after a successful submit or a confirmed dialog.
    /// </summary>
    public bool isPaid { get; set; } = true;
    /// <summary>
    /// Only OnInitializedAsync sets this, and never back to false; it adds the accepted entry at
    /// the top of the timeline.
    /// </summary>
    public bool isPaymentAccepted { get; set; }
    /// <summary>
    /// Set before the first await in OnInitializedAsync, so a render made while the fetch is
    /// pending shows the skeleton instead of the empty placeholder invoice.
    /// </summary>
    private bool isLoading;
    /// <summary>
    /// Starts as an empty instance and is replaced by the fetch result, which can be null; a null
    /// result renders the 404 text.
    /// </summary>
    public GetZALRIVOInvoiceDTO selectedInvoice { get; set; } = new GetZALRIVOInvoiceDTO();
    /// <summary>
    /// Model handed to the payment dialog. GetPaymentDetails fills it from an existing payment or,
    /// when there is none, with the ids of the first appointment, the first availed service and the
    /// invoice.
    /// </summary>
    public CreatePaymentDTO singlePayment = new CreatePaymentDTO();
    /// <summary>
    /// Holds the overlay from ShowLoading so CloseLoading can dismiss it; each call to ShowLoading
    /// replaces it.
    /// </summary>
    private IDialogReference loadingDialog;

    /// <summary>
    /// Builds the whole page imperatively. Sequence numbers are literal constants per source
    /// position so Blazor's diff can match frames between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, PageStyles);
        // Loading and a missing invoice both end the render early, after the styles have been
        // added.
        if (isLoading)
        {
            builder.OpenComponent<TableSkeletonLoading>(1);
            builder.CloseComponent();
            return;
        }
        if (selectedInvoice == null)
        {
            builder.AddMarkupContent(2, "<div><p>404</p>\n            <p>Page not found.</p></div>");
            return;
        }

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "pa-sm-10 pa-5");

        // The whole back row is clickable, not only the round icon button; both the row and the
        // button navigate through BackToInvoices.
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "d-flex align-center gap-3");
        builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, BackToInvoices));
        builder.AddAttribute(8, "style", "cursor: pointer; padding-bottom: 20px");
        builder.OpenComponent<MudIconButton>(9);
        builder.AddAttribute(10, "Variant", Variant.Outlined);
        builder.AddAttribute(11, "Icon", BackIcon);
        builder.AddAttribute(12, "Size", Size.Small);
        builder.AddAttribute(13, "Style", "color: #101642; border-radius: 50%;");
        builder.AddAttribute(14, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, BackToInvoices));
        builder.CloseComponent();
        builder.OpenComponent<MudText>(15);
        builder.AddAttribute(16, "Style", "color: #101642 !important; font-size: 15px !important; text-transform: none !important;");
        builder.AddAttribute(17, "ChildContent", (RenderFragment)(text => text.AddContent(18, "Back to invoices")));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(19, "div");
        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "d-flex flex-column justify-center gap-3");
        builder.AddAttribute(22, "style");

        builder.OpenElement(23, "div");
        builder.AddAttribute(24, "class", "invoice-content-card");
        builder.OpenComponent<MudText>(25);
        builder.AddAttribute(26, "Style", "font-size: 15px !important; color: #101642;");
        builder.AddAttribute(27, "ChildContent", (RenderFragment)(text =>
        {
            text.AddContent(28, "Invoice #");
            // Id and TotalAmount are added as values, so they render in their default string form.
            text.AddContent(29, selectedInvoice.Id);
        }));
        builder.CloseComponent();
        builder.OpenElement(30, "p");
        builder.AddAttribute(31, "Class", "fw-bold invoice-amount");
        // The amount is shown with a literal "P " prefix and no number formatting applied.
        builder.AddContent(32, "P ");
        builder.AddContent(33, selectedInvoice.TotalAmount);
        builder.CloseElement();
        builder.OpenElement(34, "div");
        builder.AddAttribute(35, "class", "d-flex gap-3");
        builder.OpenComponent<MudButton>(36);
        builder.AddAttribute(37, "Variant", Variant.Filled);
        builder.AddAttribute(38, "Class", "rounded-lg");
        // Tied to isPaid, so the button is clickable only when OnInitializedAsync found a missing
        // or rejected payment and no submission has succeeded since.
        builder.AddAttribute(39, "Disabled", isPaid);
        builder.AddAttribute(40, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, AddPayment));
        builder.AddAttribute(41, "Style", "text-transform: none !important; background-color: #101642; font-size: 10px; color: white; padding: 10px 40px;");
        builder.AddAttribute(42, "ChildContent", (RenderFragment)(text => text.AddContent(43, "Payment")));
        builder.CloseComponent();
        builder.OpenComponent<MudButton>(44);
        builder.AddAttribute(45, "Variant", Variant.Outlined);
        // d-none d-sm-block hides the preview button on the smallest screens, leaving only the
        // download icon there.
        builder.AddAttribute(46, "Class", "rounded-lg d-none d-sm-block");
        builder.AddAttribute(47, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenPDF));
        builder.AddAttribute(48, "Style", "text-transform: none !important; border: 1px solid #101642; font-size: 10px; color: #101642; padding: 10px 40px;");
        builder.AddAttribute(49, "ChildContent", (RenderFragment)(text => text.AddContent(50, "Invoice PDF")));
        builder.CloseComponent();
        builder.OpenComponent<MudIconButton>(51);
        builder.AddAttribute(52, "Variant", Variant.Outlined);
        builder.AddAttribute(53, "Class", "rounded-lg");
        builder.AddAttribute(54, "Icon", DownloadIcon);
        builder.AddAttribute(55, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, DownloadInvoicePDF));
        builder.AddAttribute(56, "Style", "border 1px solid #101642; color: #101642; padding: 10px;");
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(57, "div");
        builder.AddAttribute(58, "class", "invoice-content-card");
        builder.AddAttribute(59, "style", "word-break: break-word;");
        builder.OpenComponent<MudText>(60);
        builder.AddAttribute(61, "Class", "fw-bold");
        builder.AddAttribute(62, "Style", "text-transform: none !important; font-size: 25px !important; color: #101642");
        builder.AddAttribute(63, "ChildContent", (RenderFragment)(text => text.AddContent(64, "History")));
        builder.CloseComponent();
        builder.OpenComponent<MudTimeline>(65);
        builder.AddAttribute(66, "TimelinePosition", TimelinePosition.Top);
        // Entries go newest first: accepted, paid, sent, finalized, created. Sent and finalized
        // both show ApprovalDate, and created shows DateCreated.
        builder.AddAttribute(67, "ChildContent", (RenderFragment)(timeline =>
        {
            // Accepted and paid are checked independently, so an approved payment shows both
            // entries, while a payment that is neither rejected nor approved shows only the paid
            // entry.
            if (isPaymentAccepted)
            {
                AddTimelineItem(timeline, CheckIcon, "Invoice payment was accepted.", null);
            }
            if (isPaid)
            {
                // Shown only while isPaid is true. PaymentDate is set only once the payment dialog
                // has closed, after the payment's own re-render, so it may still be empty here.
                AddTimelineItem(timeline, PaymentIcon, "Invoice was paid.", selectedInvoice.PaymentDate?.ToString(DateFormat));
            }
            AddTimelineItem(timeline, MailIcon, $"Invoice was sent to {selectedInvoice.UserEmail}.", selectedInvoice.ApprovalDate.ToString(DateFormat));
            AddTimelineItem(timeline, ReceiptIcon, $"Invoice #{selectedInvoice.Id} was finalized.", selectedInvoice.ApprovalDate.ToString(DateFormat));
            AddTimelineItem(timeline, ReceiptIcon, $"Invoice #{selectedInvoice.Id} was created.", selectedInvoice.DateCreated.ToString(DateFormat));
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(68, "div");
        builder.AddAttribute(69, "class", "invoice-content-card");
        builder.OpenComponent<MudText>(70);
        builder.AddAttribute(71, "Class", "fw-bold");
        builder.AddAttribute(72, "Style", "text-transform: none !important; font-size: 25px !important; color: #101642;");
        builder.AddAttribute(73, "ChildContent", (RenderFragment)(text => text.AddContent(74, "Items")));
        builder.CloseComponent();
        builder.OpenComponent<MudTable<GetZALRIVOInvoiceItemDTO>>(75);
        builder.AddAttribute(76, "Style", "margin: 0 !important; padding: 0 !important;");
        builder.AddAttribute(77, "Hover", false);
        builder.AddAttribute(78, "Dense", true);
        builder.AddAttribute(79, "Elevation", 0);
        builder.AddAttribute(80, "Bordered", false);
        // Rows come straight from InvoiceItems; each one renders through RowTemplate below.
        builder.AddAttribute(81, "Items", selectedInvoice.InvoiceItems);
        builder.AddAttribute(82, "HorizontalScrollbar", true);
        builder.AddAttribute(83, "HeaderContent", (RenderFragment)(header =>
        {
            AddCell<MudTh>(header, "custom-table-header", "Item");
            AddCell<MudTh>(header, "custom-table-header", "QTY");
            AddCell<MudTh>(header, "custom-table-header", "Price");
            AddCell<MudTh>(header, "custom-table-header", "Total Amount");
        }));
        builder.AddAttribute(84, "RowTemplate", (RenderFragment<GetZALRIVOInvoiceItemDTO>)(context => row =>
        {
            // pre-wrap keeps line breaks and runs of spaces in the description as entered.
            AddCell<MudTd>(row, "custom-table-cell", context.Description, "white-space: pre-wrap;");
            AddCell<MudTd>(row, "custom-table-cell", context.Quantity.ToString());
            AddCell<MudTd>(row, "custom-table-cell", $"P {context.UnitPrice}");
            AddCell<MudTd>(row, "custom-table-cell", $"P {context.TotalPrice}");
        }));
        // Four cells match the four columns: Total sits under Item, the two middle cells stay
        // empty, and the invoice total sits under the Total Amount column, right-aligned by the
        // footer CSS.
        builder.AddAttribute(85, "FooterContent", (RenderFragment)(footer =>
        {
            AddCell<MudTd>(footer, "custom-table-footer", "Total");
            AddCell<MudTd>(footer, "custom-table-footer", null);
            AddCell<MudTd>(footer, "custom-table-footer", null);
            // This is the invoice's own TotalAmount, not a sum of the rows' TotalPrice values.
            AddCell<MudTd>(footer, "custom-table-footer", $"P {selectedInvoice.TotalAmount}");
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Renders one timeline entry: a filled dot holding the icon in white, and a content area with
    /// the message and, only when date is not null, a smaller date line beneath it.
    /// </summary>
    private void AddTimelineItem(RenderTreeBuilder builder, string icon, string message, string date)
    {
        builder.OpenComponent<MudTimelineItem>(0);
        builder.AddAttribute(1, "Size", Size.Medium);
        builder.AddAttribute(2, "DotStyle", "background-color: #101642; padding: 10px;");
        builder.AddAttribute(3, "Variant", Variant.Filled);
        builder.AddAttribute(4, "ItemDot", (RenderFragment)(dot =>
        {
            dot.OpenComponent<MudIcon>(0);
            dot.AddAttribute(1, "Icon", icon);
            dot.AddAttribute(2, "Style", "color: white;");
            dot.CloseComponent();
        }));
        builder.AddAttribute(5, "ItemContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudText>(0);
            content.AddAttribute(1, "Style", TitleStyle);
            content.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(0, message)));
            content.CloseComponent();
            // A null date leaves out the second text line entirely rather than rendering an empty
            // one; this happens when PaymentDate has no value.
            if (date != null)
            {
                content.OpenComponent<MudText>(3);
                content.AddAttribute(4, "Style", DateStyle);
                content.AddAttribute(5, "ChildContent", (RenderFragment)(text => text.AddContent(0, date)));
                content.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Adds one header or data cell of type TCell with a CSS class. A null style omits the Style
    /// parameter, and a null text omits ChildContent, giving the empty cell the footer needs; the
    /// numbers 0 to 3 stay fixed whichever parts are present.
    /// </summary>
    private static void AddCell<TCell>(RenderTreeBuilder builder, string cssClass, string text, string style = null) where TCell : IComponent
    {
        builder.OpenComponent<TCell>(0);
        builder.AddAttribute(1, "Class", cssClass);
        if (style != null)
        {
            builder.AddAttribute(2, "Style", style);
        }
        if (text != null)
        {
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(cell => cell.AddContent(0, text)));
        }
        builder.CloseComponent();
    }

    /// <summary>
    /// NavigateTo resolves a relative path against the app's base URI, not against the current
    /// /invoice/{id} address.
    /// </summary>
    private void BackToInvoices()
    {
        NavigationManager.NavigateTo("invoice-table");
    }

    /// <summary>
    /// Runs once when the component initializes. Order matters: GetPaymentDetails runs first so
    /// singlePayment is ready, then the status flags are derived, with isPaid reset to true so only
    /// a missing or rejected payment turns it off.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        isLoading = true;
        // If the fetch does not complete at once, Blazor renders here with isLoading true, and
        // renders again after this method returns.
        selectedInvoice = await invoiceService.GetZALRIVOInvoice(InvoiceId);
        // GetPaymentDetails enumerates InvoiceItems, so it runs only when both the invoice and its
        // item list exist.
        if (selectedInvoice != null && selectedInvoice.InvoiceItems != null)
        {
            GetPaymentDetails();
        }
        isPaid = true;
        // When the invoice or its items are null, isPaid stays true and isPaymentAccepted false; a
        // null invoice renders the 404 text anyway.
        if (selectedInvoice != null && selectedInvoice.InvoiceItems != null)
        {
            // Sources are tried in a fixed priority: availed-service payments, then appointment
            // payments, then the invoice's own Payment. With none of them the invoice counts as
            // unpaid, and only the first source that applies is inspected.
            if (selectedInvoice.InvoiceItems.Any(item => item.AvailedServicesDTO != null))
            {
                // && binds tighter than ||, so an item fails when its payment is rejected or when
                // it has no payment at all. One such item is enough: with one approved item and
                // one item lacking a payment, isPaid becomes false and, because of the else,
                // isPaymentAccepted is not set.
                if (selectedInvoice.InvoiceItems.Where(item => item.AvailedServicesDTO != null).Any(item => item.AvailedServicesDTO.Payment != null && item.AvailedServicesDTO.Payment.PaymentStatus == ApprovalStatus.Rejected || item.AvailedServicesDTO.Payment == null))
                {
                    isPaid = false;
                }
                else if(selectedInvoice.InvoiceItems.Where(item => item.AvailedServicesDTO != null).Any(item => item.AvailedServicesDTO.Payment != null && item.AvailedServicesDTO.Payment.PaymentStatus == ApprovalStatus.Approved))
                {
                    // Reached only when every availed item has a payment and none is rejected. One
                    // approved item marks the invoice accepted, while items that are neither
                    // rejected nor approved leave isPaid true without the accepted entry.
                    isPaymentAccepted = true;
                }
            }
            else if(selectedInvoice.InvoiceItems.Any(item => item.AppointmentDTO != null))
            {
                // Same rules as the availed-service branch, applied to appointment payments when
                // no item has an availed service.
                if(selectedInvoice.InvoiceItems.Where(item => item.AppointmentDTO != null).Any(item => item.AppointmentDTO.Payment != null && item.AppointmentDTO.Payment.PaymentStatus == ApprovalStatus.Rejected || item.AppointmentDTO.Payment == null))
                {
                    isPaid = false;
                }
                else if(selectedInvoice.InvoiceItems.Where(item => item.AppointmentDTO != null).Any(item => item.AppointmentDTO.Payment != null && item.AppointmentDTO.Payment.PaymentStatus == ApprovalStatus.Approved))
                {
                    isPaymentAccepted = true;
                }
            }
            else if (selectedInvoice.Payment != null)
            {
                // An invoice-level payment that is not rejected counts as paid, but this branch
                // never sets isPaymentAccepted, even for an approved status.
                if(selectedInvoice.Payment.PaymentStatus == ApprovalStatus.Rejected)
                {
                    isPaid = false;
                }
            }
            else
            {
                // Items exist but none links to an availed service or appointment and the invoice
                // has no payment of its own, so the Payment button is enabled.
                isPaid = false;   
            }
        }
        // Cleared after both flags are decided, so the next render shows the finished page with
        // its final state.
        isLoading = false;
    }
    /// <summary>
    /// Opens the payment dialog with the prefilled singlePayment, the invoice total and
    /// SubmitPayment as the callback the dialog invokes to save. Awaiting Result waits for the
    /// dialog to close.
    /// </summary>
    private async Task AddPayment()
    {
        var parameters = new DialogParameters
        {
            {"SubmitPayment", EventCallback.Factory.Create<CreatePaymentDTO>(this, SubmitPayment)},
            {"singlePayment", singlePayment},
            {"TotalAmount", selectedInvoice.TotalAmount}
        };

        var dialog = await dialogService.Show<AddPaymentDialog>("", parameters).Result;
        // Any close that is not a cancel is treated as a completed payment: isPaid is set, and
        // PaymentDate becomes today's local date at midnight so the paid entry gets a date line.
        if(!dialog.Canceled)
        {
            isPaid = true;
            selectedInvoice.PaymentDate = DateTime.Today;
            StateHasChanged();
        }
    } 
    /// <summary>
    /// Prefills singlePayment so a resubmission starts from the payment already on record. It
    /// follows the same source priority as OnInitializedAsync but keys on a payment being present
    /// rather than on its status. Precondition: selectedInvoice and its InvoiceItems are not null.
    /// </summary>
    private void GetPaymentDetails()
    {
        if(selectedInvoice.InvoiceItems.Any(item => item.AvailedServicesDTO != null && item.AvailedServicesDTO.Payment != null ))
        {
            // Takes the payment of the first item that has one, the item that matched the check above.
            var paymentDetails = selectedInvoice.InvoiceItems.Select(item => item.AvailedServicesDTO?.Payment).FirstOrDefault(payment => payment != null);
            singlePayment.Id = paymentDetails.Id;
            singlePayment.BankType = paymentDetails.BankType;
            singlePayment.Amount = paymentDetails.Amount;
            singlePayment.RefNo = paymentDetails.RefNo;
            singlePayment.AvailedServiceId = paymentDetails.AvailedServiceId;
            // The carousel is rebuilt as create DTOs pointing at the existing payment id;
            // PaymentImgs is assigned as it stands.
            singlePayment.PaymentCarousel = ConvertToCreatePaymentCarousel(paymentDetails.PaymentCarousel, paymentDetails.Id);
            singlePayment.PaymentImgs = paymentDetails.PaymentImgs;
        }
        else if (selectedInvoice.InvoiceItems.Any(item => item.AppointmentDTO != null && item.AppointmentDTO.Payment != null))
        {
            // The Any check above guarantees a match, so paymentDetails is not null here.
            var paymentDetails = selectedInvoice.InvoiceItems.Select(item => item.AppointmentDTO?.Payment).FirstOrDefault(payment => payment != null);
            singlePayment.Id = paymentDetails.Id;
            singlePayment.BankType = paymentDetails.BankType;
            singlePayment.Amount = paymentDetails.Amount;
            singlePayment.RefNo = paymentDetails.RefNo;
            singlePayment.AppointmentId = paymentDetails.AppointmentId;
            singlePayment.PaymentCarousel = ConvertToCreatePaymentCarousel(paymentDetails.PaymentCarousel, paymentDetails.Id);
            singlePayment.PaymentImgs = paymentDetails.PaymentImgs;
        }
        else if(selectedInvoice.Payment != null)
        {
            // Same field copy as the branches above, read from the invoice's own Payment.
            singlePayment.Id = selectedInvoice.Payment.Id;
            singlePayment.BankType = selectedInvoice.Payment.BankType;
            singlePayment.Amount = selectedInvoice.Payment.Amount;
            singlePayment.RefNo = selectedInvoice.Payment.RefNo;
            singlePayment.AppointmentId = selectedInvoice.Payment.AppointmentId;
            singlePayment.PaymentCarousel = ConvertToCreatePaymentCarousel(selectedInvoice.Payment.PaymentCarousel, selectedInvoice.Payment.Id);
            singlePayment.PaymentImgs = selectedInvoice.Payment.PaymentImgs;
        }
        else
        {
            // With no payment anywhere, only link ids are filled: the first appointment's id and
            // the first availed service's id when present, and always the invoice id, so a new
            // payment can be tied to them. Id keeps whatever it held.
            if(selectedInvoice.InvoiceItems.Any(item => item.AppointmentDTO != null))
            {
                singlePayment.AppointmentId = selectedInvoice.InvoiceItems.Where(item => item.AppointmentDTO != null).Select(item => item.AppointmentDTO.Id).FirstOrDefault();
            }
            if(selectedInvoice.InvoiceItems.Any(item => item.AvailedServicesDTO != null))
            {
                singlePayment.AvailedServiceId = selectedInvoice.InvoiceItems.Where(item => item.AvailedServicesDTO != null).Select(item => item.AvailedServicesDTO.Id).FirstOrDefault();
            }
            singlePayment.InvoiceId = selectedInvoice.Id;
        }
    }
    /// <summary>
    /// Maps each carousel entry to a create DTO carrying its image URL and the given payment id.
    /// request must not be null, since Select throws on a null source; an empty list yields an
    /// empty list.
    /// </summary>
    private List<CreateZALRIVOPaymentCarouselDTO> ConvertToCreatePaymentCarousel(List<GetPaymentCarouselDTO> request, int Id)
    {
        return request.Select(receipt => new CreateZALRIVOPaymentCarouselDTO
        {
            PaymentImageUrl = receipt.PaymentImageUrl,
            ZALRIVOPaymentId = Id,
        }).ToList();
    }
    /// <summary>
    /// Called by the payment dialog. If any payment on the invoice is rejected, at item level or on
    /// the invoice itself, the existing record is updated; otherwise a new one is created. Since
    /// the Payment button is enabled only for a missing or rejected payment, this separates a
    /// resubmission from a first submission.
    /// </summary>
    private async Task SubmitPayment(CreatePaymentDTO paymentRequest)
    {
        if(selectedInvoice.InvoiceItems.Any(item => item.AvailedServicesDTO != null && item.AvailedServicesDTO.Payment != null && item.AvailedServicesDTO.Payment.PaymentStatus == ApprovalStatus.Rejected)
        || selectedInvoice.InvoiceItems.Any(item => item.AppointmentDTO != null && item.AppointmentDTO.Payment != null && item.AppointmentDTO.Payment.PaymentStatus == ApprovalStatus.Rejected)
        || selectedInvoice.Payment != null && selectedInvoice.Payment.PaymentStatus == ApprovalStatus.Rejected)
        {
            var request = new UpdatePaymentDTO
            {
                Id = paymentRequest.Id.GetValueOrDefault(),
                BankType = paymentRequest.BankType,
                Amount = paymentRequest.Amount,
                RefNo = paymentRequest.RefNo,
                AvailedServiceId = paymentRequest.AvailedServiceId,
                AppointmentId = paymentRequest.AppointmentId,
                PaymentCarousel = paymentRequest.PaymentCarousel,
                PaymentImgs = paymentRequest.PaymentImgs
            };
            await UpdatePayment(request);
        }
        else
        {
            await CreatePayment(paymentRequest);
        }
    }
    /// <summary>
    /// Any nonzero result counts as success: isPaid is set, the page re-renders with the Payment
    /// button disabled, and the success dialog opens without being awaited. Zero shows an error
    /// snackbar and leaves isPaid unchanged.
    /// </summary>
    private async Task CreatePayment(CreatePaymentDTO paymentRequest)
    {
        var paymentDetailsResult = await paymentService.CreatePayment(paymentRequest);
        if (paymentDetailsResult != 0)
        {
            isPaid = true;
            StateHasChanged();
            dialogService.Show<SuccessfulPaymentDialog>("");
        }
        else
        {
            Snackbar.Add("Payment failed.", Severity.Error);
        }
    }
    /// <summary>
    /// The result is read as a code: 1 succeeds as in CreatePayment, 0 reports the payment as not
    /// found, 2 reports failure, and any other value asks the user to try later. Only code 1
    /// changes isPaid.
    /// </summary>
    private async Task UpdatePayment(UpdatePaymentDTO paymentRequest)
    {
        var result = await paymentService.UpdatePayment(paymentRequest);
        if(result == 1)
        {
            isPaid = true;
            StateHasChanged();
            dialogService.Show<SuccessfulPaymentDialog>("");
        }
        else if(result == 0)
        {
            Snackbar.Add("Payment not found", Severity.Warning);
        }
        else if(result == 2)
        {
            Snackbar.Add("Payment failed", Severity.Warning);
        }
        else
        {
            Snackbar.Add("Please make your request later", Severity.Warning);
        }
    }
    /// <summary>
    /// Opens the invoice dialog with isDownload false, extra-large and with a close button; it is
    /// not awaited, so the page does not wait for it to close.
    /// </summary>
    private void OpenPDF()
    {
        var options = new DialogOptions { MaxWidth = MaxWidth.ExtraLarge, CloseButton = true };

        var parameters = new DialogParameters
        {
            { "getInvoice", selectedInvoice },
            { "isDownload", false}
        };
        dialogService.Show<InvoicePDFDialog>("", parameters, options);
        
    }
    /// <summary>
    /// The loading overlay goes up before the PDF dialog runs, and it is closed once that dialog
    /// returns, whether or not it was cancelled.
    /// </summary>
    private async Task DownloadInvoicePDF()
    {
        ShowLoading();
        // Same parameters as OpenPDF except isDownload is true, and the dialog gets default
        // options.
        var parameters = new DialogParameters
        {
            { "getInvoice",  selectedInvoice },
            { "isDownload", true }
        };
        var pdfGeneratedSuccessfully = await dialogService.Show<InvoicePDFDialog>("", parameters).Result;
        CloseLoading();
    }
    /// <summary>
    /// The user cannot dismiss the overlay: there is no close button and a backdrop click does
    /// nothing, so it stays until CloseLoading runs.
    /// </summary>
    private void ShowLoading()
    {
        var options = new DialogOptions { CloseButton = false, BackdropClick = false };

        var dialogParameters = new DialogParameters
        {
            {"ContentText", "Downloading..."}
        };

        loadingDialog = dialogService.Show<LoadingAnimation>("", dialogParameters, options);
    }
    /// <summary>
    /// Does nothing when no overlay was ever shown; otherwise closes the most recent one stored by
    /// ShowLoading.
    /// </summary>
    private void CloseLoading()
    {
        loadingDialog?.Close();
    }
}
