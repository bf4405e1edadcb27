/*
 * Declares user management calls: paged listing and search of GetUsersDTO rows, and enabling or
 * disabling an account named by its Guid user id.
 */
using RaldaTor.Shared.DTOs.AuthDTO;
using RaldaTor.Shared.DTOs.UserManagementDTO;
using RaldaTor.Shared.Response;
using System;
using System.Threading.Tasks;

namespace RaldaTor.Services.ClientNest.ClientUserManagementService
{
    public interface IClientUserManagementService
    {
        Task<PaginatedTableResponse<GetUsersDTO>> GetAllUsersPaginated(GetPaginatedDTO payload);
        Task<PaginatedTableResponse<GetUsersDTO>> SearchUser(GetPaginatedDTO payload);
        Task<int> EnableAccount(Guid userId);
        Task<int> DisableAccount(Guid userId);
    }
}
