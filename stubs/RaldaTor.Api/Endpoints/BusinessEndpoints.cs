// Stand-in for the back-end's business API: each client's businesses kept in memory, as the
// JSON the client posted, and read back into whichever DTO the client asks for.
using RaldaTor.Shared.DTOs.BizDTO;
using System.Collections.Concurrent;
using System.Security.Claims;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace RaldaTor.Api;

public class StoredBusiness
{
    public int Id { get; init; }
    public Guid OwnerId { get; init; }
    public JsonObject Data { get; } = new();

    /// <summary>Copies the posted fields over the stored ones; a field not posted stays.</summary>
    public void Merge(object dto)
    {
        foreach (var (name, value) in JsonSerializer.SerializeToNode(dto, JsonSerializerOptions.Web)!.AsObject())
            Data[name] = value?.DeepClone();
        Data["id"] = Id;
    }

    public T As<T>() => Data.Deserialize<T>(JsonSerializerOptions.Web)!;
}

public static class BusinessEndpoints
{
    public static void MapBusinessEndpoints(this WebApplication app)
    {
        var business = app.MapGroup("api/business").RequireAuthorization();

        business.MapGet("get-all-business", (ClaimsPrincipal user, StubData data)
            => data.BusinessesOf(user.UserId()).Select(b => b.As<GetBizDTO>()).ToList());

        business.MapGet("get-business/{bizId:int}", (int bizId, ClaimsPrincipal user, StubData data)
            => data.Business(bizId, user) is { } b ? Results.Ok(b.As<GetBizDTO>()) : Results.NotFound());

        business.MapGet("get-biz-for-binding/{bizId:int}", (int bizId, ClaimsPrincipal user, StubData data)
            => data.Business(bizId, user) is { } b ? Results.Ok(b.As<GetBizForBinding>()) : Results.NotFound());

        business.MapPost("add-business", (RegisterBizDTO request, ClaimsPrincipal user, StubData data)
            => data.AddBusiness(user.UserId(), request).As<GetBizDTO>());

        // 1 when the business was saved, 0 when it is not the caller's.
        business.MapPut("update-biz/{bizId:int}", (int bizId, UpdateBizProfileDTO request, ClaimsPrincipal user, StubData data) =>
        {
            if (data.Business(bizId, user) is not { } b)
                return 0;
            b.Merge(request);
            return 1;
        });
    }
}

public partial class StubData
{
    private int lastBusinessId;
    public ConcurrentDictionary<int, StoredBusiness> Businesses { get; } = new();

    public StoredBusiness AddBusiness(Guid ownerId, object registration)
    {
        var stored = new StoredBusiness { Id = Interlocked.Increment(ref lastBusinessId), OwnerId = ownerId };
        stored.Merge(registration);
        Businesses[stored.Id] = stored;
        return stored;
    }

    public IEnumerable<StoredBusiness> BusinessesOf(Guid ownerId)
        => Businesses.Values.Where(b => b.OwnerId == ownerId).OrderBy(b => b.Id);

    /// <summary>The business with that id when it belongs to the signed-in user, else null.</summary>
    public StoredBusiness? Business(int bizId, ClaimsPrincipal user)
        => Businesses.TryGetValue(bizId, out var b) && b.OwnerId == user.UserId() ? b : null;
}
