/*
 * Renders the authenticated /dashboard page as a MudBlazor grid with an events list card and a
 * welcome card, and asks the browser for a push-notification subscription when the page first
 * initializes. BuildRenderTree writes the markup directly with fixed sequence numbers.
 * OnInitializedAsync runs RequestNotificationSubAsync, which calls a JavaScript function and
 * forwards any returned subscription to the notification service.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MudBlazor;
using RaldaTor.AuthPages.Components.CardContainer.DbCards;
using RaldaTor.Services.ClientNest.ClientNotificationSubservice;
using RaldaTor.Shared.DTOs.NotifSubscriptionDTO;

namespace RaldaTor.AuthPages.Dashboard
{
    /// <summary>
    /// Only authorized users can reach this route; the routing layer applies the Authorize
    /// attribute before the page renders.
    /// </summary>
    [Authorize]
    [Route("/dashboard")]
    public class Dashboard : ComponentBase
    {
        [Inject] private NavigationManager navigationManager { get; set; }
        [Inject] private IDialogService dialog { get; set; }
        [Inject] private IJSRuntime JavaScript { get; set; }
        [Inject] private IClientNotificationSubservice ClientNotificationSubservice { get; set; }

        private string message = "Welcome to Dashboard";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "pa-7 pb-10 overflow-hidden");
            builder.OpenComponent<MudGrid>(2);
            builder.AddComponentParameter(3, "Class", "gap-2");
            // Both items use xs 12, so each spans the full row on small screens; from lg up they
            // sit side by side at 3 and 8 of 12 columns.
            builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<MudItem>(5);
                grid.AddComponentParameter(6, "xs", 12);
                grid.AddComponentParameter(7, "lg", 3);
                // The order classes swap the visual order by breakpoint: below lg the welcome item
                // (order-1) comes before the events list (order-2), and from lg up the events list
                // comes first.
                grid.AddComponentParameter(8, "Class", "order-2 order-lg-1");
                grid.AddComponentParameter(9, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<EventsListCard>(10);
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(11);
                grid.AddComponentParameter(12, "xs", 12);
                grid.AddComponentParameter(13, "lg", 8);
                grid.AddComponentParameter(14, "Class", "order-1 order-lg-2 flex-column align-start justify-start gap-3");
                grid.AddComponentParameter(15, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<DbWelcomeCard>(16);
                    item.CloseComponent();
                    item.OpenComponent<MudDivider>(17);
                    item.AddComponentParameter(18, "Style", "flex-grow: 0;");
                    item.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Runs once per component instance, so the browser is asked for a subscription each time
        /// the dashboard is created.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await RequestNotificationSubAsync();
        }

        //push notifications
        private async Task RequestNotificationSubAsync()
        {
            //ask browser to send push notifications
            var sub = await JavaScript.InvokeAsync<NotifSubscriptionDTO>("blazorPushNotifications.requestSubscription");

            // A null result from the JavaScript call means no subscription came back, so nothing
            // is sent to the server.
            if (sub != null)
            {
                // Only the server call is inside the try, so an exception from the JavaScript call
                // itself propagates out of OnInitializedAsync.
                try
                {
                    await ClientNotificationSubservice.CreateSubscription(sub);
                }
                catch(Exception ex)
                {
                    // A failed subscription save is written to the console and the page keeps
                    // rendering.
                    Console.WriteLine(ex.Message);
                }
            }
        }
    }
}
