/*
 * Shows one purchase order read-only inside a MudBlazor dialog, built by hand with
 * RenderTreeBuilder calls instead of Razor markup. OnInitializedAsync fetches the order for poId
 * from the client purchase order service and computes the grand total once. BuildRenderTree emits
 * a page stylesheet and then either a loading skeleton, nothing, or the dialog. The dialog body
 * comes from BuildOrderPaper, which puts a status header, a timeline card, a details card and a
 * summary card in a MudGrid. The loaded order and TotalAmount are the only state these builders
 * share; they only read them, apart from the text fields' change callbacks.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using MudBlazor;
using RaldaTor.AuthPages.Components.Skeleton;
using RaldaTor.Services.ClientNest.ClientPurchaseOrderService;
using RaldaTor.Shared.DTOs.PaymentCycleDTO.PurchaseOrderDTO;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace RaldaTor.AuthPages.PurchaseOrder
{
    /// <summary>
    /// Derives directly from ComponentBase and overrides BuildRenderTree, so the nested builder
    /// methods below are the whole markup of the component.
    /// </summary>
    public class ViewPurchaseOrder : ComponentBase
    {
        [CascadingParameter] private MudDialogInstance MudDialog { get; set; } = new MudDialogInstance();
        [Inject] private IJSRuntime JavaScript { get; set; }
        /// <summary>
        /// Sets both the order that is fetched and the number shown in the title. The fetch runs
        /// only in OnInitializedAsync, which runs once per component instance. Giving an existing
        /// instance a new poId changes the title but not the loaded data.
        /// </summary>
        [Parameter] public int poId { get; set; }
        [Inject] private IClientPurchaseOrderService ClientPurchaseOrderService { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
        /// <summary>
        /// Starts as true so that the first render, which happens while the fetch is still awaited,
        /// shows the skeleton rather than an empty dialog.
        /// </summary>
        bool loadingProgress = true;
        /// <summary>
        /// Replaced by whatever GetPOItems returns. If that is null, BuildRenderTree renders only
        /// the stylesheet.
        /// </summary>
        GetOrderDTO orderDTO = new GetOrderDTO();
        /// <summary>
        /// Filled once after loading and read by the summary card's TOTAL row. It is not recomputed
        /// when the order object is later changed.
        /// </summary>
        decimal TotalAmount;

        /// <summary>
        /// Emitted as a raw style element on every render. Its selectors are not scoped to this
        /// component, so while it is in the DOM the rules apply to any matching MudBlazor
        /// typography, input or table on the page.
        /// </summary>
        private const string PageStyle = @"<style>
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

    .mud-input-control > .mud-input-control-input-container > .mud-input-label.mud-input-label-inputcontrol {
        font-size: 17px !important;
        letter-spacing: -.2px !important;
        font-family: 'Poppins' !important;
        color: #929FAD !important;
        font-weight: 500 !important;
        text-transform: uppercase !important;
    }

    .mud-input > textarea.mud-input-root.mud-input-root-margin-dense,
    .mud-input > input.mud-input-root.mud-input-root-margin-dense, div.mud-input-slot.mud-input-root.mud-input-root-margin-dense {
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

</style>";

        protected override async Task OnInitializedAsync()
        {
            // Set again here so that the skeleton branch is taken for the render that Blazor
            // performs when this method yields at the await below.
            loadingProgress = true;
            // Awaiting hands control back to the renderer, which draws the skeleton. When the task
            // completes, the remaining steps run and Blazor renders again with the loaded data.
            orderDTO = await ClientPurchaseOrderService.GetPOItems(poId);
            // Must run after orderDTO is assigned, since the total is derived from its items. It
            // must also run before loadingProgress is cleared, so the first full render already
            // shows the correct total.
            CalculateTotalAmount();
            loadingProgress = false;
        }
        private void CalculateTotalAmount()
        {
            // Null-conditional access makes a null order or a null item list yield 0. An empty
            // list also sums to 0. Example: subtotals of 150.00 and 49.50 give 199.50.
            TotalAmount = orderDTO?.OrderItems?.Sum(item => item.Subtotal) ?? 0;
        }

        /// <summary>
        /// Sequence numbers passed to each builder call must stay fixed for each call site. The
        /// diff matches old and new frames by them. Each lambda or method that receives its own
        /// builder starts again at 0.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Added before any branch, so the styles are present in the loading state, the empty
            // state and the loaded state alike.
            builder.AddMarkupContent(0, PageStyle);
            // Returns right after the skeleton component, so no dialog is built while data is
            // outstanding.
            if (loadingProgress)
            {
                builder.OpenComponent<OrderDetailsLoading>(1);
                builder.CloseComponent();
                return;
            }
            // A null result renders no dialog at all. The later builders therefore never
            // dereference a null order.
            if (orderDTO == null)
            {
                return;
            }

            // Qualified with the namespace because inside this class the bare name MudDialog
            // refers to the cascading property, not to the component type.
            builder.OpenComponent<MudBlazor.MudDialog>(2);
            // DialogContent is passed as a RenderFragment lambda. The dialog invokes it with its
            // own builder, so the sequence numbers inside restart at 0 independently of the outer
            // ones.
            builder.AddAttribute(3, "DialogContent", (RenderFragment)(content =>
            {
                content.OpenComponent<MudPaper>(0);
                content.AddAttribute(1, "Class", "pa-n5 pa-sm-5 mb-4");
                content.AddAttribute(2, "Elevation", 0);
                content.AddAttribute(3, "id", "main-order-div");
                // The method group converts to a RenderFragment. The whole order layout is
                // therefore rendered by BuildOrderPaper as the paper's child content.
                content.AddAttribute(4, "ChildContent", (RenderFragment)BuildOrderPaper);
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void BuildOrderPaper(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudText>(0);
            builder.AddAttribute(1, "Typo", Typo.h4);
            builder.AddAttribute(2, "Class", "mb-6");
            builder.AddAttribute(3, "Style", "font-size: 19px!important;");
            // The title text takes the number from the poId parameter, not from the fetched order.
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(title =>
            {
                title.AddContent(0, "ORDER ID # ");
                title.AddContent(1, poId);
            }));
            builder.CloseComponent();

            builder.OpenComponent<MudDivider>(5);
            builder.AddAttribute(6, "Class", "mb-2");
            builder.AddAttribute(7, "Style", "border-bottom: 1px solid #738CAF");
            builder.CloseComponent();

            // Every MudItem has xs 12, so on small screens each card takes a full row. The
            // timeline and details items add md 6, so they sit side by side from the medium
            // breakpoint upward. The status header and the summary stay full width.
            builder.OpenComponent<MudGrid>(8);
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<MudItem>(0);
                grid.AddAttribute(1, "xs", 12);
                grid.AddAttribute(2, "ChildContent", (RenderFragment)(item =>
                {
                    // The status header and the timeline receive the same orderDTO reference that
                    // the details and summary cards read.
                    item.OpenComponent<OrderStatusHeader>(0);
                    item.AddAttribute(1, "order", orderDTO);
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(3);
                grid.AddAttribute(4, "xs", 12);
                grid.AddAttribute(5, "md", 6);
                grid.AddAttribute(6, "ChildContent", (RenderFragment)BuildTimelineCard);
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(7);
                grid.AddAttribute(8, "xs", 12);
                grid.AddAttribute(9, "md", 6);
                grid.AddAttribute(10, "ChildContent", (RenderFragment)BuildDetailsCard);
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(11);
                grid.AddAttribute(12, "xs", 12);
                grid.AddAttribute(13, "ChildContent", (RenderFragment)BuildSummaryCard);
                grid.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Static helper that returns a fragment closing over its three arguments, so the three
        /// cards share one image-plus-label title layout.
        /// </summary>
        private static RenderFragment CardTitle(string imageStyle, string imageSrc, string text) => title =>
        {
            title.OpenComponent<MudImage>(0);
            title.AddAttribute(1, "Style", imageStyle);
            title.AddAttribute(2, "Class", "mr-1");
            title.AddAttribute(3, "Src", imageSrc);
            title.CloseComponent();
            // The label is inserted as markup, not as encoded text. Callers here pass only fixed
            // literal titles.
            title.AddMarkupContent(4, text);
        };

        /// <summary>
        /// Wraps the order timeline in a bordered card. The timeline itself is drawn by
        /// OrderTimeLine from the order passed to it.
        /// </summary>
        private void BuildTimelineCard(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "px-md-8 px-0 py-0 py-md-7 pt-4 pt-md-7");
            builder.AddAttribute(2, "style", "border: 1px solid #E4E7EF; border-radius: 12px;");

            builder.OpenComponent<MudText>(3);
            builder.AddAttribute(4, "Typo", Typo.h4);
            builder.AddAttribute(5, "Style", "font-size: 14px!important; font-weight: 600!important; letter-spacing: .2px!important; border-bottom: 1px solid #E4E7EF; padding-bottom: 20px;");
            builder.AddAttribute(6, "Class", "pl-3 pt-2 pl-md-0 pt-md-0 mb-0 mb-md-7");
            builder.AddAttribute(7, "ChildContent", CardTitle("height:25px; width:26px; margin-bottom: 3px;", "images/order_imgs/timeline2.png", " ORDER TIMELINE : "));
            builder.CloseComponent();

            builder.OpenComponent<OrderTimeLine>(8);
            builder.AddAttribute(9, "order", orderDTO);
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Builds the right-hand card. Read-only text fields show the order date, delivery address
        /// and optional remarks. Label and value rows follow for branch and buyer data, split by a
        /// divider.
        /// </summary>
        private void BuildDetailsCard(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "px-md-6 px-4 pt-7 pb-7");
            builder.AddAttribute(2, "style", "border: 1px solid #E4E7EF; border-radius: 12px; min-height: 385px; overflow-x: hidden;");

            builder.OpenComponent<MudText>(3);
            builder.AddAttribute(4, "Typo", Typo.h4);
            builder.AddAttribute(5, "Style", "font-size: 14px!important; font-weight: 600!important; letter-spacing: .2px!important; border-bottom: 1px solid #E4E7EF; padding-bottom: 20px; margin-bottom: 25px;");
            builder.AddAttribute(6, "Class", "");
            builder.AddAttribute(7, "ChildContent", CardTitle("height:24px; width:25px; margin-bottom: 2px;", "images/order_imgs/information.png", " ORDER DETAILS : "));
            builder.CloseComponent();

            // The field is typed to DateTime so that it can bind CreatedAt directly. The displayed
            // text comes from the field's own formatting of that value.
            builder.OpenComponent<MudTextField<DateTime>>(8);
            builder.AddAttribute(9, "Margin", Margin.Dense);
            builder.AddAttribute(10, "Label", "Order Date :");
            builder.AddAttribute(11, "Variant", Variant.Text);
            builder.AddAttribute(12, "ReadOnly", true);
            builder.AddAttribute(13, "Value", orderDTO.CreatedAt);
            // Each ValueChanged callback writes the new value back into orderDTO. Any change
            // raised by the field therefore lands in the object that the next render reads.
            // Because the callback is created with this as receiver, it also triggers a re-render
            // of this component.
            builder.AddAttribute(14, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => orderDTO.CreatedAt = value));
            builder.CloseComponent();

            builder.OpenComponent<MudTextField<string>>(15);
            builder.AddAttribute(16, "Margin", Margin.Dense);
            builder.AddAttribute(17, "Lines", 3);
            builder.AddAttribute(18, "Class", "mt-5 mb-5");
            builder.AddAttribute(19, "Label", "Delivery Address :");
            builder.AddAttribute(20, "Variant", Variant.Text);
            builder.AddAttribute(21, "ReadOnly", true);
            builder.AddAttribute(22, "Value", orderDTO.Deliveryaddress);
            builder.AddAttribute(23, "ValueChanged", EventCallback.Factory.Create<string>(this, value => orderDTO.Deliveryaddress = value));
            builder.CloseComponent();

            // The remarks field is added only when OrderDescription has text. Null and empty both
            // skip it.
            if (!string.IsNullOrEmpty(orderDTO.OrderDescription))
            {
                // Sequence numbers 24 to 32 belong to this conditional block. The numbers after it
                // stay the same whether or not remarks are shown, so the diff can line up the rest
                // of the card.
                builder.OpenComponent<MudTextField<string>>(24);
                builder.AddAttribute(25, "Margin", Margin.Dense);
                builder.AddAttribute(26, "Lines", 3);
                builder.AddAttribute(27, "Class", "mt-5 mb-5");
                builder.AddAttribute(28, "Label", "Remarks :");
                builder.AddAttribute(29, "Variant", Variant.Text);
                builder.AddAttribute(30, "ReadOnly", true);
                builder.AddAttribute(31, "Value", orderDTO.OrderDescription);
                builder.AddAttribute(32, "ValueChanged", EventCallback.Factory.Create<string>(this, value => orderDTO.OrderDescription = value));
                builder.CloseComponent();
            }

            // Fixed section labels go in as markup, because they are literal strings. Values from
            // the order go through AddContent, which renders them as encoded text.
            builder.AddMarkupContent(33, "<span class=\"order-text\" style=\"font-weight: 600!important; color: #4A5C83!important;\">\n    Branch Details\n</span>\n");

            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "d-flex justify-content-between mt-4 mb-3");
            builder.AddMarkupContent(36, "<span class=\"order-text\" style=\"font-weight: 500!important; color: #929FAD!important; white-space: nowrap\">\n    Branch ID :\n</span>\n");
            builder.OpenElement(37, "span");
            builder.AddAttribute(38, "class", "order-text");
            builder.AddAttribute(39, "style", " font-weight: 600!important; text-align: end;");
            // BranchId is passed as an object, so it is rendered through its string form.
            builder.AddContent(40, orderDTO.BranchId);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "d-flex justify-content-between mb-3");
            builder.AddMarkupContent(43, "<span class=\"order-text\" style=\"font-weight: 500!important; color: #929FAD!important; white-space: nowrap;\">\n    Branch Name :\n</span>\n");
            builder.OpenElement(44, "span");
            builder.AddAttribute(45, "class", "order-text");
            builder.AddAttribute(46, "style", "font-weight: 600!important; text-align: end");
            builder.AddContent(47, orderDTO.BranchName);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(48, "div");
            builder.AddAttribute(49, "class", "d-flex justify-content-between mb-3");
            builder.AddMarkupContent(50, "<span class=\"order-text\" style=\"font-weight: 500!important; color: #929FAD!important; white-space: nowrap;\">\n    Location :\n</span>\n");
            builder.OpenElement(51, "span");
            builder.AddAttribute(52, "class", "order-text");
            builder.AddAttribute(53, "style", " font-weight: 600!important; text-align: end;");
            builder.AddContent(54, orderDTO.BranchLocation);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<MudDivider>(55);
            builder.AddAttribute(56, "Class", "mb-5 mt-5");
            builder.AddAttribute(57, "Style", "border-bottom: 1px solid #738CAF");
            builder.CloseComponent();

            builder.AddMarkupContent(58, "<span class=\"order-text\" style=\"font-weight: 600!important; color: #4A5C83!important;\">\n    Buyer Details\n</span>\n");

            builder.OpenElement(59, "div");
            builder.AddAttribute(60, "class", "d-flex justify-content-between mt-4 mb-3");
            builder.AddMarkupContent(61, "<span class=\"order-text\" style=\"font-weight: 500!important; color: #929FAD!important;\"><i class=\"fa-solid fa-user pr-2\"></i> Name :\n</span>\n");
            builder.OpenElement(62, "span");
            builder.AddAttribute(63, "class", "order-text");
            builder.AddAttribute(64, "style", " font-weight: 600!important; ");
            builder.AddContent(65, orderDTO.FullName);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(66, "div");
            builder.AddAttribute(67, "class", "d-flex justify-content-between mt-4 mb-3");
            builder.AddMarkupContent(68, "<span class=\"order-text\" style=\"font-weight: 500!important; color: #929FAD!important;\"><i class=\"fa-solid fa-phone pr-2\"></i> Contact :\n</span>\n");
            builder.OpenElement(69, "span");
            builder.AddAttribute(70, "class", "order-text");
            builder.AddAttribute(71, "style", " font-weight: 600!important; ");
            // Puts a plus sign in front of the stored contact number. The number is shown as it is
            // stored, after that prefix.
            builder.AddMarkupContent(72, "\n+ ");
            builder.AddContent(73, orderDTO.Contact);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(74, "div");
            builder.AddAttribute(75, "class", "d-flex justify-content-between mt-4 mb-3");
            builder.AddMarkupContent(76, "<span class=\"order-text\" style=\"font-weight: 500!important; color: #929FAD!important; white-space: nowrap\"><i class=\"fa-solid fa-envelope pr-2\"></i> Email :\n</span>\n");
            builder.OpenElement(77, "span");
            builder.AddAttribute(78, "class", "order-text");
            builder.AddAttribute(79, "style", " font-weight: 600!important; text-align: end; overflow: hidden; overflow-wrap: break-word;");
            builder.AddContent(80, orderDTO.Email);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Builds the full-width summary: a MudTable of the order items, then a separate TOTAL row
        /// under it showing the precomputed TotalAmount.
        /// </summary>
        private void BuildSummaryCard(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "px-md-8 px-4 pt-9 pb-8");
            builder.AddAttribute(2, "style", "border: 1px solid #E4E7EF; border-radius: 12px;");

            builder.OpenComponent<MudText>(3);
            builder.AddAttribute(4, "Typo", Typo.h4);
            builder.AddAttribute(5, "Style", "font-size: 14px!important; font-weight: 600!important; letter-spacing: .2px!important; margin-bottom: 25px;");
            builder.AddAttribute(6, "Class", "");
            builder.AddAttribute(7, "ChildContent", CardTitle("height:24px; width:25px; margin-bottom: 4px;", "images/order_imgs/file.png", " SUMMARY OF ORDER : "));
            builder.CloseComponent();

            // The table is typed to GetOrderItemsDTO, which gives RowTemplate a strongly typed
            // context item.
            builder.OpenComponent<MudTable<GetOrderItemsDTO>>(8);
            // The table is handed the same OrderItems collection that CalculateTotalAmount summed.
            // The Amount column and the total come from the same Subtotal values.
            builder.AddAttribute(9, "Items", orderDTO.OrderItems);
            builder.AddAttribute(10, "Class", "tbl-parent1");
            builder.AddAttribute(11, "Hover", true);
            builder.AddAttribute(12, "Breakpoint", Breakpoint.Sm);
            builder.AddAttribute(13, "LoadingProgressColor", Color.Info);
            builder.AddAttribute(14, "Elevation", 0);
            builder.AddAttribute(15, "HeaderContent", (RenderFragment)(header =>
            {
                header.OpenComponent<MudTh>(0);
                header.AddAttribute(1, "Class", "pl-sm-7");
                header.AddAttribute(2, "ChildContent", (RenderFragment)(cell => cell.AddContent(0, "Item")));
                header.CloseComponent();

                header.OpenComponent<MudTh>(3);
                header.AddAttribute(4, "Class", "text-center");
                header.AddAttribute(5, "ChildContent", (RenderFragment)(cell => cell.AddContent(0, "Unit Price")));
                header.CloseComponent();

                header.OpenComponent<MudTh>(6);
                header.AddAttribute(7, "Class", "text-center");
                header.AddAttribute(8, "ChildContent", (RenderFragment)(cell => cell.AddContent(0, "Qty")));
                header.CloseComponent();

                header.OpenComponent<MudTh>(9);
                header.AddAttribute(10, "Class", "text-center");
                header.AddAttribute(11, "ChildContent", (RenderFragment)(cell => cell.AddContent(0, "Amount")));
                header.CloseComponent();
            }));
            // RenderFragment<GetOrderItemsDTO> is a function from an item to a fragment. The table
            // calls it once per item and passes that item as context, so the lambdas below read
            // that row's fields.
            builder.AddAttribute(16, "RowTemplate", (RenderFragment<GetOrderItemsDTO>)(context => row =>
            {
                row.OpenComponent<MudTd>(0);
                row.AddAttribute(1, "DataLabel", "Item");
                row.AddAttribute(2, "Class", "pl-sm-7");
                row.AddAttribute(3, "ChildContent", (RenderFragment)(cell =>
                {
                    cell.OpenElement(0, "div");
                    cell.AddAttribute(1, "class", "text-sm-start text-end");
                    cell.AddContent(2, context.ProductName);
                    cell.CloseElement();
                }));
                row.CloseComponent();

                row.OpenComponent<MudTd>(4);
                row.AddAttribute(5, "DataLabel", "Price");
                row.AddAttribute(6, "Class", "text-center");
                row.AddAttribute(7, "ChildContent", (RenderFragment)(cell =>
                {
                    cell.AddContent(0, "P ");
                    // The {0:N2} format uses the current culture and always shows two decimals
                    // with group separators. Under an en-US culture, 1234.5 becomes "1,234.50"
                    // after the "P " prefix.
                    cell.AddContent(1, string.Format("{0:N2}", context.Price));
                }));
                row.CloseComponent();

                row.OpenComponent<MudTd>(8);
                row.AddAttribute(9, "DataLabel", "Qty");
                row.AddAttribute(10, "Class", "text-center");
                // The quantity is rendered through AddContent with no formatting applied.
                row.AddAttribute(11, "ChildContent", (RenderFragment)(cell => cell.AddContent(0, context.OrderQty)));
                row.CloseComponent();

                row.OpenComponent<MudTd>(12);
                row.AddAttribute(13, "DataLabel", "Amount");
                row.AddAttribute(14, "Class", "text-center");
                row.AddAttribute(15, "ChildContent", (RenderFragment)(cell =>
                {
                    cell.AddMarkupContent(0, "\nP ");
                    // Each amount is rounded to two places for display only. When subtotals carry
                    // more than two decimals, the TOTAL row, formatted from the exact sum, can
                    // differ from adding up the rounded amounts shown.
                    cell.AddContent(1, string.Format("{0:N2}", context.Subtotal));
                }));
                row.CloseComponent();
            }));
            builder.CloseComponent();

            // This row sits outside the table. The negative top margin class pulls it up toward
            // the table's bottom edge, and the bottom border marks the end of the summary.
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "d-flex justify-content-between mt-n12 px-4 px-sm-7");
            builder.AddAttribute(19, "style", " border-bottom: 1px solid #A2A7B4 !important; padding-bottom: 12px;");

            builder.OpenComponent<MudText>(20);
            builder.AddAttribute(21, "Typo", Typo.subtitle1);
            builder.AddAttribute(22, "Style", "font-weight: 600!important; font-size: 13px!important;");
            builder.AddAttribute(23, "Class", "mt-n1 mb-1");
            builder.AddAttribute(24, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(0, "\nTOTAL :\n")));
            builder.CloseComponent();

            builder.OpenComponent<MudText>(25);
            builder.AddAttribute(26, "Typo", Typo.subtitle1);
            builder.AddAttribute(27, "Style", "font-weight: 600!important; font-size: 13px!important;");
            builder.AddAttribute(28, "Class", "mt-n1 mb-1");
            builder.AddAttribute(29, "ChildContent", (RenderFragment)(text =>
            {
                text.AddMarkupContent(0, "\nP ");
                // Shows the value computed in OnInitializedAsync. With a null or empty item list
                // it reads "P 0.00" in a culture that uses a dot as the decimal separator.
                text.AddContent(1, string.Format("{0:N2}", TotalAmount));
            }));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
