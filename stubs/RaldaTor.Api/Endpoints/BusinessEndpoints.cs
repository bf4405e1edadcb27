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
    /// <summary>
    /// The same list or text goes by one name when posted (RegisterBizDTO, UpdateBizProfileDTO)
    /// and by another when read (GetBizDTO, GetBizForBinding): kept under the read name, answered
    /// under both.
    /// </summary>
    private static readonly (string Posted, string Kept)[] Aliases =
    [
        ("companyAwards", "awards"), ("companyProductOrServices", "productOrService"), ("companyBackground", "background"),
    ];
    private static readonly (string Parent, string Posted, string Kept)[] NestedAliases =
    [
        ("bizFinancial", "annualGrossRevenue", "anualGrossRevenue"), ("bizFranchise", "termOfRenewal", "renewalTerm"),
        ("bizOperationDTO", "bizPermit", "businessPermits"),
    ];
    private static readonly (string List, string Removed)[] ItemLists =
    [
        ("productOrService", "productIdToBeRemove"), ("awards", "awardIdToBeRemove"), ("teamMember", "memberIdToBeRemove"),
    ];
    private static int lastItemId;

    public int Id { get; init; }
    public Guid OwnerId { get; init; }
    public JsonObject Data { get; } = new();

    /// <summary>
    /// Copies the posted fields over the stored ones; a field not posted stays. Products, awards
    /// and members are matched by id: a posted one with an id replaces the stored one, one
    /// without gets a new id, and those in the *IdToBeRemove lists go.
    /// </summary>
    public void Merge(object dto)
    {
        var posted = JsonSerializer.SerializeToNode(dto, JsonSerializerOptions.Web)!.AsObject();
        foreach (var (from, to) in Aliases)
            if (posted.Remove(from, out var value))
                posted[to] = value;
        foreach (var (parent, from, to) in NestedAliases)
            if (posted[parent] is JsonObject nested && nested.Remove(from, out var value))
                nested[to] = value;
        foreach (var (list, removed) in ItemLists)
        {
            var items = Data[list] as JsonArray ?? new JsonArray();
            posted.Remove(removed, out var removedIds);
            var gone = removedIds?.AsArray().Select(id => (int)id!).ToHashSet() ?? [];
            foreach (var item in posted[list]?.AsArray().OfType<JsonObject>() ?? [])
            {
                var copy = item.DeepClone().AsObject();
                var id = (int?)copy["id"] ?? 0;
                var stored = items.OfType<JsonObject>().FirstOrDefault(i => (int)i["id"]! == id);
                if (id == 0 || stored == null)
                    copy["id"] = Interlocked.Increment(ref lastItemId);
                if (stored != null)
                    items[items.IndexOf(stored)] = copy;
                else
                    items.Add(copy);
            }
            foreach (var item in items.OfType<JsonObject>().Where(i => gone.Contains((int)i["id"]!)).ToList())
                items.Remove(item);
            posted.Remove(list);
            Data[list] = items;
        }
        foreach (var (name, value) in posted)
            Data[name] = value?.DeepClone();
        Data["id"] = Id;
    }

    public T As<T>()
    {
        var answer = Data.DeepClone().AsObject();
        foreach (var (posted, kept) in Aliases)
            answer[posted] = answer[kept]?.DeepClone();
        foreach (var (parent, posted, kept) in NestedAliases)
            if (answer[parent] is JsonObject nested)
                nested[posted] = nested[kept]?.DeepClone();
        return answer.Deserialize<T>(JsonSerializerOptions.Web)!;
    }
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

        // The business name and its nature are the details the form requires; the error body is
        // JSON too, as the client reads it before the status.
        business.MapPost("add-business", (RegisterBizDTO request, ClaimsPrincipal user, StubData data)
            => string.IsNullOrWhiteSpace(request.BusinessName) || string.IsNullOrWhiteSpace(request.NatureOfBusiness)
                ? Results.BadRequest(new { message = "Please add the business name and its nature." })
                : Results.Ok(data.AddBusiness(user.UserId(), request).As<GetBizDTO>()));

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
