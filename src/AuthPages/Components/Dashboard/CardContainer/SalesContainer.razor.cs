/*
 * Shows four sales totals, each a SalesCard inside a MudGrid. Clicking a card opens a SalesReport
 * dialog for that card's period. OnInitializedAsync fills the four total strings from the
 * dashboard service, and until then each card receives an empty string. The DateStatus given to
 * each card travels through its click callback into the dialog parameters.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using RaldaTor.AuthPages.Components.Dashboard.Sales;
using RaldaTor.Services.ClientNest.ClientDashboardService;
using RaldaTor.Shared.Enum;

namespace RaldaTor.AuthPages.Components.Dashboard.CardContainer
{
    public partial class SalesContainer : ComponentBase
    {
        private string selectedBranch = string.Empty;

        [Inject] ILocalStorageService LocalStorageService { get; set; }
        [Inject] IDialogService DialogService { get; set; }
        [Inject] IClientDashboardService ClientDashboardService { get; set; }
        string TodaySalesTotal = string.Empty;
        string WeeklySalesTotal = string.Empty;
        string MonthlySalesTotal = string.Empty;
        string YearlySalesTotal = string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudGrid>(0);
            builder.AddAttribute(1, "data-aos", "fade-up");
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
            {
                AddCard(content, "Today", CardIcons.Today, TodaySalesTotal, DateStatus.Today);
                AddCard(content, "Weekly", CardIcons.Weekly, WeeklySalesTotal, DateStatus.Weekly);
                AddCard(content, "Monthly", CardIcons.Monthly, MonthlySalesTotal, DateStatus.Monthly);
                AddCard(content, "Yearly", CardIcons.Yearly, YearlySalesTotal, DateStatus.Yearly);
            }));
            builder.CloseComponent();
        }

        private void AddCard(RenderTreeBuilder builder, string date, string icon, string value, DateStatus status)
        {
            builder.OpenComponent<SalesCard>(0);
            builder.AddAttribute(1, "Title", "Sales");
            builder.AddAttribute(2, "Date", date);
            builder.AddAttribute(3, "Icon", icon);
            builder.AddAttribute(4, "Value", value);
            // The lambda captures this call's status, so each card opens the report for its own
            // period. Creating the callback with this component as receiver makes this component
            // render again once the handler finishes.
            builder.AddAttribute(5, "OnClick", EventCallback.Factory.Create(this, () => ShowSession(status)));
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {
            // The four requests run in sequence, and the cards show the values only after the
            // method completes; a failed call leaves the later totals empty.
            TodaySalesTotal = await ClientDashboardService.GetTodaySales();
            WeeklySalesTotal = await ClientDashboardService.GetWeeklySales();
            MonthlySalesTotal = await ClientDashboardService.GetMonthlySales();
            YearlySalesTotal = await ClientDashboardService.GetYearlySales();
        }

        private async Task ShowSession(DateStatus status)
        {

            var parameters = new DialogParameters();
            // This key must match SalesReport's parameter property name dateStatus exactly for the
            // period to reach the report.
            parameters.Add("dateStatus", status);

            var options = new DialogOptions
            {
                MaxWidth = MaxWidth.ExtraExtraLarge,
                FullWidth = true,
                CloseButton = true
            };

            // Awaiting Result keeps the handler running until the dialog is closed.
            var dialog = await DialogService.Show<SalesReport>("", parameters, options).Result;

        }
    }
}
