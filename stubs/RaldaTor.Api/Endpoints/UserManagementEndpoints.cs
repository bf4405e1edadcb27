// Stand-in for the back-end's user-management API: lists the stub's accounts (StubData.Users) by
// role, searches them, and enables or disables them. Not the real server.
using RaldaTor.Shared.DTOs.UserManagementDTO;
using RaldaTor.Shared.Enum;
using RaldaTor.Shared.Response;

namespace RaldaTor.Api;

public static class UserManagementEndpoints
{
    public static void MapUserManagementEndpoints(this WebApplication app)
    {
        var users = app.MapGroup("api/usermanagement").RequireAuthorization(policy => policy.RequireRole(nameof(UserRole.Admin)));

        users.MapGet("all-users-paginated", (int Take, int Skip, string? UserRole, StubData data)
            => Page(data.UsersOfRole(UserRole), Take, Skip));

        users.MapGet("search-user", (string? SearchValue, int Take, int Skip, string? UserRole, StubData data)
            => Page(data.UsersOfRole(UserRole).Where(u => Matches(u, SearchValue)), Take, Skip));

        users.MapPut("enable-account/{userId:guid}", (Guid userId, StubData data) => SetEnabled(data, userId, true));
        users.MapPut("disable-account/{userId:guid}", (Guid userId, StubData data) => SetEnabled(data, userId, false));
    }

    private static IResult SetEnabled(StubData data, Guid userId, bool enabled)
    {
        if (data.FindUser(userId) is not { } user)
            return Results.NotFound();
        user.Enabled = enabled;
        return Results.Ok(1);
    }

    private static bool Matches(StubUser user, string? search)
        => string.IsNullOrWhiteSpace(search)
            || $"{user.FirstName} {user.LastName}".Contains(search.Trim(), StringComparison.OrdinalIgnoreCase)
            || user.Email.Contains(search.Trim(), StringComparison.OrdinalIgnoreCase)
            || user.Phone.Contains(search.Trim(), StringComparison.OrdinalIgnoreCase);

    /// <summary>One page of users; Take 0 (the pages' first request) gives the table's first page of 10.</summary>
    private static PaginatedTableResponse<GetUsersDTO> Page(IEnumerable<StubUser> users, int take, int skip)
    {
        var list = users.ToList();
        return new PaginatedTableResponse<GetUsersDTO>
        {
            Count = list.Count,
            ResponseData = list.Skip(Math.Max(skip, 0)).Take(take > 0 ? take : 10).Select(u => new GetUsersDTO
            {
                UserId = u.Id,
                FirstName = u.FirstName,
                LastName = u.LastName,
                Email = u.Email,
                Phone = u.Phone,
                Address = u.Address,
                UserRole = u.Role,
                AttendancePin = u.AttendancePin,
                isActive = u.Enabled,
            }).ToList(),
        };
    }
}

public partial class StubData
{
    /// <summary>
    /// Accounts of the role named (by the UserRole name or number; clients' role is "CLIENT"), or
    /// every account when none is named, oldest first.
    /// </summary>
    public IEnumerable<StubUser> UsersOfRole(string? role)
    {
        var users = Users.OrderBy(u => u.DateCreated).ThenBy(u => u.Email);
        if (string.IsNullOrWhiteSpace(role))
            return users;
        if (!Enum.TryParse<RaldaTor.Shared.Enum.UserRole>(role, true, out var parsed))
            return Enumerable.Empty<StubUser>();
        return users.Where(u => string.Equals(u.Role, parsed.ToString(), StringComparison.OrdinalIgnoreCase));
    }
}
