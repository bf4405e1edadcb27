/*
 * Shows today's, this week's, this month's and this year's petty cash totals as four GlobalCard
 * components in a MudGrid. Each response field starts empty, is replaced in OnInitializedAsync by
 * a dashboard service call, and is read by BuildRenderTree on every render. The first render
 * therefore shows empty cards, and the next one shows the fetched figures.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using RaldaTor.Services.ClientNest.ClientDashboardService;
using RaldaTor.Shared.Response;

namespace RaldaTor.AuthPages.Components.Dashboard.CardContainer
{
    public partial class PettyCashContainer : ComponentBase
    {
        private string selectedBranch = string.Empty;

        [Inject] ILocalStorageService LocalStorageService { get; set; }
        [Inject] IClientDashboardService ClientDashboardService { get; set; }

        private DashboardCardResponse TodayPettyCashTotal = new DashboardCardResponse();
        private DashboardCardResponse WeeklyPettyCashTotal = new DashboardCardResponse();
        private DashboardCardResponse MonthlyPettyCashTotal = new DashboardCardResponse();
        private DashboardCardResponse YearlyPettyCashTotal = new DashboardCardResponse();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudGrid>(0);
            builder.AddAttribute(1, "data-aos", "fade-up");
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
            {
                AddCard(content, "Today", CardIcons.Today, TodayPettyCashTotal);
                AddCard(content, "Weekly", CardIcons.Weekly, WeeklyPettyCashTotal);
                AddCard(content, "Monthly", CardIcons.Monthly, MonthlyPettyCashTotal);
                AddCard(content, "Yearly", CardIcons.Yearly, YearlyPettyCashTotal);
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Every card gets the fixed title Petty Cash; only the period label, icon and value differ
        /// between the four cards.
        /// </summary>
        private static void AddCard(RenderTreeBuilder builder, string date, string icon, DashboardCardResponse value)
        {
            builder.OpenComponent<GlobalCard>(0);
            builder.AddAttribute(1, "Title", "Petty Cash");
            builder.AddAttribute(2, "Date", date);
            builder.AddAttribute(3, "Icon", icon);
            builder.AddAttribute(4, "Value", value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Each period is fetched only after the previous one completes. No render happens between
        /// these assignments, so the cards change together once the last total arrives. An
        /// exception from any call leaves every later total at its default.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            TodayPettyCashTotal = await ClientDashboardService.GetTodayPettyCashTotal();
            WeeklyPettyCashTotal = await ClientDashboardService.GetWeeklyPettyCashTotal();
            MonthlyPettyCashTotal = await ClientDashboardService.GetMonthlyPettyCashTotal();
            YearlyPettyCashTotal = await ClientDashboardService.GetYearlyPettyCashTotal();
        }
    }
}
