/*
 * Renders a modal sales report for one branch session by building the Blazor render tree by hand
 * instead of from Razor markup. BuildRenderTree opens a MudDialog and places RenderPaperContent
 * inside it. That method adds the heading, a grid with the best-sellers card and the sale-summary
 * card, and a close button wired to the cascaded dialog instance. All figures come from the
 * sessionDTO parameter. Each helper that renders a repeated piece wraps its output in a region
 * under a caller-supplied sequence number, so its inner sequence numbers can restart at zero
 * without clashing.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using RaldaTor.AuthPages.Components.Buttons;
using RaldaTor.Shared.DTOs.BranchSessionDTO;

namespace RaldaTor.AuthPages.Components.Dashboard.Sales;

public class SalesBreakdown : ComponentBase
{
    /// <summary>
    /// Shared style for both card headings, passed to every RenderSectionTitle call.
    /// </summary>
    private const string SectionTitleStyle = "font-size: 14px!important; font-weight: 600!important; letter-spacing: .2px!important; border-bottom: 1px solid #E4E7EF; padding-bottom: 20px; margin-bottom: 25px;";

    /// <summary>
    /// Shared style for every cell of the totals strip, applied by RenderTotalsText whether or not
    /// the cell has content.
    /// </summary>
    private const string TotalsTextStyle = "font-size: 13px!important; letter-spacing: .5px; color: #53657B!important; font-weight: 700!important;";

    /// <summary>
    /// Supplied by the enclosing MudBlazor dialog when one cascades a value; its Cancel method is
    /// what the CLOSE button invokes.
    /// </summary>
    [CascadingParameter]
    private MudDialogInstance MudDialog { get; set; } = new MudDialogInstance();

    /// <summary>
    /// Starts non-null, but a parent can still pass null, which BuildRenderTree checks before
    /// rendering anything else.
    /// </summary>
    [Parameter]
    public GetBranchSessionDTO sessionDTO { get; set; } = new GetBranchSessionDTO();

    /// <summary>
    /// Prefixed to " SALES REPORT" in the heading, so "MAIN" shows as "MAIN SALES REPORT"; the
    /// empty default leaves just " SALES REPORT".
    /// </summary>
    [Parameter]
    public string title { get; set; } = string.Empty;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Added before the null check, so a null session still yields this one markup frame and no
        // dialog.
        builder.AddMarkupContent(0, "\n");
        if (sessionDTO == null)
        {
            return;
        }

        builder.OpenComponent<MudDialog>(1);
        // DialogContent takes a fragment; the lambda wraps the MudPaper so the paper body can be
        // delegated to RenderPaperContent.
        builder.AddAttribute(2, "DialogContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudPaper>(3);
            content.AddComponentParameter(4, "Class", "pa-n5 pa-sm-5 mb-4 mb-sm-n2");
            content.AddComponentParameter(5, "Elevation", 0);
            content.AddAttribute(6, "ChildContent", (RenderFragment)RenderPaperContent);
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Sequence numbers here and in the helpers form one hand-assigned, increasing scheme (7
    /// through 190), with gaps reserved for what each child fragment emits. Keep every number fixed
    /// across renders, because the diff engine matches frames by sequence number.
    /// </summary>
    private void RenderPaperContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(7);
        builder.AddComponentParameter(8, "Typo", Typo.h4);
        builder.AddComponentParameter(9, "Class", "mb-6");
        builder.AddComponentParameter(10, "Style", "font-size: 17px!important;");
        builder.AddAttribute(11, "ChildContent", (RenderFragment)(heading =>
        {
            // Title and suffix are two separate content frames, so the title is emitted as text
            // and never parsed as markup.
            heading.AddContent(12, title);
            heading.AddContent(13, " SALES REPORT");
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(14, "\n\n                ");

        builder.OpenComponent<MudDivider>(15);
        builder.AddComponentParameter(16, "Class", "mb-8");
        builder.AddComponentParameter(17, "Style", "border-bottom: 1px solid #738CAF");
        builder.CloseComponent();
        builder.AddMarkupContent(18, "\n\n                ");

        builder.OpenComponent<MudGrid>(19);
        builder.AddAttribute(20, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(21);
            grid.AddComponentParameter(22, "xs", 12);
            grid.AddAttribute(23, "ChildContent", (RenderFragment)RenderBestSellers);
            grid.CloseComponent();
            // 130 follows the range 24–129 that RenderBestSellers and its table fragments use,
            // keeping the two grid items' numbers apart.
            grid.AddMarkupContent(130, "\n\n\n                    ");
            grid.OpenComponent<MudItem>(131);
            grid.AddComponentParameter(132, "xs", 12);
            grid.AddAttribute(133, "ChildContent", (RenderFragment)RenderSaleSummary);
            grid.CloseComponent();
        }));
        builder.CloseComponent();
        // 184 skips past the 134–183 range that RenderSaleSummary and its regions occupy.
        builder.AddMarkupContent(184, "\n\n                ");

        builder.OpenElement(185, "div");
        builder.AddAttribute(186, "class", "d-flex justify-content-end mt-6");
        builder.OpenComponent<SubmitButton>(187);
        builder.AddComponentParameter(188, "button_name", "CLOSE");
        builder.AddComponentParameter(189, "className", "close-btn");
        // Passing this as the receiver lets the framework re-render this component after the
        // click. The Cancel delegate is bound to whichever MudDialog instance is current when this
        // render runs.
        builder.AddComponentParameter(190, "OnClick", EventCallback.Factory.Create(this, new Action(MudDialog.Cancel)));
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Opens a region at the caller's sequence, so the 0–9 numbers inside can repeat in both cards.
    /// The caption goes in as raw markup after the icon image.
    /// </summary>
    private static void RenderSectionTitle(RenderTreeBuilder builder, int sequence, string imageSrc, string imageStyle, string caption)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", Typo.h4);
        builder.AddComponentParameter(2, "Style", SectionTitleStyle);
        builder.AddComponentParameter(3, "Class", "");
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(heading =>
        {
            heading.OpenComponent<MudImage>(5);
            heading.AddComponentParameter(6, "Style", imageStyle);
            heading.AddComponentParameter(7, "Class", "mr-2");
            heading.AddComponentParameter(8, "Src", imageSrc);
            heading.CloseComponent();
            heading.AddMarkupContent(9, caption);
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Both branches below use distinct sequence ranges (37–121 for the table and totals, 122–129
    /// for the empty message), so switching between them replaces frames rather than patching
    /// mismatched ones.
    /// </summary>
    private void RenderBestSellers(RenderTreeBuilder builder)
    {
        builder.OpenElement(24, "div");
        builder.AddAttribute(25, "class", "px-md-8 px-6 pt-7 pb-2");
        builder.AddAttribute(26, "style", "border: 1px solid #E4E7EF; border-radius: 12px;");
        RenderSectionTitle(builder, 27, "images/form_imgs/award.png", "height:23px; width:23px; margin-bottom: 5px;",
            "\n\n                                BEST SELLERS :\n\n                            ");

        // The table is shown only when OrderItems is non-null and non-empty; a null list and an
        // empty list both fall through to the "NOTHING IS SOLD." message.
        if (sessionDTO.OrderItems != null && sessionDTO.OrderItems.Count > 0)
        {
            builder.OpenComponent<MudTable<GetSessionOrderDTO>>(37);
            builder.AddComponentParameter(38, "Items", sessionDTO.OrderItems);
            builder.AddComponentParameter(39, "Class", "tbl-parent");
            builder.AddComponentParameter(40, "Style", "padding-bottom: 0px!important; margin-bottom: 0px!important;");
            builder.AddComponentParameter(41, "Elevation", 0);
            builder.AddComponentParameter(42, "Hover", true);
            builder.AddComponentParameter(43, "HeaderContent", (RenderFragment)RenderTableHeader);
            // RowTemplate is generic over the row type, so the static method group is converted to
            // RenderFragment<GetSessionOrderDTO> and called once per item.
            builder.AddComponentParameter(58, "RowTemplate", (RenderFragment<GetSessionOrderDTO>)RenderTableRow);
            builder.CloseComponent();
            // The totals strip is rendered only alongside the table, so an empty session shows no
            // totals row.
            RenderTotals(builder);
        }
        else
        {
            builder.OpenElement(122, "div");
            builder.AddAttribute(123, "class", "d-flex justify-content-center pt-2 pb-6");
            builder.OpenComponent<MudText>(124);
            builder.AddComponentParameter(125, "Typo", Typo.h4);
            builder.AddComponentParameter(126, "Style", "font-size: 15px!important; font-weight: 500!important; letter-spacing: .2px!important;");
            builder.AddComponentParameter(127, "Class", "");
            builder.AddAttribute(128, "ChildContent", (RenderFragment)(empty =>
                empty.AddMarkupContent(129, "\n\n                                        NOTHING IS SOLD.\n\n                                    ")));
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// One header cell per call, wrapped in a region at the caller's sequence so the three calls
    /// can reuse inner numbers 0–3.
    /// </summary>
    private static void RenderHeaderCell(RenderTreeBuilder builder, int sequence, string cssClass, string caption)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudTh>(0);
        builder.AddComponentParameter(1, "Class", cssClass);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(cell => cell.AddContent(3, caption)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private static void RenderTableHeader(RenderTreeBuilder builder)
    {
        // Sequences 44, 49 and 54 are spaced to leave room for the markup frames between cells (48
        // and 53).
        RenderHeaderCell(builder, 44, "text-start", "Menu Items");
        builder.AddMarkupContent(48, "\n\n                                        ");
        RenderHeaderCell(builder, 49, "text-center", "Per Item");
        builder.AddMarkupContent(53, "\n\n                                        ");
        RenderHeaderCell(builder, 54, "text-center", "Subtotal");
    }

    /// <summary>
    /// Returns a fragment that closes over item, so each row's cells read that row's values when
    /// MudTable renders it. The three cells follow the header order: item, per-item count,
    /// subtotal.
    /// </summary>
    private static RenderFragment RenderTableRow(GetSessionOrderDTO item) => row =>
    {
        row.OpenComponent<MudTd>(59);
        row.AddComponentParameter(60, "DataLabel", "Item");
        row.AddAttribute(61, "ChildContent", (RenderFragment)(cell =>
        {
            cell.OpenElement(62, "div");
            cell.AddAttribute(63, "class", "d-flex text-end text-sm-start align-items-center");
            cell.OpenComponent<MudAvatar>(64);
            cell.AddComponentParameter(65, "Class", "mr-4");
            cell.AddAttribute(66, "ChildContent", (RenderFragment)(avatar =>
            {
                avatar.OpenComponent<MudImage>(67);
                // The avatar image source comes straight from the DTO; no fallback is applied when
                // it is empty.
                avatar.AddComponentParameter(68, "Src", item.ImageUrl);
                avatar.CloseComponent();
            }));
            cell.CloseComponent();
            cell.AddMarkupContent(69, "\n\n                                                ");
            cell.OpenElement(70, "div");
            cell.OpenElement(71, "div");
            cell.AddContent(72, item.ProductName);
            cell.CloseElement();
            cell.CloseElement();
            cell.CloseElement();
        }));
        row.CloseComponent();
        row.AddMarkupContent(73, "\n\n                                        ");

        row.OpenComponent<MudTd>(74);
        row.AddComponentParameter(75, "DataLabel", "Count");
        row.AddComponentParameter(76, "Class", "fw-bold text-center");
        row.AddAttribute(77, "ChildContent", (RenderFragment)(cell => cell.AddContent(78, item.PurchaseCount)));
        row.CloseComponent();
        row.AddMarkupContent(79, "\n\n                                        ");

        row.OpenComponent<MudTd>(80);
        row.AddComponentParameter(81, "DataLabel", "Subtotal");
        row.AddComponentParameter(82, "Class", "fw-bold text-center");
        row.AddAttribute(83, "ChildContent", (RenderFragment)(cell =>
        {
            cell.OpenComponent<MudText>(84);
            cell.AddComponentParameter(85, "Style", "color: #4E5E78 !important; font-weight: 600!important;");
            cell.AddAttribute(86, "ChildContent", (RenderFragment)(amount =>
            {
                amount.AddContent(87, "P ");
                // N2 gives two decimals with group separators under the current culture; for
                // example 1234.5 becomes "1,234.50" under en-US, displayed after the "P " prefix.
                amount.AddContent(88, string.Format("{0:N2}", item.SubTotal));
            }));
            cell.CloseComponent();
        }));
        row.CloseComponent();
    };

    /// <summary>
    /// A null content skips the ChildContent attribute, so the MudText renders as an empty styled
    /// element that still takes up space in the flex row.
    /// </summary>
    private static void RenderTotalsText(RenderTreeBuilder builder, int sequence, string cssClass, RenderFragment? content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Class", cssClass);
        builder.AddComponentParameter(2, "Style", TotalsTextStyle);
        if (content != null)
        {
            builder.AddAttribute(3, "ChildContent", content);
        }
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// The strip has six children in order: the "TOTAL :" label, three empty styled cells, the
    /// purchase-count total and the gross total. Region sequences 98, 102, 106, 110 and 116 leave
    /// gaps for the markup frames between them.
    /// </summary>
    private void RenderTotals(RenderTreeBuilder builder)
    {
        builder.OpenElement(89, "div");
        builder.AddAttribute(90, "class", "d-sm-flex d-block justify-content-between mb-4 w-100 py-3 px-4 mt-5");
        builder.AddAttribute(91, "style", "background: #F5F7FC; border-radius: 10px;");

        builder.OpenComponent<MudText>(92);
        builder.AddComponentParameter(93, "Style", "font-size: 13px!important; letter-spacing: .2px; font-family: 'Sora'; color: #53657B!important; font-weight: 700!important;");
        builder.AddComponentParameter(94, "Class", "mt-1");
        builder.AddAttribute(95, "ChildContent", (RenderFragment)(label => label.AddContent(96, "TOTAL :")));
        builder.CloseComponent();
        builder.AddMarkupContent(97, "\n\n                                    ");

        RenderTotalsText(builder, 98, "fw-bold mt-1", null);
        builder.AddMarkupContent(101, "\n\n                                    ");
        RenderTotalsText(builder, 102, "fw-bold mt-1", null);
        builder.AddMarkupContent(105, "\n\n                                    ");
        RenderTotalsText(builder, 106, "fw-bold mt-1", null);
        builder.AddMarkupContent(109, "\n\n                                    ");
        // The fragment numbers its content from 0 because each RenderFragment gets its own
        // sequence space, separate from the enclosing region.
        RenderTotalsText(builder, 110, "fw-bold mt-1 mr-2", count => count.AddContent(0, sessionDTO.PurchaseCountTotal));
        builder.AddMarkupContent(115, "\n\n                                    ");
        RenderTotalsText(builder, 116, "fw-bold mt-1 mr-15", gross =>
        {
            gross.AddContent(0, "P ");
            // GrossTotal uses the same N2 format as the row subtotals, so the totals column
            // matches the per-row figures.
            gross.AddContent(1, string.Format("{0:N2}", sessionDTO.GrossTotal));
        });

        builder.CloseElement();
    }

    /// <summary>
    /// muted only changes the label colour to grey. A null style omits the style attribute
    /// entirely. The label span, including its text and labelStyle, is built as one literal markup
    /// string, while the amount is added through AddContent after a literal "P ".
    /// </summary>
    private static void RenderSummaryLine(RenderTreeBuilder builder, int sequence, string cssClass, string? style, string label, bool muted, string amount)
    {
        // The style is chosen before the region opens because it is baked into the markup string,
        // not set as a separate attribute.
        var labelStyle = muted ? "font-weight: 500!important; color: #929FAD!important;" : "font-weight: 500!important;";

        builder.OpenRegion(sequence);
        builder.AddMarkupContent(0, "\n\n                            ");
        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", cssClass);
        if (style != null)
        {
            builder.AddAttribute(3, "style", style);
        }
        builder.AddMarkupContent(4, "<span class=\"order-text\" style=\"" + labelStyle + "\">\n\n                                    " + label + " :\n\n                                </span>\n\n                                ");
        builder.OpenElement(5, "span");
        builder.AddAttribute(6, "class", "order-text");
        builder.AddAttribute(7, "style", " font-weight: 600!important;");
        builder.AddMarkupContent(8, "\n\n                                    P ");
        builder.AddContent(9, amount);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// The card has a fixed 280px height, and its four lines appear in a set order: cash, e-cash,
    /// discount, net.
    /// </summary>
    private void RenderSaleSummary(RenderTreeBuilder builder)
    {
        builder.OpenElement(134, "div");
        builder.AddAttribute(135, "class", "px-md-8 px-6 pt-7 pb-2");
        builder.AddAttribute(136, "style", "border: 1px solid #E4E7EF; border-radius: 12px; height: 280px;");
        RenderSectionTitle(builder, 137, "images/form_imgs/profit.png", "height:23px; width:23px; margin-bottom: 7px;",
            "\n\n                                SALE SUMMARY :\n\n                            ");

        // Region sequences 147, 156, 165 and 175 are spaced apart so each line's region stays
        // distinct from its neighbours across renders.
        RenderSummaryLine(builder, 147, "d-flex justify-content-between mb-3", null, "Cash Total", true,
            string.Format("{0:N2}", sessionDTO.CashTotal));
        RenderSummaryLine(builder, 156, "d-flex justify-content-between mb-3", null, "E-Cash Total", true,
            string.Format("{0:N2}", sessionDTO.ECashTotal));
        // Only the Discount line carries a bottom border and extra spacing, which separates the
        // three muted components from the unmuted Net Sales line below.
        RenderSummaryLine(builder, 165, "d-flex justify-content-between pb-5 mb-5", "border-bottom: 1px solid #4E5E78;", "Discount", true,
            string.Format("{0:N2}", sessionDTO.DiscountTotal));
        // NetTotal is read from the DTO as given; nothing here computes it from cash, e-cash or
        // discount.
        RenderSummaryLine(builder, 175, "d-flex justify-content-between", null, "Net Sales", false,
            string.Format("{0:N2}", sessionDTO.NetTotal));

        builder.CloseElement();
    }
}
