using AngleSharp.Dom;
using Bunit;
using Bunit.Rendering;
using Microsoft.AspNetCore.Components.Forms;
using RaldaTor.Api;
using RaldaTor.AuthPages.MasterProduct;
using RaldaTor.Shared.Models.Products;

namespace RaldaTor.Tests;

/// <summary>Back office catalogue pages: products, brands, categories, inventory, discounts.</summary>
public partial class BackOfficeMoneyTests
{
    [Fact]
    public async Task ProductIsCreatedWithImagesEditedSearchedDisabledAndEnabled()
    {
        await using var ctx = new ClientContext();
        await ctx.SignIn("admin@raldator.test", "Admin#2026");
        var data = ctx.Stub.Data<StubData>();
        data.Brands[1] = new ProductBrand { Id = 1, Title = "Barista Co" };
        data.Categories[2] = new ProductCategory { Id = 2, Title = "Beans" };
        data.LastTitledId = 2;

        var page = ctx.RenderWithProviders<AllMasterProducts>();
        page.WaitForAssertion(() => Assert.Contains("Add Product", page.Markup));
        page.FindAll("button").First(b => b.TextContent.Contains("Add Product")).Click();
        page.WaitForAssertion(() => Assert.Contains("ADD PRODUCT", page.Markup));
        page.FindComponent<InputFile>().UploadFiles(
            InputFileContent.CreateFromBinary([137, 80, 78, 71], "front.png", contentType: "image/png"),
            InputFileContent.CreateFromBinary([137, 80, 78, 71], "back.png", contentType: "image/png"));
        Field(page, "Product Name").Change("Arabica Beans 1kg");
        Field(page, "SKU").Change("ARB-1KG");
        Pick(page, "UOM", "KG");
        Pick(page, "Categories", "Beans");
        Pick(page, "Brand", "Barista Co");
        page.Find(".mud-dialog form").Submit();
        page.WaitForAssertion(() => Assert.Contains("Arabica Beans 1kg", page.Find("tbody").TextContent));
        var product = Assert.Single(data.Products.Values);
        Assert.Equal(("Beans", "Barista Co", "KG"), (product.ProductCategory, product.ProductBrand, product.UOM));
        Assert.Equal(2, product.ProductImageURLs.Count);
        Assert.Equal(2, data.Files.Count);

        Row(page, "Arabica Beans 1kg").QuerySelector(".edit-icon")!.Click();
        page.WaitForAssertion(() => Assert.Contains("EDIT PRODUCT", page.Markup));
        Field(page, "Product Name").Change("Robusta Beans 1kg");
        page.Find(".mud-dialog form").Submit();
        page.WaitForAssertion(() => Assert.Contains("Robusta Beans 1kg", page.Find("tbody").TextContent));
        Assert.Equal(2, product.ProductImageURLs.Count);

        Row(page, "Robusta").QuerySelector(".disable-btn")!.Click();
        page.WaitForAssertion(() => page.FindAll(".mud-dialog button").First(b => b.TextContent.Trim() == "Yes").Click());
        page.WaitForAssertion(() => Assert.NotNull(Row(page, "Robusta").QuerySelector(".enable-btn")));
        Assert.False(product.IsActive);
        Row(page, "Robusta").QuerySelector(".enable-btn")!.Click();
        page.WaitForAssertion(() => page.FindAll(".mud-dialog button").First(b => b.TextContent.Trim() == "Yes").Click());
        page.WaitForAssertion(() => Assert.True(product.IsActive));

        data.Products[99] = new() { Id = 99, Title = "Oat Milk 1L", SKU = "OAT-1L" };
        page.Find(".search-input input").Change("oat");
        page.WaitForAssertion(() => Assert.DoesNotContain("Robusta", page.Find("tbody").TextContent));
        Assert.Contains("Oat Milk 1L", page.Find("tbody").TextContent);
    }

    [Fact]
    public async Task ProductWithoutANameIsStoppedByTheForm()
    {
        await using var ctx = new ClientContext();
        await ctx.SignIn("admin@raldator.test", "Admin#2026");
        var page = ctx.RenderWithProviders<AllMasterProducts>();
        page.WaitForAssertion(() => Assert.Contains("Add Product", page.Markup));
        page.FindAll("button").First(b => b.TextContent.Contains("Add Product")).Click();
        page.WaitForAssertion(() => Assert.Contains("ADD PRODUCT", page.Markup));
        Field(page, "SKU").Change("NO-NAME");
        page.Find(".mud-dialog form").Submit();
        page.WaitForAssertion(() => Assert.Contains("mud-input-error", page.Find(".mud-dialog").InnerHtml));
        Assert.Contains("ADD PRODUCT", page.Markup);
        Assert.Empty(ctx.Stub.Data<StubData>().Products);
    }

    private static IElement Field(IRenderedComponent<ContainerFragment> page, string label)
        => page.FindAll(".mud-dialog .mud-input-control").First(c => c.QuerySelector("label")?.TextContent.Trim() == label)
            .QuerySelector("input, textarea")!;

    private static void Pick(IRenderedComponent<ContainerFragment> page, string label, string option)
    {
        page.FindAll(".mud-dialog .mud-select").First(c => c.QuerySelector("label")?.TextContent.Trim() == label)
            .QuerySelector(".mud-input-control")!.Click();
        page.WaitForAssertion(() => page.FindAll(".mud-popover-open .mud-list-item").First(i => i.TextContent.Trim() == option).Click());
    }
}
