/*
 * Shows petty cash totals for today, the week, the month and the year as four GlobalCard tiles in
 * a MudGrid. OnInitializedAsync loads each total from IClientDashboardService in turn, and
 * BuildRenderTree reads the four fields at every render. Because the fields begin as new
 * instances, the render that happens while the calls are pending passes empty responses to the
 * cards rather than null.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MudBlazor;
using RaldaTor.AuthPages.Components.Dashboard;
using RaldaTor.Services.ClientNest.ClientDashboardService;
using RaldaTor.Shared.Response;

namespace RaldaTor.AuthPages.Components.CardContainer
{
    public class PettyCashContainer : ComponentBase
    {
        [Inject] private IClientDashboardService ClientDashboardService { get; set; }

        /// <summary>
        /// Replaced whole when its call returns. A throwing call leaves this field, and the fields
        /// loaded after it, at their empty start values.
        /// </summary>
        DashboardCardResponse TodayPettyCashTotal = new();
        DashboardCardResponse WeeklyPettyCashTotal = new();
        DashboardCardResponse MonthlyPettyCashTotal = new();
        DashboardCardResponse YearlyPettyCashTotal = new();

        private const string CardTitle = "Petty Cash";

        /// <summary>
        /// SVG inner markup passed as each card's Icon. These strings are identical to the ones in
        /// InvoiceContainer.
        /// </summary>
        private const string TodayIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M20 3h-1V1h-2v2H7V1H5v2H4c-1.1 0-2 .9-2 2v16c0 1.1.9 2 2 2h16c1.1 0 2-.9 2-2V5c0-1.1-.9-2-2-2zm0 18H4V10h16v11zm0-13H4V5h16v3z\"/>";
        private const string WeeklyIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M19 3h-1V1h-2v2H8V1H6v2H5c-1.11 0-2 .9-2 2v14c0 1.1.89 2 2 2h14c1.1 0 2-.9 2-2V5c0-1.1-.9-2-2-2zm0 16H5V9h14v10zm0-12H5V5h14v2zM7 11h5v5H7z\"/>";
        private const string MonthlyIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M7 11h2v2H7v-2zm14-5v14c0 1.1-.9 2-2 2H5c-1.11 0-2-.9-2-2l.01-14c0-1.1.88-2 1.99-2h1V2h2v2h8V2h2v2h1c1.1 0 2 .9 2 2zM5 8h14V6H5v2zm14 12V10H5v10h14zm-4-7h2v-2h-2v2zm-4 0h2v-2h-2v2z\"/>";
        private const string YearlyIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M19,4h-1V2h-2v2H8V2H6v2H5C3.89,4,3.01,4.9,3.01,6L3,20c0,1.1,0.89,2,2,2h14c1.1,0,2-0.9,2-2V6C21,4.9,20.1,4,19,4z M19,20 H5V10h14V20z M19,8H5V6h14V8z M9,14H7v-2h2V14z M13,14h-2v-2h2V14z M17,14h-2v-2h2V14z M9,18H7v-2h2V18z M13,18h-2v-2h2V18z M17,18 h-2v-2h2V18z\"/></g>";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudGrid>(0);
            builder.AddComponentParameter(1, "data-aos", "fade-up");
            // All four cards go into the grid's ChildContent, in the fixed order Today, Weekly,
            // Monthly, Yearly.
            builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(grid =>
            {
                RenderCard(grid, "Today", TodayIcon, TodayPettyCashTotal);
                RenderCard(grid, "Weekly", WeeklyIcon, WeeklyPettyCashTotal);
                RenderCard(grid, "Monthly", MonthlyIcon, MonthlyPettyCashTotal);
                RenderCard(grid, "Yearly", YearlyIcon, YearlyPettyCashTotal);
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Static, and reused for every card with sequence numbers 3 to 7 like a loop body. The
        /// four sibling cards are therefore diffed by position, and each keeps its slot across
        /// renders.
        /// </summary>
        private static void RenderCard(RenderTreeBuilder builder, string date, string icon, DashboardCardResponse value)
        {
            builder.OpenComponent<GlobalCard>(3);
            builder.AddComponentParameter(4, "Title", CardTitle);
            builder.AddComponentParameter(5, "Date", date);
            builder.AddComponentParameter(6, "Icon", icon);
            builder.AddComponentParameter(7, "Value", value);
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {
            // Awaited one at a time. The component re-renders when this method completes, so
            // values loaded after the first await may only appear once all four requests have
            // finished.
            TodayPettyCashTotal = await ClientDashboardService.GetTodayPettyCashTotal();
            WeeklyPettyCashTotal = await ClientDashboardService.GetWeeklyPettyCashTotal();
            MonthlyPettyCashTotal = await ClientDashboardService.GetMonthlyPettyCashTotal();
            YearlyPettyCashTotal = await ClientDashboardService.GetYearlyPettyCashTotal();
        }
    }
}
