/*
 * Renders an invoice as a MudBlazor dialog and exports its printable area to a PDF through a
 * JavaScript helper. BuildRenderTree builds the dialog by hand as nested render fragments: the
 * dialog content, then a paper holding the header grid, the item table and the total. Each piece
 * comes from small static helpers that each wrap one MudBlazor component in its own region.
 * Invoice data arrives through the getInvoice parameter and is only read while rendering. With
 * isDownload set, the dialog stays hidden, exports the PDF and closes itself; otherwise the user
 * starts the export with the Download button.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MudBlazor;
using RaldaTor.AuthPages.Components.Buttons;
using RaldaTor.Shared.DTOs.ZALRIVOInvoiceDTO;
using RaldaTor.Utilities;

namespace RaldaTor.AuthPages.Components.Dialog.InvoiceDialog
{
    public class InvoicePDFDialog : ComponentBase
    {
        /// <summary>
        /// Raw style block emitted as markup ahead of the dialog on every render, so these rules
        /// apply to the page wherever the dialog is shown. Many rules use !important so they win
        /// over MudBlazor's own component styles.
        /// </summary>
        private const string DialogStyles = @"<style>
    .btn-submit:hover {
        background-color: #060817 !important;
    }

    .mud-input.mud-input-outlined {
        background: white !important;
        border-radius: 5px !important;
    }

        .mud-input.mud-input-outlined.mud-input-adorned-end {
            background: white !important;
            border-radius: 5px !important;
        }

    .mud-picker .mud-overlay .mud-overlay-scrim.mud-overlay-dark {
        display: none !important
    }

    .mud-picker-datepicker-toolbar, .mud-picker-timepicker-toolbar {
        background-color: #101642 !important;
    }

    mud-typography-subtitle2 {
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
        font-weight: 500 !important;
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

    .mud-dialog.loading-dialog .mud-dialog-container .mud-overlay {
        display: none !important;
    }
</style>
";

        /// <summary>
        /// Inline styles shared by the heading and body text of the header grid and the detail
        /// blocks, so all blocks keep the same weight and size.
        /// </summary>
        private const string HeadingStyle = "font-size: 14px!important; font-weight: 600!important;";
        private const string BodyStyle = "font-size: 14px!important; font-weight: 400 !important;";
        private const string DividerStyle = "border-bottom: 1px solid #738CAF";

        /// <summary>
        /// When true, the dialog runs as an invisible exporter: it is rendered hidden, produces the
        /// PDF during initialization and closes itself.
        /// </summary>
        [Parameter]
        public bool isDownload { get; set; }

        [Inject]
        private IDialogService DialogService { get; set; }

        [Inject]
        private IJSRuntime JavaScript { get; set; }

        /// <summary>
        /// Supplied by the MudBlazor dialog host; Close on it ends the dialog and hands the result
        /// back to whoever opened it.
        /// </summary>
        [CascadingParameter]
        private MudDialogInstance MudDialog { get; set; } = new MudDialogInstance();

        /// <summary>
        /// Every field shown in the header, the detail blocks, the table and the total is read from
        /// this object at render time.
        /// </summary>
        [Parameter]
        public GetZALRIVOInvoiceDTO getInvoice { get; set; } = new GetZALRIVOInvoiceDTO();

        /// <summary>
        /// In download mode the PDF is made before the user could see anything, and the dialog then
        /// closes with an Ok(true) result.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Awaiting here yields, so the framework renders the component once before the export
            // runs. That puts the element with id content-to-pdf on the page for the JavaScript
            // side to find.
            await Task.Delay(500);
            if (isDownload)
            {
                await GeneratePDF();
                // Reached only if the export finishes without throwing; if GeneratePdf fails, the
                // dialog stays open.
                MudDialog.Close(DialogResult.Ok(true));
            }
        }

        /// <summary>
        /// Shared by the automatic download path and the Download button's click callback.
        /// </summary>
        public async Task GeneratePDF()
        {
            // The last argument must match the id given to the MudPaper in BuildDialogContent, or
            // the helper is pointed at an element that does not exist.
            await Helpers.GeneratePdf(JavaScript, "zalrivo", "content-to-pdf");
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, DialogStyles);
            builder.OpenComponent<MudDialog>(1);
            // In download mode d-none hides the dialog. The loading-dialog class pairs with the
            // style rule that hides that dialog's overlay, so the export leaves no visible trace.
            builder.AddComponentParameter(2, "Class", isDownload ? "d-none loading-dialog shadow-none" : "d-block");
            // The method group is cast to RenderFragment so the dialog calls back into
            // BuildDialogContent when it renders its content slot.
            builder.AddComponentParameter(3, "DialogContent", (RenderFragment)BuildDialogContent);
            builder.CloseComponent();
        }

        private void BuildDialogContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mb-4");
            builder.AddAttribute(2, "style", "min-width: 700px;");

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "d-flex justify-content-between px-3");
            // AddContent encodes the id as text, so the title reads as "Invoice #" followed by the
            // id's string form.
            AddText(builder, 5, Typo.h4, "mb-6", "font-size: 19px!important;", title =>
            {
                title.AddContent(0, "Invoice #");
                title.AddContent(1, getInvoice.Id);
            });
            builder.OpenComponent<SubmitButton>(6);
            builder.AddComponentParameter(7, "button_name", "Download");
            builder.AddComponentParameter(8, "className", "edit-btn mb-2");
            // EventCallback.Factory.Create binds the callback to this component, so the component
            // re-renders after the click's export task completes.
            builder.AddComponentParameter(9, "OnClick", EventCallback.Factory.Create(this, GeneratePDF));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenComponent<MudDivider>(10);
            builder.AddComponentParameter(11, "Class", "mb-2 px-3");
            builder.AddComponentParameter(12, "Style", DividerStyle);
            builder.CloseComponent();

            builder.OpenComponent<MudPaper>(13);
            builder.AddComponentParameter(14, "Elevation", 0);
            builder.AddComponentParameter(15, "Class", "mb-4 px-3");
            // Passed as an unmatched attribute that ends up as the id of the paper's element; only
            // content inside this paper is what the PDF export targets.
            builder.AddComponentParameter(16, "id", "content-to-pdf");
            builder.AddComponentParameter(17, "ChildContent", (RenderFragment)BuildInvoiceContent);
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Content of the printable paper, in order: header grid, item table, total row and the
        /// closing note.
        /// </summary>
        private void BuildInvoiceContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudGrid>(0);
            builder.AddComponentParameter(1, "Class", "p-3");
            builder.AddComponentParameter(2, "ChildContent", (RenderFragment)BuildHeaderGrid);
            builder.CloseComponent();

            builder.OpenComponent<MudTable<GetZALRIVOInvoiceItemDTO>>(3);
            // The table renders one row per invoice item through BuildTableRow.
            builder.AddComponentParameter(4, "Items", getInvoice.InvoiceItems);
            builder.AddComponentParameter(5, "Class", "tbl-parent1 appointment-table mt-2 px-3");
            builder.AddComponentParameter(6, "Hover", true);
            builder.AddComponentParameter(7, "Breakpoint", Breakpoint.None);
            builder.AddComponentParameter(9, "Elevation", 0);
            builder.AddComponentParameter(10, "HeaderContent", (RenderFragment)BuildTableHeader);
            builder.AddComponentParameter(11, "RowTemplate", (RenderFragment<GetZALRIVOInvoiceItemDTO>)BuildTableRow);
            builder.CloseComponent();

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "d-flex justify-content-between total-row mt-n12 px-4 mx-4");
            AddText(builder, 14, Typo.subtitle1, "total-text mt-n1 mb-1", null, label => label.AddContent(0, "TOTAL :"));
            // The total shown is TotalAmount from the invoice object, formatted as pesos; it is
            // not summed from the rows above.
            AddText(builder, 15, Typo.subtitle1, "mt-n1 mb-1", "font-weight: 600!important; font-size: 13px!important;",
                amount => amount.AddContent(0, Helpers.FormatToPhilippinePeso(getInvoice.TotalAmount)));
            builder.CloseElement();

            AddText(builder, 16, Typo.subtitle1, "mt-2 mx-3", "font-weight: 400 !important; font-size: 13px !important; margin-top: 20px !important",
                note => note.AddContent(0, "Note: It was a pleasure working with you and your team. We hope you will keep us in mind for future business projects. Thank You!"),
                Align.Center);
        }

        private void BuildHeaderGrid(RenderTreeBuilder builder)
        {
            // Two half-width items (xs 6 of 12 grid columns) put the company block on the left and
            // the invoice number and date on the right.
            AddItem(builder, 0, 6, null, null, company =>
            {
                company.OpenElement(0, "div");
                company.OpenComponent<MudImage>(1);
                company.AddComponentParameter(2, "Width", (int?)80);
                company.AddComponentParameter(3, "Height", (int?)80);
                company.AddComponentParameter(4, "Src", "./images/ZALRIVOLogo/ZALRIVO_Logo.png");
                company.AddComponentParameter(5, "ObjectFit", ObjectFit.Contain);
                company.CloseComponent();
                AddText(company, 6, Typo.h4, "mb-1", HeadingStyle, name => name.AddMarkupContent(0, "Example Advisory Co."));
                // AddMarkupContent renders the string as raw HTML, which is why the br tags here
                // break lines instead of appearing as text.
                AddText(company, 7, Typo.h4, "mb-4", BodyStyle, address => address.AddMarkupContent(0,
                    "100 Example Bldg. <br>\n Sample Avenue, Example City <br>\n 0900 000 0000"));
                company.CloseElement();
            });

            AddItem(builder, 1, 6, null, "text-align: right", summary =>
            {
                AddText(summary, 0, Typo.h4, "mb-1", "font-size: 20px!important; font-weight: 600!important;",
                    heading => heading.AddMarkupContent(0, "INVOICE"));
                // Fixed labels and br tags go in as markup, while the id and date go in as
                // separate text frames, so invoice values are always HTML-encoded.
                AddText(summary, 1, Typo.h4, "mb-4", BodyStyle, details =>
                {
                    details.AddMarkupContent(0, "Number: ");
                    details.AddContent(1, getInvoice.Id);
                    details.AddMarkupContent(2, " <br>\n Date: ");
                    // ToShortDateString uses the current culture, so the date format follows the
                    // culture in effect while rendering.
                    details.AddContent(3, getInvoice.DateCreated.ToShortDateString());
                    details.AddMarkupContent(4, " <br>");
                });
            });

            builder.OpenComponent<MudDivider>(2);
            builder.AddComponentParameter(3, "Class", "mb-2");
            builder.AddComponentParameter(4, "Style", DividerStyle);
            builder.CloseComponent();

            // Three detail blocks of xs 4 each fill one 12-column row under the divider. Null
            // fields render as empty text, but their br separators still appear.
            AddDetailsBlock(builder, 5, "BILLED TO", details =>
            {
                details.AddContent(0, getInvoice.FullName);
                details.AddMarkupContent(1, " <br>\n ");
                details.AddContent(2, getInvoice.Address);
                details.AddMarkupContent(3, " <br>\n ");
                details.AddContent(4, getInvoice.Contact);
                details.AddMarkupContent(5, " <br>\n ");
                details.AddContent(6, getInvoice.UserEmail);
            });

            AddDetailsBlock(builder, 6, "BUSINESS DETAILS", details =>
            {
                details.AddContent(0, getInvoice.BusinessName);
                details.AddMarkupContent(1, " <br>\n ");
                details.AddContent(2, getInvoice.BusinessAddress);
                details.AddMarkupContent(3, " <br>\n ");
                details.AddContent(4, getInvoice.BusinessPhone);
                details.AddMarkupContent(5, " <br>\n ");
                details.AddContent(6, getInvoice.BusinessEmail);
            });

            AddDetailsBlock(builder, 7, "PAYABLE TO", details => details.AddMarkupContent(0,
                "Account Name <br>\n Example Advisory Co. <br>\n Account Number <br>\n Example Bank - 0000-0000-00"));
        }

        /// <summary>
        /// Column order here must match the cell order in BuildTableRow, or headers and values go
        /// out of line.
        /// </summary>
        private static void BuildTableHeader(RenderTreeBuilder builder)
        {
            AddHeaderCell(builder, 0, null, "Description");
            AddHeaderCell(builder, 1, "text-center", "Quantity");
            AddHeaderCell(builder, 2, "text-center", "Price");
            AddHeaderCell(builder, 3, "text-center", "Total");
        }

        /// <summary>
        /// Static because a row depends only on its item; MudTable calls this once per item and
        /// renders the fragment it returns.
        /// </summary>
        private static RenderFragment BuildTableRow(GetZALRIVOInvoiceItemDTO context) => builder =>
        {
            AddCell(builder, 0, null, context.Description);
            AddCell(builder, 1, "text-center", context.Quantity);
            AddCell(builder, 2, "text-center", context.UnitPrice);
            AddCell(builder, 3, "text-center", context.TotalPrice);
        };

        /// <summary>
        /// Builds a third-width grid item with a heading line and a body line. The title is added
        /// as raw markup, so it should only be a fixed string, never user data.
        /// </summary>
        private static void AddDetailsBlock(RenderTreeBuilder builder, int sequence, string title, RenderFragment body)
        {
            AddItem(builder, sequence, 4, "mt-1", null, block =>
            {
                block.OpenElement(0, "div");
                AddText(block, 1, Typo.h4, "mb-1", HeadingStyle, heading => heading.AddMarkupContent(0, title));
                AddText(block, 2, Typo.h4, "mb-4", BodyStyle, body);
                block.CloseElement();
            });
        }

        /// <summary>
        /// Wraps the component in a region so its inner sequence numbers start at zero without
        /// clashing with the caller's numbers; the caller's sequence number alone places the whole
        /// item.
        /// </summary>
        private static void AddItem(RenderTreeBuilder builder, int sequence, int xs, string cssClass, string style, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudItem>(0);
            builder.AddComponentParameter(1, "xs", xs);
            // A null class or style is left out entirely, so MudItem keeps its own default instead
            // of getting a null parameter.
            if (cssClass != null)
            {
                builder.AddComponentParameter(2, "Class", cssClass);
            }
            if (style != null)
            {
                builder.AddComponentParameter(3, "Style", style);
            }
            builder.AddComponentParameter(4, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Unlike class, the optional style and alignment are only set when given. Class is always
        /// passed, even when null.
        /// </summary>
        private static void AddText(RenderTreeBuilder builder, int sequence, Typo typo, string cssClass, string style, RenderFragment content, Align? align = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudText>(0);
            builder.AddComponentParameter(1, "Typo", typo);
            if (align.HasValue)
            {
                builder.AddComponentParameter(2, "Align", align.Value);
            }
            // Set even when cssClass is null; one call, the TOTAL label, passes a style of null
            // but always a class.
            builder.AddComponentParameter(3, "Class", cssClass);
            if (style != null)
            {
                builder.AddComponentParameter(4, "Style", style);
            }
            builder.AddComponentParameter(5, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Header cells get plain encoded text. The lower-case "class" name is passed through as an
        /// attribute, while AddCell uses the Class parameter.
        /// </summary>
        private static void AddHeaderCell(RenderTreeBuilder builder, int sequence, string cssClass, string text)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudTh>(0);
            if (cssClass != null)
            {
                builder.AddComponentParameter(1, "class", cssClass);
            }
            // The lambda captures text, so each header cell keeps its own label.
            builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(cell => cell.AddContent(0, text)));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Takes object so strings and numbers can share one helper; AddContent renders the value's
        /// string form and renders nothing for null.
        /// </summary>
        private static void AddCell(RenderTreeBuilder builder, int sequence, string cssClass, object value)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudTd>(0);
            if (cssClass != null)
            {
                builder.AddComponentParameter(1, "Class", cssClass);
            }
            // The captured value is the item's field value read when the row fragment ran, not a
            // live reference to the item.
            builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(cell => cell.AddContent(0, value)));
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
