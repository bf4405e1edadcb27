/*
 * Renders a read-only invoice dialog for one payment, built in code with RenderTreeBuilder instead
 * of Razor markup, and lets the user download the invoice as a PDF through JavaScript interop.
 * OnParametersSetAsync copies the payment's appointment or availed service into one-item lists
 * that back MudTable rows. BuildRenderTree then picks the appointment layout when an appointment
 * is present, otherwise the service layout, and feeds either one through the shared invoice
 * renderer with its own labels, invoice number, table and total. Small static helpers wrap each
 * element in a region, so every caller can number its frames from zero. The Download button calls
 * GeneratePdf, which targets the grid that carries the id pdf-content.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.JSInterop;
using MudBlazor;
using RaldaTor.AuthPages.Components.Buttons;
using RaldaTor.Shared.DTOs.AppoinmentDTO;
using RaldaTor.Shared.DTOs.ZALRIVOPaymentDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;
using RaldaTor.Shared.Enum;
using RaldaTor.Utilities;

namespace RaldaTor.AuthPages.Components.Dialog.PaymentDialog
{
    public class ViewPaymentDetailsDialog : ComponentBase
    {
        /// <summary>
        /// JS runtime used only by GeneratePdf to hand the rendered invoice to the browser-side PDF
        /// function.
        /// </summary>
        [Inject]
        private IJSRuntime JavaScript { get; set; }

        [Inject]
        private NavigationManager NavigationManager { get; set; }
        [CascadingParameter] private MudDialogInstance MudDialog { get; set; } = new MudDialogInstance();
        /// <summary>
        /// Required: OnParametersSetAsync and BuildRenderTree dereference it without a null check,
        /// so the dialog must always be opened with a payment.
        /// </summary>
        [Parameter] public GetAllPaymentsDTO payment { get; set; }

        /// <summary>
        /// Row source for the service summary table; OnParametersSetAsync leaves it holding zero or
        /// one item.
        /// </summary>
        private List<GetAvailedServicesDTO> userAvailedServices = new();
        /// <summary>
        /// Row source for the appointment summary table; like the service list it holds at most the
        /// single appointment of the current payment.
        /// </summary>
        private List<GetAppointmentDTO> appointmentsDTO = new();

        private const string CompanyName = "Example Consulting Co.";
        /// <summary>
        /// Contains HTML line breaks, so it is rendered through Markup rather than Text, which
        /// would show the tags as literal text.
        /// </summary>
        private const string CompanyAddress = "Unit 100 Example Bldg., <br>\nExample Ave., Example City<br>\n0900 000 0000";
        private const string LogoSource = "./images/ZALRIVOLogo/ZALRIVO_Logo.png";
        private const string DividerStyle = "border-bottom: 1px solid #738CAF";
        /// <summary>
        /// Shared by the phone, email, address, detail and reject-reason labels; the name label
        /// passes its own color-only style instead, so it is not kept on one line.
        /// </summary>
        private const string LabelStyle = "color: #929FAD!important; white-space: nowrap;";
        /// <summary>
        /// Applied to the long free-text values (the concern or service name and the reject
        /// reason); pre-wrap keeps the value's own line breaks.
        /// </summary>
        private const string ParagraphStyle = "text-align: justify; white-space: pre-wrap;  text-indent: 1rem;";
        private const string ClosingNote = "Note: It was a pleasure working with you and your team. We hope you will keep us in mind for future business projects. Thank You!";

        /// <summary>
        /// Raw style block emitted as the first frame of every render, so the classes used below
        /// (appointment-details, summary-container, total-row and the table classes) exist even
        /// before any dialog content is built.
        /// </summary>
        private const string DialogStyles = @"<style>
    .mud-typography-subtitle2 {
        font-family: 'Poppins' !important;
        font-weight: 400 !important;
        letter-spacing: .1px !important;
        font-size: 14px !important;
        color: #5F6E85 !important;
        text-transform: uppercase !important;
    }

    .mud-typography-subtitle1 {
        font-family: 'Poppins' !important;
        color: #43576F !important;
        font-weight: 400 !important;
        font-size: 13px !important;
        margin-top: 2px !important;
        text-transform: uppercase;
    }

    .tbl-parent1 {
        box-shadow: none;
        background-color: white;
        border-radius: 12px;
    }

        .tbl-parent1 th {
            font-family: 'Poppins' !important;
            font-weight: 600 !important;
            white-space: nowrap !important;
            padding-bottom: 18px !important;
            padding-top: 21px !important;
            letter-spacing: .3px !important;
            text-transform: uppercase !important;
            color: #43576F !important;
            font-size: 13px !important;
            border-bottom: 0px !important;
            border-top: 0px !important;
            background-color: #F6F7FB;
            border-bottom: 1px solid #E4E7EF !important;
        }

        .tbl-parent1 td {
            font-family: 'Poppins' !important;
            font-weight: 400 !important;
            letter-spacing: -.2px !important;
            color: #43576F !important;
            border-bottom: 1px solid #E4E7EF !important;
            font-size: 13px !important;
            text-transform: uppercase !important;
        }

    .mud-input-control > .mud-input-control-input-container > .mud-input-label.mud-input-label-inputcontrol {
        font-size: 17px !important;
        letter-spacing: -.2px !important;
        font-family: 'Poppins' !important;
        color: #929FAD !important;
        font-weight: 500 !important;
        text-transform: uppercase !important;
    }

    .mud-input > textarea.mud-input-root.mud-input-root-margin-dense,
    .mud-input > input.mud-input-root.mud-input-root-margin-dense,
    div.mud-input-slot.mud-input-root.mud-input-root-margin-dense {
        color: #42546A !important;
        padding-bottom: 5px !important;
        font-family: 'Poppins' !important;
        padding-top: 11px !important;
        font-size: 15px !important;
        font-weight: 400 !important;
    }

    .mud-input-control > .mud-input-control-input-container > div.mud-input.mud-input-text {
        border-bottom: 1px solid #F3F8FF !important;
    }

    .order-text {
        font-family: 'Poppins' !important;
        font-weight: 400 !important;
        letter-spacing: -.2px !important;
        font-size: 13px !important;
        color: #5F6E85 !important;
        text-transform: uppercase !important;
    }

    .appointment-details {
        border: 1px solid #E4E7EF;
        border-radius: 12px;
        min-height: 385px;
        overflow-x: hidden;
        padding: 20px;
    }

    .summary-container {
        border: 1px solid #E4E7EF;
        border-radius: 12px;
        padding: 20px;
    }

    .summary-header {
        font-size: 14px !important;
        font-weight: 600 !important;
        letter-spacing: .2px !important;
        margin-bottom: 25px;
    }

    .appointment-table th, .appointment-table td {
        font-family: 'Poppins' !important;
        font-size: 13px !important;
        text-transform: uppercase !important;
    }

    .appointment-table th {
        background-color: #F6F7FB;
        color: #43576F !important;
        font-weight: 600 !important;
        border-bottom: 1px solid #E4E7EF !important;
    }

    .appointment-table td {
        color: #43576F !important;
        font-weight: 400 !important;
        border-bottom: 1px solid #E4E7EF !important;
    }

    .total-row {
        border-bottom: 1px solid #A2A7B4 !important;
        padding-bottom: 12px;
    }

    .total-text {
        font-weight: 600 !important;
        font-size: 13px !important;
    }

</style>";

        /// <summary>
        /// Each call refills the lists from the payment's service and appointment, which the
        /// matching summary table renders as its rows. Each one is added whenever it is set.
        /// </summary>
        protected override Task OnParametersSetAsync()
        {
            // Clearing first keeps a repeated parameter set from appending the same item again and
            // showing duplicate rows.
            userAvailedServices.Clear();
            appointmentsDTO.Clear();
            if (payment.UserAvailedService != null)
            {
                userAvailedServices.Add(payment.UserAvailedService);

            }
            if (payment.ZALRIVOAppointment != null)
            {
                appointmentsDTO.Add(payment.ZALRIVOAppointment);
            }

            // Nothing is awaited, so the completed task is returned directly instead of marking
            // the method async.
            return Task.CompletedTask;   
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence 0 is fixed for the style block; the two invoice branches use separate
            // regions (1 and 2) so their inner frames never collide when the payment switches from
            // one kind to the other.
            builder.AddMarkupContent(0, DialogStyles);

            // Appointment wins: when a payment has both an appointment and a service, only the
            // appointment invoice is rendered because of the early return below. With neither set,
            // only the style block renders.
            if (payment.ZALRIVOAppointment != null)
            {
                builder.OpenRegion(1);
                // Invoice numbers are prefixed by kind, so an appointment with Id 42 shows "A-42"
                // while a service with Id 42 shows "B-42". Dates use ToShortDateString, so their
                // format follows the current culture.
                RenderInvoiceDialog(builder,
                    "Appointment ID: ", payment.ZALRIVOAppointment.Id,
                    $"A-{payment.ZALRIVOAppointment.Id}",
                    payment.ZALRIVOAppointment.Date.ToShortDateString(),
                    "Appointment Concern :", payment.ZALRIVOAppointment.BizConcern,
                    " SUMMARY OF APPOINTMENT :",
                    RenderAppointmentTable,
                    Helpers.FormatToPhilippinePeso(payment.ZALRIVOAppointment.Price));
                builder.CloseRegion();
                // Stops here so the service branch cannot also render a second dialog for the same
                // payment.
                return;
            }

            if (payment.UserAvailedService != null)
            {
                builder.OpenRegion(2);
                // The service name is used twice: as the title value after "SERVICE: " and again
                // as the detail value under "Service Name :".
                RenderInvoiceDialog(builder,
                    "SERVICE: ", payment.UserAvailedService.AvailedService,
                    $"B-{payment.UserAvailedService.Id}",
                    payment.UserAvailedService.AvailedDate.ToShortDateString(),
                    "Service Name :", payment.UserAvailedService.AvailedService,
                    " SUMMARY OF DETAILS :",
                    RenderServiceTable,
                    Helpers.FormatToPhilippinePeso(payment.UserAvailedService.Price));
                builder.CloseRegion();
            }
        }

        /// <summary>
        /// Builds the whole MudDialog: a title row with the Download button, a divider, then a grid
        /// holding the details block, the summary table with its total, and the closing note. Each
        /// nested RenderFragment renders into its child component's own builder, which is why its
        /// sequence numbers start again at 0.
        /// </summary>
        private void RenderInvoiceDialog(RenderTreeBuilder builder, string titlePrefix, object titleValue, string invoiceNumber, string invoiceDate, string detailLabel, object detailValue, string summaryTitle, RenderFragment summaryTable, string total)
        {
            builder.OpenComponent<MudBlazor.MudDialog>(0);
            builder.AddAttribute(1, "DialogContent", (RenderFragment)(dialogContent =>
            {
                dialogContent.OpenComponent<MudPaper>(0);
                dialogContent.AddComponentParameter(1, "Elevation", 0);
                dialogContent.AddComponentParameter(2, "Class", "mb-4");
                dialogContent.AddAttribute(3, "ChildContent", (RenderFragment)(paper =>
                {
                    paper.OpenElement(0, "div");
                    paper.AddAttribute(1, "class", "d-flex justify-content-between");
                    // The title mixes a string prefix with an object value; AddContent renders the
                    // value's string form, so numeric ids and text names both work.
                    RenderText(paper, 2, Typo.h4, "mb-6", "font-size: 19px!important;", title =>
                    {
                        title.AddContent(0, titlePrefix);
                        title.AddContent(1, titleValue);
                    });
                    paper.OpenComponent<SubmitButton>(3);
                    paper.AddComponentParameter(4, "button_name", "Download");
                    paper.AddComponentParameter(5, "className", "edit-btn mb-2");
                    // EventCallback.Factory.Create with this as receiver re-renders this component
                    // after GeneratePdf finishes.
                    paper.AddComponentParameter(6, "OnClick", EventCallback.Factory.Create(this, GeneratePdf));
                    paper.CloseComponent();
                    paper.CloseElement();

                    paper.OpenComponent<MudDivider>(7);
                    paper.AddComponentParameter(8, "Class", "mb-2");
                    paper.AddComponentParameter(9, "Style", DividerStyle);
                    paper.CloseComponent();

                    // Only this grid's content is meant for the PDF; the title and Download button
                    // sit outside it.
                    paper.OpenComponent<MudGrid>(10);
                    paper.AddComponentParameter(11, "Class", "p-3");
                    // This id must stay equal to the element id GeneratePdf passes to the
                    // JavaScript function, or the export finds nothing to print.
                    paper.AddComponentParameter(12, "id", "pdf-content");
                    paper.AddAttribute(13, "ChildContent", (RenderFragment)(grid =>
                    {
                        // xs 12 with md 12 keeps the details block full width on every breakpoint;
                        // the two items below pass only xs, so they stay full width too.
                        RenderItem(grid, 0, 12, null, 12, null, details => RenderDetails(details, invoiceNumber, invoiceDate, detailLabel, detailValue));
                        RenderItem(grid, 1, 12, null, null, null, summary => RenderSummary(summary, summaryTitle, summaryTable, total));
                        RenderItem(grid, 2, 12, null, null, null, note =>
                        {
                            note.OpenComponent<MudText>(0);
                            note.AddComponentParameter(1, "Typo", Typo.subtitle1);
                            note.AddComponentParameter(2, "Align", Align.Center);
                            note.AddComponentParameter(3, "Style", "font-weight: 400 !important; font-size: 13px !important");
                            note.AddAttribute(4, "ChildContent", Text(ClosingNote));
                            note.CloseComponent();
                        });
                    }));
                    paper.CloseComponent();
                }));
                dialogContent.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders the company and invoice header, then the client rows and the kind-specific
        /// detail row, all inside the bordered appointment-details box. Labels go through Markup so
        /// their icon tags render as HTML, while values go through AddContent and are shown as
        /// text.
        /// </summary>
        private void RenderDetails(RenderTreeBuilder builder, string invoiceNumber, string invoiceDate, string detailLabel, object detailValue)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "appointment-details");

            builder.OpenComponent<MudGrid>(2);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(grid =>
            {
                // xs 12, sm 12, md 6: the company block and the invoice lines stack below the md
                // breakpoint and sit side by side from md upward.
                RenderItem(grid, 0, 12, 12, 6, "d-flex flex-column gap-2", company =>
                {
                    company.OpenComponent<MudImage>(0);
                    company.AddComponentParameter(1, "Src", LogoSource);
                    company.AddComponentParameter(2, "Height", 80);
                    company.AddComponentParameter(3, "Width", 80);
                    company.AddComponentParameter(4, "ObjectFit", ObjectFit.Contain);
                    company.CloseComponent();
                    company.OpenElement(5, "div");
                    RenderText(company, 6, Typo.h4, "mb-1", "font-size: 14px!important; font-weight: 600!important;", Text(CompanyName));
                    RenderText(company, 7, Typo.h4, "mb-4", "font-size: 14px!important; font-weight: 400 !important;", Markup(CompanyAddress));
                    company.CloseElement();
                });
                // The md-only padding offsets the invoice lines only when they sit beside the
                // company block.
                RenderItem(grid, 1, 12, 12, 6, "pl-md-10 pt-md-10", invoice =>
                {
                    RenderInvoiceLine(invoice, 0, "Invoice Number:", invoiceNumber, "font-size: 14px!important; font-weight: 400!important;");
                    RenderInvoiceLine(invoice, 1, "Date:", invoiceDate, "font-size: 14px!important; font-weight: 400 !important;");
                });
            }));
            builder.CloseComponent();

            builder.OpenComponent<MudDivider>(4);
            builder.AddComponentParameter(5, "Class", "mb-5 mt-5");
            builder.AddComponentParameter(6, "Style", DividerStyle);
            builder.CloseComponent();

            RenderText(builder, 7, Typo.subtitle2, null, "font-weight: 600!important; color: #4A5C83!important;", Text("Client Details"));

            // The four client rows pass null as the value style, so RenderText adds no Style
            // parameter and the values keep the default typography.
            RenderDetailRow(builder, 8, "d-flex justify-content-between mt-4 mb-3", "color: #929FAD!important;", "<i class=\"fa-solid fa-user pr-2\"></i> Name :", null, payment.FullName);
            RenderDetailRow(builder, 9, "d-flex justify-content-between mt-4 mb-3", LabelStyle, "<i class=\"fa-solid fa-phone pr-2\"></i> Phone :", null, payment.Phone);
            RenderDetailRow(builder, 10, "d-flex justify-content-between mt-4 mb-3", LabelStyle, "<i class=\"fa-solid fa-envelope pr-2\"></i> Email :", null, payment.Email);
            RenderDetailRow(builder, 11, "d-flex justify-content-between mt-4 mb-3", LabelStyle, "<i class=\"fa-solid fa-location-dot pr-2\"></i> Address :", null, payment.Address);
            // Uses a column layout instead of space-between because the concern or service text
            // can be long and is indented by ParagraphStyle.
            RenderDetailRow(builder, 12, "d-flex flex-column mt-4 mb-3", LabelStyle, detailLabel, ParagraphStyle, detailValue);

            // The reject reason is shown only for Rejected or Canceled payments; every other
            // status omits the row and its region entirely.
            if (payment.ApprovalStatus == ApprovalStatus.Rejected || payment.ApprovalStatus == ApprovalStatus.Canceled)
            {
                RenderDetailRow(builder, 13, "d-flex flex-column mt-4 mb-3", LabelStyle, "Reject Reason :", ParagraphStyle, payment.RejectReason);
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Renders the bordered summary box: a header with icon and title, the caller's table
        /// fragment, and a TOTAL row with the preformatted amount. The table comes in as a
        /// RenderFragment so one layout serves both the appointment and service tables.
        /// </summary>
        private void RenderSummary(RenderTreeBuilder builder, string summaryTitle, RenderFragment summaryTable, string total)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "summary-container");
            RenderText(builder, 2, Typo.h4, "summary-header", null, header =>
            {
                header.OpenComponent<MudImage>(0);
                header.AddComponentParameter(1, "Style", "height: 24px; width: 25px;");
                header.AddComponentParameter(2, "Class", "mr-1");
                header.AddComponentParameter(3, "Src", "images/order_imgs/file.png");
                header.CloseComponent();
                header.AddContent(4, summaryTitle);
            });

            // Adding the fragment as content runs the table method in place, which reads the list
            // filled in OnParametersSetAsync.
            builder.AddContent(3, summaryTable);

            builder.OpenElement(4, "div");
            // The negative top margin pulls the total row up toward the table above it.
            builder.AddAttribute(5, "class", "d-flex justify-content-between total-row mt-n12 px-4 px-sm-7");
            RenderText(builder, 6, Typo.subtitle1, "total-text mt-n1 mb-1", null, Text("TOTAL :"));
            RenderText(builder, 7, Typo.subtitle1, "mt-n1 mb-1", "font-weight: 600!important; font-size: 13px!important;", Text(total));
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds the appointment table over the one-item appointment list with five columns. The
        /// row template is a lambda returning a lambda: for each appointment context it returns the
        /// fragment that renders that row's cells.
        /// </summary>
        private void RenderAppointmentTable(RenderTreeBuilder builder)
        {
            RenderTable(builder, appointmentsDTO, header =>
            {
                RenderCell<MudTh>(header, 0, null, Text("Date"));
                RenderCell<MudTh>(header, 1, "text-center", Text("Time Start"));
                RenderCell<MudTh>(header, 2, "text-center", Text("Time End"));
                RenderCell<MudTh>(header, 3, "text-center", Text("Bank Type"));
                RenderCell<MudTh>(header, 4, "text-center", Text("Amount"));
            }, context => row =>
            {
                RenderCell<MudTd>(row, 0, null, Text(context.Date.ToShortDateString()));
                RenderCell<MudTd>(row, 1, "text-center", cell =>
                {
                    // Start and End are nullable; a missing time shows a dash instead of a
                    // formatted value, so an appointment without a set slot still renders a full
                    // row.
                    if (!context.Start.HasValue)
                    {
                        cell.AddMarkupContent(0, "<span> - </span>");
                        return;
                    }
                    cell.AddContent(1, Helpers.FormatTime(context.Start.GetValueOrDefault()));
                });
                RenderCell<MudTd>(row, 2, "text-center", cell =>
                {
                    if (!context.End.HasValue)
                    {
                        cell.AddMarkupContent(0, "<span> - </span>");
                        return;
                    }
                    cell.AddContent(1, Helpers.FormatTime(context.End.GetValueOrDefault()));
                });
                // Bank type comes from the payment, not from the row item, so every row would show
                // the same bank.
                RenderCell<MudTd>(row, 3, "text-center", cell => cell.AddContent(0, payment.BankType));
                RenderCell<MudTd>(row, 4, "text-center", cell => cell.AddContent(0, Helpers.FormatToPhilippinePeso(context.Price)));
            });
        }

        /// <summary>
        /// Same pattern as the appointment table but with four columns. The service row has no time
        /// columns, and the date comes from AvailedDate.
        /// </summary>
        private void RenderServiceTable(RenderTreeBuilder builder)
        {
            RenderTable(builder, userAvailedServices, header =>
            {
                RenderCell<MudTh>(header, 0, null, Text("Service"));
                RenderCell<MudTh>(header, 1, "text-center", Text("Availed Date"));
                RenderCell<MudTh>(header, 2, "text-center", Text("Bank Type"));
                RenderCell<MudTh>(header, 3, "text-center", Text("Amount"));
            }, context => row =>
            {
                RenderCell<MudTd>(row, 0, null, cell => cell.AddContent(0, context.AvailedService));
                RenderCell<MudTd>(row, 1, "text-center", Text(context.AvailedDate.ToShortDateString()));
                RenderCell<MudTd>(row, 2, "text-center", cell => cell.AddContent(0, payment.BankType));
                RenderCell<MudTd>(row, 3, "text-center", cell => cell.AddContent(0, Helpers.FormatToPhilippinePeso(context.Price)));
            });
        }

        /// <summary>
        /// Generic wrapper that fixes the table styling and passes the caller's header and row
        /// template through unchanged. TItem is inferred from the list, so MudTable receives the
        /// right item type for its RowTemplate context.
        /// </summary>
        private static void RenderTable<TItem>(RenderTreeBuilder builder, IEnumerable<TItem> items, RenderFragment headerContent, RenderFragment<TItem> rowTemplate)
        {
            builder.OpenComponent<MudTable<TItem>>(0);
            builder.AddComponentParameter(1, "Items", items);
            builder.AddComponentParameter(2, "Class", "tbl-parent1 appointment-table");
            builder.AddComponentParameter(3, "Hover", true);
            builder.AddComponentParameter(4, "Breakpoint", Breakpoint.Sm);
            builder.AddComponentParameter(5, "LoadingProgressColor", Color.Info);
            builder.AddComponentParameter(6, "Elevation", 0);
            builder.AddComponentParameter(7, "HeaderContent", headerContent);
            builder.AddComponentParameter(8, "RowTemplate", rowTemplate);
            builder.CloseComponent();
        }

        /// <summary>
        /// TCell is MudTh or MudTd here. The region lets each caller pass its own column index as
        /// sequence while the inner frames stay fixed at 0 to 2.
        /// </summary>
        private static void RenderCell<TCell>(RenderTreeBuilder builder, int sequence, string cssClass, RenderFragment content) where TCell : IComponent
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<TCell>(0);
            // A null class is skipped rather than passed, so the component keeps its default
            // class; first columns use this to stay left aligned.
            if (cssClass != null)
            {
                builder.AddComponentParameter(1, "class", cssClass);
            }
            builder.AddAttribute(2, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Wraps content in a MudItem with an xs width and optional sm and md widths. Null widths
        /// and class are omitted, leaving MudItem's defaults in place instead of sending null
        /// values.
        /// </summary>
        private static void RenderItem(RenderTreeBuilder builder, int sequence, int xs, int? sm, int? md, string cssClass, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudItem>(0);
            builder.AddComponentParameter(1, "xs", xs);
            if (sm.HasValue)
            {
                builder.AddComponentParameter(2, "sm", sm.Value);
            }
            if (md.HasValue)
            {
                builder.AddComponentParameter(3, "md", md.Value);
            }
            if (cssClass != null)
            {
                builder.AddComponentParameter(4, "Class", cssClass);
            }
            builder.AddAttribute(5, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Central MudText builder used by almost every label and value; class and style are
        /// optional and left unset when null.
        /// </summary>
        private static void RenderText(RenderTreeBuilder builder, int sequence, Typo typo, string cssClass, string style, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudText>(0);
            builder.AddComponentParameter(1, "Typo", typo);
            if (cssClass != null)
            {
                builder.AddComponentParameter(2, "Class", cssClass);
            }
            if (style != null)
            {
                builder.AddComponentParameter(3, "Style", style);
            }
            builder.AddAttribute(4, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// One label/value line of the invoice block. The label style is fixed at weight 600, while
        /// the value style is supplied so callers can vary it.
        /// </summary>
        private static void RenderInvoiceLine(RenderTreeBuilder builder, int sequence, string label, string value, string valueStyle)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex justify-content-between");
            RenderText(builder, 2, Typo.h4, "mb-2", "font-size: 14px!important; font-weight: 600!important;", Text(label));
            RenderText(builder, 3, Typo.h4, "mb-2", valueStyle, Text(value));
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Label and value on one row. labelMarkup is emitted as raw HTML so callers can include
        /// icon tags; value is an object added as text content, so strings and other values render
        /// without HTML interpretation.
        /// </summary>
        private static void RenderDetailRow(RenderTreeBuilder builder, int sequence, string rowClass, string labelStyle, string labelMarkup, string valueStyle, object value)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", rowClass);
            RenderText(builder, 2, Typo.subtitle1, null, labelStyle, Markup(labelMarkup));
            RenderText(builder, 3, Typo.subtitle1, null, valueStyle, content => content.AddContent(0, value));
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Text content is HTML-encoded by the renderer; use Markup instead when the string carries
        /// tags.
        /// </summary>
        private static RenderFragment Text(string text) => content => content.AddContent(0, text);

        /// <summary>
        /// Emits the string as raw HTML with no encoding, so it should only receive the fixed label
        /// and address strings passed in this class.
        /// </summary>
        private static RenderFragment Markup(string markup) => content => content.AddMarkupContent(0, markup);

        /// <summary>
        /// Invoked by the Download button. It passes the pdf-content element id and an options
        /// object to the JavaScript function, and the serialized options keep the property names
        /// given here.
        /// </summary>
        private async Task GeneratePdf()
        {
            var pdfOptions = new
            {
                margin = 2,
                filename = "invoice.pdf",
                imageType = new { type = "jpeg", quality = 0.98 },
                html2canvas = new { scale = 2 },
                jsPDF = new { unit = "pt", format = "A4", orientation = "portrait" }
            };
            // InvokeVoidAsync waits for the JavaScript call to finish and surfaces a JS error as
            // an exception in this handler.
            await JavaScript.InvokeVoidAsync("html2pdfInterop.generatePdf", "pdf-content", pdfOptions);
        }
    }

}
