/*
 * Declares one call that fetches branch session sales details as a GetBranchSessionDTO, filtered
 * by a DateStatus that may be null.
 */
using Microsoft.JSInterop;
using RaldaTor.Shared.DTOs.AuthDTO;
using RaldaTor.Shared.DTOs.BranchSessionDTO;
using RaldaTor.Shared.Response;
using System.Net.Http.Json;
using System.Threading.Tasks;
using RaldaTor.Shared.Enum;

namespace RaldaTor.Services.ClientNest.ClientBranchSessionService
{
    public interface IClientBranchSessionService
    {
        Task<GetBranchSessionDTO> GetSalesDetails(DateStatus? dateStatus);
    }
}
