/*
 * Declares the dashboard card queries. Sales, expenses, purchase orders and petty cash each have
 * four period variants (today, week, month and year), and a notification count is added.
 */
using RaldaTor.Shared.DTOs.NotificationDTO;
using RaldaTor.Shared.Response;
using System.Threading.Tasks;

namespace RaldaTor.Services.ClientNest.ClientDashboardService
{
    public interface IClientDashboardService
    {
        /// <summary>
        /// Sales totals come back as plain strings, unlike the expense, purchase order and petty
        /// cash groups, which return DashboardCardResponse.
        /// </summary>
        Task<string> GetTodaySales();
        Task<string> GetWeeklySales();
        Task<string> GetMonthlySales();
        Task<string> GetYearlySales();

        Task<DashboardCardResponse> GetTodayExpenseTotal();
        Task<DashboardCardResponse> GetWeeklyExpenseTotal();
        Task<DashboardCardResponse> GetMonthlyExpenseTotal();
        Task<DashboardCardResponse> GetYearlyExpenseTotal();

        Task<DashboardCardResponse> GetTodayPOTotal();
        Task<DashboardCardResponse> GetWeeklyPOTotal();
        Task<DashboardCardResponse> GetMonthlyPOTotal();
        Task<DashboardCardResponse> GetYearlyPOTotal();

        Task<DashboardCardResponse> GetTodayPettyCashTotal();
        Task<DashboardCardResponse> GetWeeklyPettyCashTotal();
        Task<DashboardCardResponse> GetMonthlyPettyCashTotal();
        Task<DashboardCardResponse> GetYearlyPettyCashTotal();
        /// <summary>
        /// The notification count returns a GetNotificationDTO, not a card response.
        /// </summary>
        Task<GetNotificationDTO> GetNotificationCount();
    }
}
