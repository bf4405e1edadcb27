/*
 * Renders a purchase order's progress as a vertical MudBlazor timeline, with the latest stage at
 * the top and "Order Placed" at the bottom. BuildRenderTree emits a style block and a wrapper
 * around MudTimeline, whose child content comes from BuildTimelineItems. That method reads the
 * order's approval, payment and delivery statuses to decide which stages appear and which one is
 * highlighted as active. Each stage is drawn by AddTimelineItem with one of the per-stage content
 * methods. Those methods all read the same order parameter and build their rows through the shared
 * AddText, AddChip and AddDeliveryNotes helpers.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using MudBlazor;
using RaldaTor.Shared.DTOs.PaymentCycleDTO.PurchaseOrderDTO;
using RaldaTor.Shared.Enum;

namespace RaldaTor.AuthPages.PurchaseOrder
{
    /// <summary>
    /// Builds its render tree by hand in C#, with no Razor markup; every element is emitted by the
    /// methods below.
    /// </summary>
    public class OrderTimeLine : ComponentBase
    {
        /// <summary>
        /// Defaults to an empty DTO, so the status checks can read its properties before a parent
        /// supplies an order; every content method reads this same instance at render time.
        /// </summary>
        [Parameter] public GetOrderDTO order { get; set; } = new GetOrderDTO();

        /// <summary>
        /// Date-only format, used for the ETA; DateTimeFormat is used for the approval, update and
        /// creation timestamps.
        /// </summary>
        private const string DateFormat = "M/d/yyyy";
        private const string DateTimeFormat = "M/d/yyyy h:mm tt";
        /// <summary>
        /// Inline style applied to every rendered date value so that it overrides MudText's body2
        /// colour.
        /// </summary>
        private const string DateStyle = "font-size: 13px!important; color: #37E967!important; font-weight: 400!important;";

        /// <summary>
        /// SVG inner markup passed to MudIcon as its Icon parameter; each of these constants is the
        /// dot icon for one stage.
        /// </summary>
        private const string CheckIcon = """<path d="M0 0h24v24H0V0z" fill="none"/><path d="M9 16.17L4.83 12l-1.42 1.41L9 19 21 7l-1.41-1.41L9 16.17z"/>""";
        private const string ShippingIcon = """<path d="M0 0h24v24H0V0z" fill="none"/><path d="M3 15h.78c.55-.61 1.34-1 2.22-1s1.67.39 2.22 1H15V6H3v9z" opacity=".3"/><path d="M17 8V4H3c-1.1 0-2 .9-2 2v11h2c0 1.66 1.34 3 3 3s3-1.34 3-3h6c0 1.66 1.34 3 3 3s3-1.34 3-3h2v-5l-3-4h-3zM6 18c-.55 0-1-.45-1-1s.45-1 1-1 1 .45 1 1-.45 1-1 1zm9-3H8.22c-.55-.61-1.33-1-2.22-1s-1.67.39-2.22 1H3V6h12v9zm3 3c-.55 0-1-.45-1-1s.45-1 1-1 1 .45 1 1-.45 1-1 1zm-1-6V9.5h2.5l1.96 2.5H17z"/>""";
        private const string InventoryIcon = """<g><rect fill="none" height="24" width="24"/></g><g><g><polygon enable-background="new" opacity=".3" points="4,7 20,7 20,3.98 4,4"/><path d="M5,20h14V9H5V20z M9,12h6v2H9V12z" enable-background="new" opacity=".3"/><path d="M20,2H4C3,2,2,2.9,2,4v3.01C2,7.73,2.43,8.35,3,8.7V20c0,1.1,1.1,2,2,2h14c0.9,0,2-0.9,2-2V8.7c0.57-0.35,1-0.97,1-1.69V4 C22,2.9,21,2,20,2z M19,20H5V9h14V20z M20,7H4V4l16-0.02V7z"/><rect height="2" width="6" x="9" y="12"/></g></g>""";
        private const string PaymentIcon = """<path d="M0 0h24v24H0V0z" fill="none"/><path d="M4 6h16v2H4zm0 6h16v6H4z" opacity=".3"/><path d="M20 4H4c-1.11 0-1.99.89-1.99 2L2 18c0 1.11.89 2 2 2h16c1.11 0 2-.89 2-2V6c0-1.11-.89-2-2-2zm0 14H4v-6h16v6zm0-10H4V6h16v2z"/>""";
        private const string ArticleIcon = """<g><rect fill="none" height="24" width="24" y="0"/><path d="M5,5v14h14V5H5z M14,17H7v-2h7V17z M17,13H7v-2h10V13z M17,9H7V7h10V9z" opacity=".3"/><path d="M19,3H5C3.9,3,3,3.9,3,5v14c0,1.1,0.9,2,2,2h14c1.1,0,2-0.9,2-2V5C21,3.9,20.1,3,19,3z M19,19H5V5h14V19z M17,13H7v-2h10 V13z M17,9H7V7h10V9z M14,17H7v-2h7V17z"/></g>""";
        private const string ReceiptIcon = """<path d="M19,19c0,0.55-0.45,1-1,1s-1-0.45-1-1v-3H8V5h11V19z" opacity=".3"/><path d="M0,0h24v24H0V0z" fill="none"/><g><path d="M19.5,3.5L18,2l-1.5,1.5L15,2l-1.5,1.5L12,2l-1.5,1.5L9,2L7.5,3.5L6,2v14H3v3c0,1.66,1.34,3,3,3h12c1.66,0,3-1.34,3-3V2 L19.5,3.5z M19,19c0,0.55-0.45,1-1,1s-1-0.45-1-1v-3H8V5h11V19z"/><rect height="2" width="6" x="9" y="7"/><rect height="2" width="2" x="16" y="7"/><rect height="2" width="6" x="9" y="10"/><rect height="2" width="2" x="16" y="10"/></g>""";

        /// <summary>
        /// Raw markup added at the start of each render; its !important rules override MudBlazor's
        /// timeline, dot, typography and chip classes wherever this markup is present.
        /// </summary>
        private const string TimelineStyle = """
            <style>
                .timeline-div {
                    border-radius: 10px;
                    min-height: 385px;
                    background: white;
                }

                .mud-icon-size-large{
                    font-size: 1.6rem!important;
                }

                .mud-timeline-item-dot.mud-timeline-dot-size-medium{
                    box-shadow: none!important;
                }

                .mud-timeline-item-dot.mud-timeline-dot-size-large {
                    box-shadow: none !important;
                    width: 47px !important;
                    height: 47px!important;
                }

                .mud-timeline-vertical::before{
                    background: #E8E8E8 !important;
                }

                .mud-timeline-item-dot .mud-timeline-item-dot-inner.mud-timeline-dot-default {
                    background: #E8E8E8 !important;
                    color: #B4B4B4 !important;
                }

                .mud-timeline-item-dot .mud-timeline-item-dot-inner.mud-timeline-dot-success {
                    background: #65D5FF !important;
                    color: #F3FCFF !important;
                    border: 3px solid #B4ECFF !important;
                    box-shadow: none !important;
                }

                .mud-typography-body1 {
                    color: #5F6E85 !important;
                    font-weight: 600 !important;
                    font-size: 13px !important;
                }

                .mud-typography-body2 {
                    color: #929EAB !important;
                    font-weight: 400 !important;
                    font-size: 13px !important;
                    margin-top: 2px !important;
                    font-family: 'Poppins'!important;
                }

                .mud-chip.mud-chip-size-small {
                    margin: 8px 0px 0px 0px !important;
                }

                .mud-timeline-vertical.mud-timeline-position-alternate .mud-timeline-item:nth-child(odd):not(.mud-timeline-item-start) .mud-timeline-item-opposite, .mud-timeline-vertical.mud-timeline-position-alternate .mud-timeline-item.mud-timeline-item-end .mud-timeline-item-opposite {
                    margin-right: -10px !important;
                }

                .mud-timeline-vertical.mud-timeline-position-alternate .mud-timeline-item:nth-child(2n):not(.mud-timeline-item-end) .mud-timeline-item-opposite {
                    margin-left: -10px !important;
                }

                @media screen and (max-width: 980px) {
                    .timeline-div {
                        border-top-left-radius: 0px !important;
                        border-top-right-radius: 0px !important;
                    }
                }
            </style>

            """;

        /// <summary>
        /// The outer tree is fixed: style block, a div with the timeline-div class, and one
        /// MudTimeline whose items are produced lazily by BuildTimelineItems.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, TimelineStyle);
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "py-13 pa-4 timeline-div");
            builder.OpenComponent<MudTimeline>(3);
            // The method group is cast to RenderFragment, so BuildTimelineItems runs when
            // MudTimeline renders its child content and reads the order's state at that time.
            builder.AddAttribute(4, "ChildContent", (RenderFragment)BuildTimelineItems);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Stages are emitted top-down, from Arrived down to Order Placed, and each branch uses its
        /// own outer sequence number (0–9) so the diff treats active and inactive variants as
        /// different items. Example: order Approved, payment Approved, delivery Preparing gives an
        /// inactive Ready For Pickup (2), an active Preparing (3), an inactive Payment (6), an
        /// inactive Order Accepted (7) and an inactive Order Placed (9).
        /// </summary>
        private void BuildTimelineItems(RenderTreeBuilder builder)
        {
            // fullyApproved needs both the order and its payment approved; orderClosed covers a
            // rejected or canceled order.
            bool orderApproved = order.OrderApprovalStatus == ApprovalStatus.Approved;
            bool fullyApproved = orderApproved && order.PaymentApproval == ApprovalStatus.Approved;
            bool orderClosed = order.OrderApprovalStatus == ApprovalStatus.Rejected
                || order.OrderApprovalStatus == ApprovalStatus.Canceled;

            // Arrived is the only stage that is omitted entirely, rather than shown inactive,
            // until delivery has arrived on a fully approved order.
            if (order.DeliveryStatus == DeliveryStatus.Arrived && fullyApproved)
            {
                AddTimelineItem(builder, 0, true, CheckIcon, ArrivedContent);
            }

            // A rejected or canceled order or payment hides both delivery stages, so such an order
            // shows no pickup or preparing stage.
            if (!orderClosed
                && order.PaymentApproval != ApprovalStatus.Rejected
                && order.PaymentApproval != ApprovalStatus.Canceled)
            {
                if (order.DeliveryStatus == DeliveryStatus.ReadyForPickup && fullyApproved)
                    AddTimelineItem(builder, 1, true, ShippingIcon, ReadyForPickupActiveContent);
                else
                    AddTimelineItem(builder, 2, false, ShippingIcon, ReadyForPickupContent);

                // Preparing is active while delivery is still Preparing or Pending, as long as
                // both approvals are in; once delivery moves on, it falls back to the inactive
                // variant with a timestamp.
                if (fullyApproved
                    && (order.DeliveryStatus == DeliveryStatus.Preparing || order.DeliveryStatus == DeliveryStatus.Pending))
                    AddTimelineItem(builder, 3, true, InventoryIcon, PreparingActiveContent);
                else
                    AddTimelineItem(builder, 4, false, InventoryIcon, PreparingContent);
            }

            // The payment stage is hidden only for a closed order. It therefore still appears when
            // the payment itself was rejected or canceled.
            if (!orderClosed)
            {
                // Any payment state other than Approved counts as open, including Rejected and
                // Canceled, so their chips can appear on the active payment stage.
                bool paymentOpen = order.PaymentApproval == ApprovalStatus.Processing
                    || order.PaymentApproval == ApprovalStatus.Pending
                    || order.PaymentApproval == ApprovalStatus.Rejected
                    || order.PaymentApproval == ApprovalStatus.Canceled;

                // Example: order Approved, payment Rejected, delivery Pending gives an active
                // Payment stage carrying a red "Rejected" chip, with both delivery stages hidden
                // by the earlier check.
                if (orderApproved && order.DeliveryStatus == DeliveryStatus.Pending && paymentOpen)
                    AddTimelineItem(builder, 5, true, PaymentIcon, PaymentActiveContent);
                else
                    AddTimelineItem(builder, 6, false, PaymentIcon, PaymentContent);
            }

            // Order Accepted is always drawn inactive; its state is shown only through the date or
            // chip inside it.
            AddTimelineItem(builder, 7, false, ArticleIcon, OrderAcceptedContent);

            // Order Placed is the active stage while the order awaits approval, and also once it
            // is rejected or canceled. In both cases no later stage is active, because orderClosed
            // hides them or their conditions need an approved order.
            if (order.OrderApprovalStatus == ApprovalStatus.Pending || orderClosed)
                AddTimelineItem(builder, 8, true, ReceiptIcon, OrderPlacedActiveContent);
            else
                AddTimelineItem(builder, 9, false, ReceiptIcon, OrderPlacedContent);
        }

        /// <summary>
        /// Content for the Arrived stage: a title, then the receive status in a colour picked by
        /// its value, then comments when the goods were not marked received.
        /// </summary>
        private void ArrivedContent(RenderTreeBuilder builder)
        {
            AddText(builder, 0, Typo.body1, "fw-bold", "Arrived");
            AddText(builder, 1, Typo.body2, "mud-text-secondary", "STATUS :");

            // Received maps to green and Pending to amber; any other receive status maps to red.
            string statusColor = order.OrderReceiveStatus == ReceiveStatus.Received
                ? "#37E967"
                : order.OrderReceiveStatus == ReceiveStatus.Pending ? "#F3AA29" : "#FF5555";
            // The status value is passed as an object, so MudText shows its string form.
            AddText(builder, 2, Typo.body2, "mud-text-secondary", order.OrderReceiveStatus,
                $"color: {statusColor}!important; font-weight: 600!important");

            // Comments are shown only when the receive status is not Received and the text is
            // non-empty.
            if (order.OrderReceiveStatus != ReceiveStatus.Received && !string.IsNullOrEmpty(order.Comments))
            {
                AddText(builder, 3, Typo.body1, "fw-bold mt-3", "COMMENTS :");
                AddText(builder, 4, Typo.body2, "mud-text-secondary", order.Comments);
            }
        }

        /// <summary>
        /// Active pickup stage; if ETA is null the interpolated text is just "ETA : " with no date.
        /// </summary>
        private void ReadyForPickupActiveContent(RenderTreeBuilder builder)
        {
            AddText(builder, 0, Typo.body1, "fw-bold", "Ready For Pickup");
            AddText(builder, 1, Typo.body2, "mud-text-secondary", $"ETA : {order.ETA?.ToString(DateFormat)}", DateStyle);
            AddDeliveryNotes(builder, 2);
        }

        /// <summary>
        /// Inactive pickup stage: the ETA date is shown once delivery has reached ReadyForPickup or
        /// Arrived, otherwise a "Pending" chip. Sequences 2 and 3 are exclusive branches, and the
        /// notes start at 4 so their two rows cannot collide with them.
        /// </summary>
        private void ReadyForPickupContent(RenderTreeBuilder builder)
        {
            AddText(builder, 0, Typo.body1, "fw-bold", "Ready For Pickup");
            AddText(builder, 1, Typo.body2, "mud-text-secondary", "ETA :");

            if (order.DeliveryStatus == DeliveryStatus.ReadyForPickup || order.DeliveryStatus == DeliveryStatus.Arrived)
                AddText(builder, 2, Typo.body2, "mud-text-secondary", order.ETA?.ToString(DateFormat), DateStyle);
            else
                AddChip(builder, 3, Color.Warning, "Pending");

            AddDeliveryNotes(builder, 4);
        }

        /// <summary>
        /// Active preparing stage, reached only when delivery is Preparing or Pending. Preparing
        /// shows a Pending chip, and the other case shows the last delivery update time.
        /// </summary>
        private void PreparingActiveContent(RenderTreeBuilder builder)
        {
            AddText(builder, 0, Typo.body1, "fw-bold", "Preparing Order");
            AddText(builder, 1, Typo.body2, "mud-text-secondary", "UPDATED AT :");

            if (order.DeliveryStatus == DeliveryStatus.Preparing)
                AddChip(builder, 2, Color.Warning, "Pending");
            else
                AddText(builder, 3, Typo.body2, "mud-text-secondary", order.DeliveryLastUpdate.ToString(DateTimeFormat), DateStyle);
        }

        /// <summary>
        /// Inactive preparing stage: the update time is shown for Preparing and any later delivery
        /// status, otherwise a Pending chip.
        /// </summary>
        private void PreparingContent(RenderTreeBuilder builder)
        {
            AddText(builder, 0, Typo.body1, "fw-bold", "Preparing Order");
            AddText(builder, 1, Typo.body2, "mud-text-secondary", "UPDATED AT :");

            if (order.DeliveryStatus == DeliveryStatus.Preparing
                || order.DeliveryStatus == DeliveryStatus.ReadyForPickup
                || order.DeliveryStatus == DeliveryStatus.Arrived)
                AddText(builder, 2, Typo.body2, "mud-text-secondary", order.DeliveryLastUpdate.ToString(DateTimeFormat), DateStyle);
            else
                AddChip(builder, 3, Color.Warning, "Pending");
        }

        /// <summary>
        /// Active payment stage, reached only for a non-approved payment, so each branch here shows
        /// a chip and no date.
        /// </summary>
        private void PaymentActiveContent(RenderTreeBuilder builder)
        {
            AddText(builder, 0, Typo.body1, "fw-bold", "Payment");
            AddText(builder, 1, Typo.body2, "mud-text-secondary", "APPROVAL AT :");

            if (order.PaymentApproval == ApprovalStatus.Pending || order.PaymentApproval == ApprovalStatus.Processing)
                AddChip(builder, 2, Color.Warning, "Pending");
            else if (order.PaymentApproval == ApprovalStatus.Rejected)
                AddChip(builder, 3, Color.Error, "Rejected");
            else if (order.PaymentApproval == ApprovalStatus.Canceled)
                AddChip(builder, 4, Color.Error, "Canceled");
        }

        /// <summary>
        /// Inactive payment stage: an approved payment shows its last update time, and a pending or
        /// processing one shows an amber chip. For Rejected or Canceled only the label row is
        /// rendered.
        /// </summary>
        private void PaymentContent(RenderTreeBuilder builder)
        {
            AddText(builder, 0, Typo.body1, "fw-bold", "Payment");
            AddText(builder, 1, Typo.body2, "mud-text-secondary", "APPROVAL AT :");

            if (order.PaymentApproval == ApprovalStatus.Approved)
                AddText(builder, 2, Typo.body2, "mud-text-secondary", order.PaymentLastUpdate.ToString(DateTimeFormat), DateStyle);
            else if (order.PaymentApproval == ApprovalStatus.Pending || order.PaymentApproval == ApprovalStatus.Processing)
                AddChip(builder, 3, Color.Warning, "Pending");
        }

        /// <summary>
        /// Shows the invoice update time once the order is approved; otherwise a chip coloured by
        /// the approval status, amber for Pending and red for Rejected or Canceled.
        /// </summary>
        private void OrderAcceptedContent(RenderTreeBuilder builder)
        {
            AddText(builder, 0, Typo.body1, "fw-bold", "Order Accepted");
            AddText(builder, 1, Typo.body2, "mud-text-secondary", "APPROVAL AT :");

            if (order.OrderApprovalStatus == ApprovalStatus.Approved)
                AddText(builder, 2, Typo.body2, "mud-text-secondary", order.InvoiceLastUpdate.ToString(DateTimeFormat), DateStyle);
            else if (order.OrderApprovalStatus == ApprovalStatus.Pending)
                AddChip(builder, 3, Color.Warning, "Pending");
            else if (order.OrderApprovalStatus == ApprovalStatus.Rejected)
                AddChip(builder, 4, Color.Error, "Rejected");
            else if (order.OrderApprovalStatus == ApprovalStatus.Canceled)
                AddChip(builder, 5, Color.Error, "Canceled");
        }

        /// <summary>
        /// Active placed stage: the creation value is passed as the content object, and a red chip
        /// is added when the order was rejected or canceled.
        /// </summary>
        private void OrderPlacedActiveContent(RenderTreeBuilder builder)
        {
            AddText(builder, 0, Typo.body1, "fw-bold", "Order Placed");
            AddText(builder, 1, Typo.body2, "mud-text-secondary", "CREATED AT :");
            AddText(builder, 2, Typo.body2, "mud-text-secondary", order.CreatedAt, DateStyle);

            if (order.OrderApprovalStatus == ApprovalStatus.Rejected)
                AddChip(builder, 3, Color.Error, "Rejected");
            else if (order.OrderApprovalStatus == ApprovalStatus.Canceled)
                AddChip(builder, 4, Color.Error, "Canceled");
        }

        /// <summary>
        /// Inactive placed stage, used once the order has left Pending without closing; it shows
        /// the creation time only.
        /// </summary>
        private void OrderPlacedContent(RenderTreeBuilder builder)
        {
            AddText(builder, 0, Typo.body1, "fw-bold", "Order Placed");
            AddText(builder, 1, Typo.body2, "mud-text-secondary", "CREATED AT :");
            AddText(builder, 2, Typo.body2, "mud-text-secondary", order.CreatedAt.ToString(DateTimeFormat), DateStyle);
        }

        /// <summary>
        /// Emits two rows starting at the given sequence, so callers must leave sequence and
        /// sequence + 1 free. Empty or null notes emit nothing.
        /// </summary>
        private void AddDeliveryNotes(RenderTreeBuilder builder, int sequence)
        {
            if (string.IsNullOrEmpty(order.DeliveryNotes))
                return;

            AddText(builder, sequence, Typo.body1, "fw-bold mt-3", "Notes :");
            AddText(builder, sequence + 1, Typo.body2, "mud-text-secondary", order.DeliveryNotes);
        }

        /// <summary>
        /// OpenRegion gives each item its own sequence space, so the inner numbers 0–5 can repeat
        /// across items without confusing the diff. An active item gets a large green ("Success")
        /// dot and a large icon; an inactive one gets a medium, default-coloured dot.
        /// </summary>
        private static void AddTimelineItem(RenderTreeBuilder builder, int sequence, bool active, string icon, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudTimelineItem>(0);
            builder.AddComponentParameter(1, "Size", active ? Size.Large : Size.Medium);
            builder.AddComponentParameter(2, "Variant", Variant.Filled);
            builder.AddComponentParameter(3, "Color", active ? Color.Success : Color.Default);
            // The stage text goes in ItemOpposite, the side of the line opposite the item body,
            // and the icon goes in the dot itself.
            builder.AddAttribute(4, "ItemOpposite", content);
            // The lambda captures icon and active, so each item's dot fragment renders its own
            // icon even though the helper is shared.
            builder.AddAttribute(5, "ItemDot", (RenderFragment)(dot =>
            {
                dot.OpenComponent<MudIcon>(0);
                dot.AddComponentParameter(1, "Icon", icon);
                // The large icon size is set only for active items; inactive ones keep MudIcon's
                // default size.
                if (active)
                    dot.AddComponentParameter(2, "Size", Size.Large);
                dot.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Wraps one MudText in its own region so callers can use small local sequence numbers.
        /// Style is set only when one is given, leaving MudText's default otherwise.
        /// </summary>
        private static void AddText(RenderTreeBuilder builder, int sequence, Typo typo, string cssClass, object? content, string? style = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudText>(0);
            builder.AddComponentParameter(1, "Typo", typo);
            builder.AddComponentParameter(2, "Class", cssClass);
            if (style != null)
                builder.AddComponentParameter(3, "Style", style);
            // The content is passed as an object, so strings, enums and dates all render through
            // their string form.
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(text => text.AddContent(0, content)));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Small text-variant chip used for status labels, with the colour chosen by the caller:
        /// Warning for pending and Error for rejected or canceled.
        /// </summary>
        private static void AddChip(RenderTreeBuilder builder, int sequence, Color color, string label)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudChip<string>>(0);
            builder.AddComponentParameter(1, "Variant", Variant.Text);
            builder.AddComponentParameter(2, "Size", Size.Small);
            builder.AddComponentParameter(3, "Color", color);
            builder.AddComponentParameter(4, "Class", "rounded-3 text-uppercase");
            // The label is rendered as the chip's child content; the classes set above round its
            // corners and uppercase the text.
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(chip => chip.AddContent(0, label)));
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
