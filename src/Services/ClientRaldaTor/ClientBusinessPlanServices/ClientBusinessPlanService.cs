/*
 * Sends a new business plan to the API as JSON in a POST and returns the integer the server writes
 * in the response body.
 */
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;
using System.Net.Http.Json;

namespace RaldaTor.Services.ClientRaldaTor.ClientBusinessPlanServices;
public class ClientBusinessPlanService : IClientBusinessPlanService
{
    private readonly HttpClient _httpClient;

    public ClientBusinessPlanService(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    public async Task<int> CreateBizPlan(CreateBizPlanDTO bizPlanDTO)
    {
        var response = await _httpClient.PostAsJsonAsync($"api/businessplan/create-biz-plan", bizPlanDTO);
        // The body is read as an int whatever the status code.
        var result = await response.Content.ReadFromJsonAsync<int>();
        return result;
    }
}
