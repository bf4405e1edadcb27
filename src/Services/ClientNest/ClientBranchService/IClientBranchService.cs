/*
 * Declares client calls for branches. Paged listing and search both take a GetPaginatedDTO and
 * return GetBranchDTO rows. A third call adds a franchise branch for a given user.
 */
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.SignalR.Client;
using RaldaTor.Services.ClientRaldaTor.ClientZALRIVOAppointmentSevices;
using RaldaTor.Shared.DTOs.AuthDTO;
using RaldaTor.Shared.DTOs.BranchDTO;
using RaldaTor.Shared.Response;
using System;
using System.Threading.Tasks;

namespace RaldaTor.Services.ClientNest.ClientBranchService
{
    public interface IClientBranchService
    {
        Task<PaginatedTableResponse<GetBranchDTO>> GetAllBranchesPaginated(GetPaginatedDTO payload);
        Task<PaginatedTableResponse<GetBranchDTO>> SearchBranch(GetPaginatedDTO payload);
        /// <summary>
        /// The user is passed as a separate Guid next to the payload, and the result is an int.
        /// </summary>
        Task<int> AddMoreFranchiseBranch(Guid userId, CreateBranchDTO payload);
    }
}
