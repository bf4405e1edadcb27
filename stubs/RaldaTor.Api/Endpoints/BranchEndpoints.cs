// Stand-in for the back-end's branch API: the franchisees' branches, kept in memory. Not the real
// server.
using RaldaTor.Shared.DTOs.AuthDTO;
using RaldaTor.Shared.DTOs.BranchDTO;
using RaldaTor.Shared.Enum;
using RaldaTor.Shared.Response;
using System.Collections.Concurrent;

namespace RaldaTor.Api;

public class StubFranchiseBranch
{
    public int Id { get; init; }
    public Guid OwnerId { get; init; }
    public string BranchName { get; init; } = string.Empty;
    public string BranchAddress { get; init; } = string.Empty;
    public string BranchLocation { get; init; } = string.Empty;
    public DateTime? StartOfContract { get; init; }
}

public static class BranchEndpoints
{
    public static void MapBranchEndpoints(this WebApplication app)
    {
        var branch = app.MapGroup("api/branch").RequireAuthorization(policy => policy.RequireRole(nameof(UserRole.Admin)));

        // Answers the new branch's id; a name already in use (in any letter case) is a 409.
        branch.MapPost("add-more-branch/{userId:guid}", (Guid userId, CreateBranchDTO request, StubData data) =>
        {
            if (data.FindUser(userId) is null)
                return Results.NotFound("No such user.");
            if (string.IsNullOrWhiteSpace(request.BranchName))
                return Results.BadRequest("Branch Name is required.");
            lock (data.FranchiseBranches)
            {
                if (data.FranchiseBranches.Values.Any(b => string.Equals(b.BranchName, request.BranchName.Trim(), StringComparison.OrdinalIgnoreCase)))
                    return Results.Conflict("Branch Name is already in use.");
                var stored = new StubFranchiseBranch
                {
                    Id = data.FranchiseBranches.Count + 1,
                    OwnerId = userId,
                    BranchName = request.BranchName.Trim(),
                    BranchAddress = request.BranchAddress,
                    BranchLocation = request.BranchLocation,
                    StartOfContract = request.StartOfContract,
                };
                data.FranchiseBranches[stored.Id] = stored;
                return Results.Ok(stored.Id);
            }
        });

        branch.MapGet("all-branch-paginated", (int Take, int Skip, StubData data)
            => BackOfficePaging.Page(data.BranchList(null), Take, Skip));

        // The client sends no Take or Skip here: every match comes back.
        branch.MapGet("search-branch", (string? SearchValue, StubData data) =>
        {
            var found = data.BranchList(SearchValue);
            return new PaginatedTableResponse<GetBranchDTO> { Count = found.Count, ResponseData = found };
        });
    }
}

public partial class StubData
{
    public ConcurrentDictionary<int, StubFranchiseBranch> FranchiseBranches { get; } = new();

    /// <summary>Branches, newest first, whose name, owner or address contains the search text.</summary>
    public List<GetBranchDTO> BranchList(string? search) => FranchiseBranches.Values
        .OrderByDescending(b => b.Id)
        .Select(b => new GetBranchDTO
        {
            BranchName = b.BranchName,
            BranchOwner = FindUser(b.OwnerId) is { } owner ? $"{owner.FirstName} {owner.LastName}".Trim() : string.Empty,
            BranchAddress = b.BranchAddress,
            StartOfContract = b.StartOfContract,
        })
        .Where(b => string.IsNullOrWhiteSpace(search)
            || b.BranchName.Contains(search.Trim(), StringComparison.OrdinalIgnoreCase)
            || b.BranchOwner.Contains(search.Trim(), StringComparison.OrdinalIgnoreCase)
            || b.BranchAddress.Contains(search.Trim(), StringComparison.OrdinalIgnoreCase))
        .ToList();
}
