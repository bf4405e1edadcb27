/*
 * Renders two navigation links, one to the payment page and one to the appointment table, each
 * wrapping a NotificationButton. Each button gets an icon, a tooltip and a value from a cascaded
 * ValueCallBackContainer. On initialisation the component fetches notification counts from the
 * client dashboard service and hands the payment and appointment values to the container's
 * callbacks. Each render passes the container's current values to the buttons.
 */
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using RaldaTor.Client.Response;
using RaldaTor.Services.ClientNest.ClientDashboardService;
using RaldaTor.Shared.DTOs.NotificationDTO;

namespace RaldaTor.AuthPages.Components.NavBar
{
    public class NotificationList : ComponentBase
    {
        /// <summary>
        /// SVG markup passed as the icon parameter of the payment button; the next constant serves
        /// the appointment button the same way.
        /// </summary>
        private const string PaymentIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M20 4H4c-1.11 0-1.99.89-1.99 2L2 18c0 1.11.89 2 2 2h16c1.11 0 2-.89 2-2V6c0-1.11-.89-2-2-2zm0 14H4v-6h16v6zm0-10H4V6h16v2z\"/>";
        private const string AppointmentIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M19,4h-1V2h-2v2H8V2H6v2H5C3.89,4,3.01,4.9,3.01,6L3,20c0,1.1,0.89,2,2,2h14c1.1,0,2-0.9,2-2V6C21,4.9,20.1,4,19,4z M19,20 H5V10h14V20z M19,8H5V6h14V8z M9,14H7v-2h2V14z M13,14h-2v-2h2V14z M17,14h-2v-2h2V14z M9,18H7v-2h2V18z M13,18h-2v-2h2V18z M17,18 h-2v-2h2V18z\"/></g>";

        [Inject] IClientDashboardService ClientDashboardService { get; set; } = default!;
        [Inject] ILocalStorageService LocalStorageService { get; set; } = default!;
        /// <summary>
        /// When no ancestor cascades a container, a new empty one is used here. The callbacks below
        /// are invoked only if they are set.
        /// </summary>
        [CascadingParameter] ValueCallBackContainer<string> ValueCallBackContainer { get; set; } = new ValueCallBackContainer<string>();
        private GetNotificationDTO notifications = new GetNotificationDTO();
        private string selectedBranch = string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<div class=\"mr-2\"></div>\n\n");

            builder.OpenElement(1, "a");
            builder.AddAttribute(2, "href", "/zalrivo-payment");
            builder.AddAttribute(3, "class", "pt-1");
            builder.OpenComponent<NotificationButton>(4);
            // The container's value is read at render time, so each render passes whatever the
            // container holds at that moment, not a copy kept here.
            builder.AddAttribute(5, "valueCallback", ValueCallBackContainer.ZALRIVOPaymentValue);
            builder.AddAttribute(6, "icon", PaymentIcon);
            builder.AddAttribute(7, "tooltip", "Payment");
            builder.AddAttribute(8, "className", "nav-icon");
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(9, "\n\n<div class=\"mr-2\"></div>\n\n");

            builder.OpenElement(10, "a");
            builder.AddAttribute(11, "href", "/appointment-table");
            builder.AddAttribute(12, "class", "pt-1");
            builder.OpenComponent<NotificationButton>(13);
            builder.AddAttribute(14, "valueCallback", ValueCallBackContainer.ZALRIVOAppointmentValue);
            builder.AddAttribute(15, "icon", AppointmentIcon);
            builder.AddAttribute(16, "tooltip", "Appointment");
            builder.AddAttribute(17, "className", "nav-icon");
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Blazor can render once while this await is pending, so on that first pass the buttons
        /// get the container's earlier values. The component renders again after this method
        /// completes.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            notifications = await ClientDashboardService.GetNotificationCount();

            // The null-conditional calls skip any callback that was never assigned, and the
            // fetched count for it is then dropped without error.
            ValueCallBackContainer.ZALRIVOPaymentCallBack?.Invoke(notifications.ZALRIVOPaymentNotif);
            ValueCallBackContainer.ZALRIVOAppointmentCallBack?.Invoke(notifications.ZALRIVOAppointmentNotif);
        }
    }
}
