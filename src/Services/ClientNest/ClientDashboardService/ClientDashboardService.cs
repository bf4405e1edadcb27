/*
 * Fetches dashboard figures from the server's api/dashboard routes. Sales for today, the week, the
 * month and the year come back as raw strings, while expense, PO and petty-cash totals for the
 * same four periods are read as DashboardCardResponse objects. The card methods never return null:
 * they fall back to a new empty DashboardCardResponse on a failed status or a null body. The
 * notification count is keyed by a business id that GetNotificationCount reads from browser local
 * storage under BizId, so that value must already be stored, or the id sent is 0.
 */
using Blazored.LocalStorage;
using RaldaTor.Shared.DTOs.NotificationDTO;
using RaldaTor.Shared.Response;
using System.Net.Http.Json;

namespace RaldaTor.Services.ClientNest.ClientDashboardService
{
    public class ClientDashboardService : IClientDashboardService
    {
        private readonly HttpClient _http;

        /// <summary>
        /// Used only by GetNotificationCount to read the stored business id.
        /// </summary>
        private ILocalStorageService _localStorageService;
        public ClientDashboardService(HttpClient http, ILocalStorageService localStorageService)
        {
            _http = http;
            _localStorageService = localStorageService;
        }

        /// <summary>
        /// GetStringAsync hands back the raw body text and throws on a non-success status, so the
        /// four sales methods have no empty fallback, unlike the card methods below.
        /// </summary>
        public async Task<string> GetTodaySales()
        {
            return await _http.GetStringAsync("api/dashboard/sales-today");
        }

        public async Task<string> GetWeeklySales()
        {
            return await _http.GetStringAsync("api/dashboard/sales-weekly");
        }

        public async Task<string> GetMonthlySales()
        {
            return await _http.GetStringAsync("api/dashboard/sales-monthly");
        } 
        public async Task<string> GetYearlySales()
        {
            return await _http.GetStringAsync("api/dashboard/sales-yearly");
        }

        //EXPENSE
        public async Task<DashboardCardResponse> GetTodayExpenseTotal()
        {
            // Each card method checks the status itself and falls back to a new
            // DashboardCardResponse when the status fails or the body is JSON null, so callers
            // always get an object. A success body that is not valid JSON still throws.
            var response = await _http.GetAsync("api/dashboard/expense-today");

            if(response.IsSuccessStatusCode)
            {
                var result = await response.Content.ReadFromJsonAsync<DashboardCardResponse>();
                if(result is not null)
                {
                    return result;
                }
            }
            return new DashboardCardResponse();
        }
        public async Task<DashboardCardResponse> GetWeeklyExpenseTotal()
        {
            // Weekly expense figure from expense-weekly, with the same fallback as the daily one.
            var response = await _http.GetAsync("api/dashboard/expense-weekly");

            if (response.IsSuccessStatusCode)
            {
                var result = await response.Content.ReadFromJsonAsync<DashboardCardResponse>();
                if (result is not null)
                {
                    return result;
                }
            }
            return new DashboardCardResponse();
        }

        public async Task<DashboardCardResponse> GetMonthlyExpenseTotal()
        {
            // Monthly expense figure from expense-monthly, with the same fallback.
            var response = await _http.GetAsync("api/dashboard/expense-monthly");

            if (response.IsSuccessStatusCode)
            {
                var result = await response.Content.ReadFromJsonAsync<DashboardCardResponse>();
                if (result is not null)
                {
                    return result;
                }
            }
            return new DashboardCardResponse();
        }
        public async Task<DashboardCardResponse> GetYearlyExpenseTotal()
        {
            // Yearly expense figure from expense-yearly, with the same fallback.
            var response = await _http.GetAsync("api/dashboard/expense-yearly");

            if (response.IsSuccessStatusCode)
            {
                var result = await response.Content.ReadFromJsonAsync<DashboardCardResponse>();
                if (result is not null)
                {
                    return result;
                }
            }
            return new DashboardCardResponse();
        }

        //PO


        public async Task<DashboardCardResponse> GetTodayPOTotal()
        {
            // PO totals follow the same status check and empty-card fallback as the expense
            // totals, with one route per period.
            var response = await _http.GetAsync("api/dashboard/po-today");

            if(response.IsSuccessStatusCode)
            {
                var result = await response.Content.ReadFromJsonAsync<DashboardCardResponse>();
                if(result is not null)
                {
                    return result;   
                }
            }
            return new DashboardCardResponse();
        }
        public async Task<DashboardCardResponse> GetWeeklyPOTotal()
        {
            // Weekly PO figure from po-weekly.
            var response = await _http.GetAsync("api/dashboard/po-weekly");

            if(response.IsSuccessStatusCode)
            {
                var result = await response.Content.ReadFromJsonAsync<DashboardCardResponse>();
                if(result is not null)
                {
                    return result;
                }
            }
            return new DashboardCardResponse();
        }
        public async Task<DashboardCardResponse> GetMonthlyPOTotal()
        {
            // Monthly PO figure from po-monthly.
            var response = await _http.GetAsync("api/dashboard/po-monthly");

            if (response.IsSuccessStatusCode)
            {
                var result = await response.Content.ReadFromJsonAsync<DashboardCardResponse>();
                if (result is not null)
                {
                    return result;
                }
            }
            return new DashboardCardResponse();
        }

        public async Task<DashboardCardResponse> GetYearlyPOTotal()
        {
            // Yearly PO figure from po-yearly.
            var response = await _http.GetAsync("api/dashboard/po-yearly");

            if (response.IsSuccessStatusCode)
            {
                var result = await response.Content.ReadFromJsonAsync<DashboardCardResponse>();
                if (result is not null)
                {
                    return result;
                }
            }
            return new DashboardCardResponse();
        }

        //PETTY CASH 

        public async Task<DashboardCardResponse> GetTodayPettyCashTotal()
        {
            // Petty cash totals use the same pattern again, against the petty-cash routes.
            var response = await _http.GetAsync("api/dashboard/petty-cash-today");

            if (response.IsSuccessStatusCode)
            {
                var result = await response.Content.ReadFromJsonAsync<DashboardCardResponse>();
                if (result is not null)
                {
                    return result;
                }
            }
            return new DashboardCardResponse();
        }
        public async Task<DashboardCardResponse> GetWeeklyPettyCashTotal()
        {
            // Weekly petty cash figure from petty-cash-weekly.
            var response = await _http.GetAsync("api/dashboard/petty-cash-weekly");

            if (response.IsSuccessStatusCode)
            {
                var result = await response.Content.ReadFromJsonAsync<DashboardCardResponse>();
                if (result is not null)
                {
                    return result;
                }
            }
            return new DashboardCardResponse();
        }
        public async Task<DashboardCardResponse> GetMonthlyPettyCashTotal()
        {
            // Monthly petty cash figure from petty-cash-monthly.
            var response = await _http.GetAsync("api/dashboard/petty-cash-monthly");

            if (response.IsSuccessStatusCode)
            {
                var result = await response.Content.ReadFromJsonAsync<DashboardCardResponse>();
                if (result is not null)
                {
                    return result;
                }
            }
            return new DashboardCardResponse();
        }

        public async Task<DashboardCardResponse> GetYearlyPettyCashTotal()
        {
            // Yearly petty cash figure from petty-cash-yearly.
            var response = await _http.GetAsync("api/dashboard/petty-cash-yearly");

            if (response.IsSuccessStatusCode)
            {
                var result = await response.Content.ReadFromJsonAsync<DashboardCardResponse>();
                if (result is not null)
                {
                    return result;
                }
            }
            return new DashboardCardResponse();
        }

        public async Task<GetNotificationDTO> GetNotificationCount()
        {
            // Reads the business id saved under BizId in local storage as a string; this method
            // does not ask the server for it.
            var bizId = await _localStorageService.GetItemAsStringAsync("BizId");
            // The parse result is ignored. A missing or non-numeric value leaves bizId1 at 0, so
            // the request goes to notif-count/0 rather than failing here.
            int.TryParse(bizId, out int bizId1);

            var response = await _http.GetAsync($"api/dashboard/notif-count/{bizId1}");

            // Same fallback as the card methods: a failed status or a null body yields an empty
            // GetNotificationDTO.
            if(response.IsSuccessStatusCode)
            {
                var result = await response.Content.ReadFromJsonAsync<GetNotificationDTO>();
                if(result is not null)
                {
                    return result;
                }
            }

            return new GetNotificationDTO();
        }
    }
}
