// Stand-in for the back-end's catalogue API: master products and their stock, product brands,
// product categories and discounts, kept in memory. Not the real server.
using RaldaTor.Shared.DTOs.DiscountDTO;
using RaldaTor.Shared.DTOs.MasterProductDTO;
using RaldaTor.Shared.Models.Products;
using RaldaTor.Shared.Response;
using System.Collections.Concurrent;

namespace RaldaTor.Api;

/// <summary>Paging and search shared by the back-office lists.</summary>
public static class BackOfficePaging
{
    /// <summary>A Take of 0 (a page's first load sends one) gives the table's default of 10 rows.</summary>
    public static PaginatedTableResponse<T> Page<T>(IEnumerable<T> items, int take, int skip)
    {
        var list = items.ToList();
        return new PaginatedTableResponse<T>
        {
            Count = list.Count,
            ResponseData = list.Skip(Math.Max(skip, 0)).Take(take > 0 ? take : 10).ToList(),
        };
    }

    public static bool Matches(string? search, params object?[] fields)
        => string.IsNullOrWhiteSpace(search)
           || fields.Any(f => f?.ToString()?.Contains(search.Trim(), StringComparison.OrdinalIgnoreCase) == true);
}

public static class CatalogueEndpoints
{
    public static void MapCatalogueEndpoints(this WebApplication app)
    {
        var products = app.MapGroup("api/masterproduct").RequireAuthorization();

        products.MapGet("{id:int}", (int id, StubData data)
            => data.Products.TryGetValue(id, out var p) ? Results.Ok(data.Read(p)) : Results.NotFound());

        products.MapPost("add-product", (CreateMasterProduct request, StubData data) =>
        {
            if (string.IsNullOrWhiteSpace(request.Title))
                return Results.BadRequest("Title is required.");
            var product = new GetMasterProduct { Id = Interlocked.Increment(ref data.LastProductId), IsActive = true, MasterInventory = new() };
            data.Write(product, request);
            data.Products[product.Id] = product;
            return Results.Ok(product.Id);
        });

        products.MapPut("update-product/{id:int}", (int id, CreateMasterProduct request, StubData data) =>
        {
            if (!data.Products.TryGetValue(id, out var product))
                return Results.NotFound();
            if (string.IsNullOrWhiteSpace(request.Title))
                return Results.BadRequest("Title is required.");
            data.Write(product, request);
            return Results.Ok(id);
        });

        products.MapPut("update-inventory/{id:int}", (int id, UpdateMasterInventory request, StubData data) =>
        {
            if (!data.Products.TryGetValue(id, out var product))
                return Results.NotFound();
            var previous = product.MasterInventory?.CurrentPrice ?? 0;
            product.MasterInventory = request;
            if (request.CurrentPrice != previous)
                request.PreviousPrice = previous;
            return Results.Ok(id);
        });

        products.MapPut("enable-product/{id:int}", (int id, StubData data) => SetActive(data.Products, id, p => p.IsActive = true));
        products.MapPut("disable-product/{id:int}", (int id, StubData data) => SetActive(data.Products, id, p => p.IsActive = false));

        products.MapGet("all-product-paginated", (int take, int skip, StubData data)
            => BackOfficePaging.Page(data.Products.Values.OrderBy(p => p.Id).Select(data.Read), take, skip));

        products.MapGet("search-product", (int take, int skip, string? searchValue, StubData data)
            => BackOfficePaging.Page(data.Products.Values.OrderBy(p => p.Id).Select(data.Read)
                .Where(p => BackOfficePaging.Matches(searchValue, p.Title, p.SKU, p.Description, p.ProductBrand, p.ProductCategory)), take, skip));

        MapTitled(app, "api/productbrand", "brand", "brands", data => data.Brands, () => new ProductBrand(),
            (b, id, title) => { b.Id = id; b.Title = title; }, b => b.Title);
        MapTitled(app, "api/productcategory", "category", "categories", data => data.Categories, () => new ProductCategory(),
            (c, id, title) => { c.Id = id; c.Title = title; }, c => c.Title);

        var discounts = app.MapGroup("api/discount").RequireAuthorization();

        discounts.MapGet("{id:int}", (int id, StubData data)
            => data.Discounts.TryGetValue(id, out var d) ? Results.Ok(d) : Results.NotFound());

        discounts.MapPost("add-discount", (CreateDiscountDTO request, StubData data) =>
        {
            var discount = new GetDiscountDTO { Id = Interlocked.Increment(ref data.LastDiscountId), IsActive = true };
            Copy(request, discount);
            data.Discounts[discount.Id] = discount;
            return discount.Id;
        });

        discounts.MapPut("update-discount/{id:int}", (int id, CreateDiscountDTO request, StubData data) =>
        {
            if (!data.Discounts.TryGetValue(id, out var discount))
                return Results.NotFound();
            Copy(request, discount);
            return Results.Ok(id);
        });

        discounts.MapPut("enable-discount/{id:int}", (int id, StubData data) => SetActive(data.Discounts, id, d => d.IsActive = true));
        discounts.MapPut("disable-discount/{id:int}", (int id, StubData data) => SetActive(data.Discounts, id, d => d.IsActive = false));

        discounts.MapGet("all-discount-paginated", (int take, int skip, StubData data)
            => BackOfficePaging.Page(data.Discounts.Values.OrderBy(d => d.Id), take, skip));

        discounts.MapGet("search-discount", (string? searchValue, StubData data)
            => BackOfficePaging.Page(data.Discounts.Values.OrderBy(d => d.Id)
                .Where(d => BackOfficePaging.Matches(searchValue, d.Code, d.Description, d.DiscType)), 0, 0));
    }

    private static void Copy(CreateDiscountDTO from, GetDiscountDTO to)
    {
        to.Code = from.Code;
        to.Description = from.Description;
        to.DiscType = from.DiscType;
        to.Amount = from.Amount;
        to.Percentage = from.Percentage;
        to.From = from.From;
        to.To = from.To;
    }

    private static IResult SetActive<T>(ConcurrentDictionary<int, T> store, int id, Action<T> set)
    {
        if (!store.TryGetValue(id, out var item))
            return Results.NotFound();
        set(item);
        return Results.Ok(id);
    }

    /// <summary>Brands and categories: a title and an id, the same routes with their own names.</summary>
    private static void MapTitled<T>(WebApplication app, string prefix, string one, string many,
        Func<StubData, ConcurrentDictionary<int, T>> store, Func<T> create, Action<T, int, string> set, Func<T, string> title)
    {
        var group = app.MapGroup(prefix).RequireAuthorization();

        group.MapGet($"all-{many}", (StubData data) => store(data).OrderBy(kv => kv.Key).Select(kv => kv.Value).ToList());

        group.MapGet("{id:int}", (int id, StubData data)
            => store(data).TryGetValue(id, out var item) ? Results.Ok(item) : Results.NotFound());

        group.MapPost($"add-{one}", (CreateProductBrandDTO request, StubData data) =>
        {
            if (string.IsNullOrWhiteSpace(request.Title))
                return Results.BadRequest("Title is required.");
            var id = Interlocked.Increment(ref data.LastTitledId);
            var item = create();
            set(item, id, request.Title);
            store(data)[id] = item;
            return Results.Ok(id);
        });

        group.MapPut($"update-{one}/{{id:int}}", (int id, CreateProductBrandDTO request, StubData data) =>
        {
            if (!store(data).TryGetValue(id, out var item))
                return Results.NotFound();
            set(item, id, request.Title);
            return Results.Ok(id);
        });

        group.MapGet($"all-{one}-paginated", (int take, int skip, StubData data)
            => BackOfficePaging.Page(store(data).OrderBy(kv => kv.Key).Select(kv => kv.Value), take, skip));

        group.MapGet($"search-{one}", (string? searchValue, StubData data)
            => BackOfficePaging.Page(store(data).OrderBy(kv => kv.Key).Select(kv => kv.Value)
                .Where(item => BackOfficePaging.Matches(searchValue, title(item))), 0, 0));
    }
}

public partial class StubData
{
    public int LastProductId;
    public int LastTitledId;
    public int LastDiscountId;
    public ConcurrentDictionary<int, GetMasterProduct> Products { get; } = new();
    public ConcurrentDictionary<int, ProductBrand> Brands { get; } = new();
    public ConcurrentDictionary<int, ProductCategory> Categories { get; } = new();
    public ConcurrentDictionary<int, GetDiscountDTO> Discounts { get; } = new();

    public void Write(GetMasterProduct product, CreateMasterProduct request)
    {
        product.Title = request.Title;
        product.Description = request.Description;
        product.SKU = request.SKU;
        product.UOM = request.UOM;
        product.PkgCost = request.PkgCost;
        product.PkgQnty = request.PkgQnty;
        product.ProductBrandId = request.ProductBrandId;
        product.ProductCategoryId = request.ProductCategoryId;
        // An edit that sends no images keeps the ones the product has.
        if (request.ProductImageURLs.Count > 0)
            product.ProductImageURLs = request.ProductImageURLs
                .Select(url => new GetProductImageDTO { MasterProductId = product.Id, ProductImageURL = url }).ToList();
    }

    /// <summary>The stored product with its brand's and category's current titles.</summary>
    public GetMasterProduct Read(GetMasterProduct product)
    {
        product.ProductBrand = Brands.TryGetValue(product.ProductBrandId, out var b) ? b.Title : string.Empty;
        product.ProductCategory = Categories.TryGetValue(product.ProductCategoryId, out var c) ? c.Title : string.Empty;
        return product;
    }
}
