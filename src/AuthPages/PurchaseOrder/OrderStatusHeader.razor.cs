/*
 * Picks a single OrderCycleChild banner for an order by walking its stages in order: order
 * approval, then payment, then delivery. Each later stage is examined only when the earlier one is
 * Approved, and the method returns early otherwise, so one render shows at most one banner. Status
 * values that no branch handles show nothing. Each call site uses its own fixed range of sequence
 * numbers so the render diff can tell the branches apart.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using RaldaTor.Shared.DTOs.PaymentCycleDTO.PurchaseOrderDTO;
using RaldaTor.Shared.Enum;

namespace RaldaTor.AuthPages.PurchaseOrder
{
    public class OrderStatusHeader : ComponentBase
    {
        /// <summary>
        /// Starts as a fresh GetOrderDTO, so the render code can read its members even when the
        /// parent passes no order.
        /// </summary>
        [Parameter]
        public GetOrderDTO order { get; set; } = new GetOrderDTO();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Nullable. A null status matches none of the checks below and is stopped by the
            // Approved gate, so nothing renders.
            ApprovalStatus? orderStatus = order.OrderApprovalStatus;

            if (orderStatus == ApprovalStatus.Pending)
            {
                builder.OpenComponent<OrderCycleChild>(0);
                builder.AddComponentParameter(1, "title", "ORDER IS WAITING FOR APPROVAL.");
                builder.AddComponentParameter(2, "titleStatus", "default");
                builder.AddComponentParameter(3, "imageSrc", "images/order_imgs/approved.png");
                builder.CloseComponent();
            }
            else if (orderStatus == ApprovalStatus.Rejected || orderStatus == ApprovalStatus.Canceled)
            {
                builder.OpenComponent<OrderCycleChild>(4);
                builder.AddComponentParameter(5, "title", orderStatus == ApprovalStatus.Rejected ? "ORDER HAS BEEN REJECTED." : "ORDER HAS BEEN CANCELED.");
                builder.AddComponentParameter(6, "titleStatus", "reject");
                // The order's own reject reason is passed; OrderCycleChild shows "NONE" if it is
                // null or empty.
                builder.AddComponentParameter(7, "reason", order.OrderRejectReason);
                builder.AddComponentParameter(8, "imageSrc", "images/order_imgs/reject.png");
                builder.CloseComponent();
            }

            // Covers Pending, Rejected and Canceled after their banner, and any other non-Approved
            // value with no banner, so payment and delivery are never shown before the order is
            // approved.
            if (orderStatus != ApprovalStatus.Approved)
            {
                return;
            }

            // There is no Approved case here. An approved payment adds no banner and moves on to
            // the delivery check, while unlisted values add nothing and then stop at the gate
            // below.
            switch (order.PaymentApproval)
            {
                case ApprovalStatus.Waiting:
                    builder.OpenComponent<OrderCycleChild>(9);
                    builder.AddComponentParameter(10, "title", "ORDER IS WAITING FOR PAYMENT.");
                    builder.AddComponentParameter(11, "titleStatus", "default");
                    builder.AddComponentParameter(12, "imageSrc", "images/order_imgs/card.png");
                    builder.CloseComponent();
                    break;
                case ApprovalStatus.Pending:
                    builder.OpenComponent<OrderCycleChild>(13);
                    builder.AddComponentParameter(14, "title", "PAYMENT IS WAITING FOR APPROVAL.");
                    builder.AddComponentParameter(15, "titleStatus", "default");
                    builder.AddComponentParameter(16, "imageSrc", "images/order_imgs/approved.png");
                    builder.CloseComponent();
                    break;
                case ApprovalStatus.Rejected:
                case ApprovalStatus.Canceled:
                    builder.OpenComponent<OrderCycleChild>(17);
                    builder.AddComponentParameter(18, "title", order.PaymentApproval == ApprovalStatus.Rejected ? "PAYMENT HAS BEEN REJECTED." : "PAYMENT HAS BEEN CANCELED.");
                    builder.AddComponentParameter(19, "titleStatus", "reject");
                    // Uses PaymentRejectReason, not the order's reason, so a payment rejection
                    // shows its own explanation.
                    builder.AddComponentParameter(20, "reason", order.PaymentRejectReason);
                    builder.AddComponentParameter(21, "imageSrc", "images/order_imgs/reject.png");
                    builder.CloseComponent();
                    break;
            }

            // Delivery banners appear only when both the order and the payment are Approved.
            if (order.PaymentApproval != ApprovalStatus.Approved)
            {
                return;
            }

            // Only Preparing and ReadyForPickup have banners; any other delivery status ends the
            // render with no banner at all.
            if (order.DeliveryStatus == DeliveryStatus.Preparing)
            {
                builder.OpenComponent<OrderCycleChild>(22);
                builder.AddComponentParameter(23, "title", "ORDER IS BEING PREPARED FOR SHIPMENT.");
                builder.AddComponentParameter(24, "titleStatus", "default");
                builder.AddComponentParameter(25, "imageSrc", "images/order_imgs/package.png");
                builder.CloseComponent();
            }
            else if (order.DeliveryStatus == DeliveryStatus.ReadyForPickup)
            {
                builder.OpenComponent<OrderCycleChild>(26);
                builder.AddComponentParameter(27, "title", "ORDER IS READY FOR PICKUP.");
                builder.AddComponentParameter(28, "titleStatus", "default");
                builder.AddComponentParameter(29, "imageSrc", "images/order_imgs/delivery_truck.png");
                builder.CloseComponent();
            }
        }
    }
}
