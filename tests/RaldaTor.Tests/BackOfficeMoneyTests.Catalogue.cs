/*
 * Drives the back office catalogue pages through their rendered markup in a signed-in client
 * context, then checks both the table and the in-memory stub store behind it. Each test seeds
 * `StubData` directly where it needs existing records, clicks buttons, fills dialog fields and
 * submits forms. It waits for each asynchronous re-render before acting again. Shared lookup
 * helpers find dialog inputs by label, open MudBlazor selects and date pickers, and locate table
 * rows by text. `Row` comes from the other half of this partial class.
 */
using AngleSharp.Dom;
using Bunit;
using Bunit.Rendering;
using Microsoft.AspNetCore.Components.Forms;
using RaldaTor.Api;
using RaldaTor.AuthPages.Discount;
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
        // The stub data is the store the pages read and write, so tests seed it before rendering
        // and read it back after acting.
        var data = ctx.Stub.Data<StubData>();
        data.Brands[1] = new ProductBrand { Id = 1, Title = "Barista Co" };
        data.Categories[2] = new ProductCategory { Id = 2, Title = "Beans" };
        // Sets `LastTitledId` to the highest id seeded above.
        data.LastTitledId = 2;

        var page = ctx.RenderWithProviders<AllMasterProducts>();
        page.WaitForAssertion(() => Assert.Contains("Add Product", page.Markup));
        // `First` throws if the button is missing, but the wait on the line above has already
        // confirmed its text is in the markup.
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
        // The stored product keeps the category, brand and unit as their display titles, not as
        // ids.
        Assert.Equal(("Beans", "Barista Co", "KG"), (product.ProductCategory, product.ProductBrand, product.UOM));
        // Two uploaded files must give two image URLs on the product and two entries in the stub's
        // file store.
        Assert.Equal(2, product.ProductImageURLs.Count);
        Assert.Equal(2, data.Files.Count);

        Row(page, "Arabica Beans 1kg").QuerySelector(".edit-icon")!.Click();
        page.WaitForAssertion(() => Assert.Contains("EDIT PRODUCT", page.Markup));
        Field(page, "Product Name").Change("Robusta Beans 1kg");
        page.Find(".mud-dialog form").Submit();
        page.WaitForAssertion(() => Assert.Contains("Robusta Beans 1kg", page.Find("tbody").TextContent));
        // `product` is the same object held in the stub dictionary, so it shows the edit; the
        // image count stays at two after a save that uploads nothing new.
        Assert.Equal(2, product.ProductImageURLs.Count);

        Row(page, "Robusta").QuerySelector(".disable-btn")!.Click();
        // The confirm dialog renders asynchronously; `First` throws until its Yes button exists,
        // so the retry keeps trying the click until it succeeds.
        page.WaitForAssertion(() => page.FindAll(".mud-dialog button").First(b => b.TextContent.Trim() == "Yes").Click());
        page.WaitForAssertion(() => Assert.NotNull(Row(page, "Robusta").QuerySelector(".enable-btn")));
        Assert.False(product.IsActive);
        Row(page, "Robusta").QuerySelector(".enable-btn")!.Click();
        page.WaitForAssertion(() => page.FindAll(".mud-dialog button").First(b => b.TextContent.Trim() == "Yes").Click());
        page.WaitForAssertion(() => Assert.True(product.IsActive));

        // This record is added after the list has loaded, so it can only show up if the search
        // fetches from the stub again.
        data.Products[99] = new() { Id = 99, Title = "Oat Milk 1L", SKU = "OAT-1L" };
        page.Find(".search-input input").Change("oat");
        // The search text is lower case while the title is capitalised, so this also shows the
        // search ignores case.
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
        // The form's validation marks the empty name field with `mud-input-error` instead of
        // calling the service. The dialog stays open and the store stays empty.
        page.WaitForAssertion(() => Assert.Contains("mud-input-error", page.Find(".mud-dialog").InnerHtml));
        Assert.Contains("ADD PRODUCT", page.Markup);
        Assert.Empty(ctx.Stub.Data<StubData>().Products);
    }

    [Fact]
    public async Task BrandsAndCategoriesAreCreatedAndEditedAndANewProductTakesThem()
    {
        await using var ctx = new ClientContext();
        await ctx.SignIn("admin@raldator.test", "Admin#2026");
        var data = ctx.Stub.Data<StubData>();

        var brands = ctx.RenderWithProviders<AllProductBrand>();
        AddTitled(brands, "Add Brand", "Brand Name", "Barista Co");
        Row(brands, "Barista Co").QuerySelector(".edit-icon")!.Click();
        // Waits until the edit dialog is filled with the stored title before typing over it.
        brands.WaitForAssertion(() => Assert.Equal("Barista Co", Field(brands, "Brand Name").GetAttribute("value")));
        Field(brands, "Brand Name").Change("Barista & Co");
        brands.Find(".mud-dialog form").Submit();
        // `InnerHtml` escapes the ampersand, so the check uses the encoded form; `TextContent`
        // would give the plain text.
        brands.WaitForAssertion(() => Assert.Contains("Barista &amp; Co", brands.Find("tbody").InnerHtml));

        var categories = ctx.RenderWithProviders<AllProductCategory>();
        AddTitled(categories, "Add Category", "Category Name", "Syrups");
        // Exactly one brand means the edit replaced the title instead of adding a second record.
        Assert.Equal(["Barista & Co"], data.Brands.Values.Select(b => b.Title));
        Assert.Equal(["Syrups"], data.Categories.Values.Select(c => c.Title));

        // The pages share one context, so the product form's lists offer the brand and category
        // created on the other two pages.
        var products = ctx.RenderWithProviders<AllMasterProducts>();
        products.WaitForAssertion(() => Assert.Contains("Add Product", products.Markup));
        products.FindAll("button").First(b => b.TextContent.Contains("Add Product")).Click();
        products.WaitForAssertion(() => Assert.Contains("ADD PRODUCT", products.Markup));
        Field(products, "Product Name").Change("Caramel Syrup 750ml");
        Field(products, "SKU").Change("CAR-750");
        Pick(products, "UOM", "PC");
        Pick(products, "Categories", "Syrups");
        Pick(products, "Brand", "Barista & Co");
        products.Find(".mud-dialog form").Submit();
        products.WaitForAssertion(() => Assert.Contains("Syrups", products.Find("tbody").TextContent));
        Assert.Contains("Barista & Co", products.Find("tbody").TextContent);
    }

    [Fact]
    public async Task InventoryListsStockAndTakesANewFigure()
    {
        await using var ctx = new ClientContext();
        await ctx.SignIn("warehouse@raldator.test", "Warehouse#2026");
        var data = ctx.Stub.Data<StubData>();
        // The seeded stock carries quantity and prices, so the test can tell a quantity edit apart
        // from changes to other fields.
        data.Products[1] = new() { Id = 1, Title = "Paper Cups 12oz", IsActive = true, MasterInventory = new() { Qty = 30, SRP = 180, DCP = 200, WSP = 190 } };

        var page = ctx.RenderWithProviders<AllMasterInventory>();
        page.WaitForAssertion(() => Assert.Contains("Paper Cups 12oz", page.Find("tbody").TextContent));
        // The surrounding `>` and `<` pin the whole cell text, so a cell showing 300 or 130 would
        // not match.
        Assert.Contains(">30<", Row(page, "Paper Cups").InnerHtml);

        Row(page, "Paper Cups").QuerySelector(".edit-icon")!.Click();
        page.WaitForAssertion(() => Assert.Contains("EDIT INVENTORY", page.Markup));
        Field(page, "Quantity").Change("250");
        page.Find(".mud-dialog form").Submit();
        page.WaitForAssertion(() => Assert.Contains(">250<", Row(page, "Paper Cups").InnerHtml));
        Assert.Equal(250, data.Products[1].MasterInventory!.Qty);
        // `SRP` staying at 180 shows the quantity save kept the prices.
        Assert.Equal(180, data.Products[1].MasterInventory!.SRP);
    }

    [Fact]
    public async Task DiscountIsCreatedEditedDisabledAndEnabled()
    {
        await using var ctx = new ClientContext();
        await ctx.SignIn("admin@raldator.test", "Admin#2026");
        var page = ctx.RenderWithProviders<AllDiscount>();
        page.WaitForAssertion(() => Assert.Contains("Add Discount", page.Markup));
        page.FindAll("button").First(b => b.TextContent.Contains("Add Discount")).Click();
        page.WaitForAssertion(() => Assert.Contains("ADD DISCOUNT", page.Markup));
        Field(page, "Code").Change("HOLIDAY50");
        Pick(page, "Discount Type", "Amount");
        // The Amount field only renders after a discount type is picked, so the change is retried
        // until the field exists.
        page.WaitForAssertion(() => Field(page, "Amount").Change("50"));
        page.Find(".mud-dialog form").Submit();
        // Submitting without dates leaves the add dialog open, so validation holds the save back
        // until both dates are set.
        Assert.Contains("ADD DISCOUNT", page.Markup);
        // Days 1 and 28 exist in every month, so the picks work whatever month the calendar opens
        // on.
        PickDay(page, "Start Date", "1");
        PickDay(page, "End Date", "28");
        page.Find(".mud-dialog form").Submit();
        page.WaitForAssertion(() => Assert.Contains("HOLIDAY50", page.Find("tbody").TextContent));
        var discount = Assert.Single(ctx.Stub.Data<StubData>().Discounts.Values);
        // A new discount is stored as active, with the picked type and the typed amount.
        Assert.Equal(("Amount", 50m, true), (discount.DiscType, discount.Amount, discount.IsActive));

        Row(page, "HOLIDAY50").QuerySelector(".edit-icon")!.Click();
        page.WaitForAssertion(() => Assert.Contains("EDIT DISCOUNT", page.Markup));
        page.WaitForAssertion(() => Assert.Equal("HOLIDAY50", Field(page, "Code").GetAttribute("value")));
        Field(page, "Code").Change("NEWYEAR75");
        Field(page, "Amount").Change("75");
        page.Find(".mud-dialog form").Submit();
        page.WaitForAssertion(() => Assert.Contains("NEWYEAR75", page.Find("tbody").TextContent));
        Assert.Equal(("NEWYEAR75", 75m), (discount.Code, discount.Amount));

        Row(page, "NEWYEAR75").QuerySelector(".disable-btn")!.Click();
        page.WaitForAssertion(() => page.FindAll(".mud-dialog button").First(b => b.TextContent.Trim() == "Yes").Click());
        page.WaitForAssertion(() => Assert.NotNull(Row(page, "NEWYEAR75").QuerySelector(".enable-btn")));
        Assert.False(discount.IsActive);
        Row(page, "NEWYEAR75").QuerySelector(".enable-btn")!.Click();
        page.WaitForAssertion(() => page.FindAll(".mud-dialog button").First(b => b.TextContent.Trim() == "Yes").Click());
        // Waiting for the disable button to return shows the row re-rendered before the stored
        // flag is checked.
        page.WaitForAssertion(() => Assert.NotNull(Row(page, "NEWYEAR75").QuerySelector(".disable-btn")));
        Assert.True(discount.IsActive);
    }

    /// <summary>
    /// Opens the date picker for the labelled field, picks a day and closes the picker while
    /// leaving the form dialog open.
    /// </summary>
    private static void PickDay(IRenderedComponent<ContainerFragment> page, string label, string day)
    {
        Field(page, label).Click();
        // Disabled and hidden cells are skipped, so a matching number in a cell that cannot be
        // picked is not clicked.
        page.WaitForAssertion(() => page.FindAll(".mud-picker-calendar-day:not([disabled]):not(.mud-hidden)").First(d => d.TextContent.Trim() == day).Click());
        // A missing `value` attribute counts as empty through `?? ""`, so the wait lasts until the
        // field shows a date.
        page.WaitForAssertion(() => Assert.NotEqual("", Field(page, label).GetAttribute("value") ?? ""));
        // The picker's overlay is the last one, on top of the dialog's, so clicking it closes only
        // the picker.
        page.FindAll(".mud-overlay-dialog").Last().Click();
        // Waits until the calendar is gone, so a later picker lookup cannot find this picker's day
        // cells.
        page.WaitForAssertion(() => Assert.Empty(page.FindAll(".mud-picker-calendar-day")));
    }

    /// <summary>
    /// Runs the add flow shared by pages whose dialog has a single title field. It opens the dialog
    /// with the named button, types the title, submits and waits for the new row.
    /// </summary>
    private static void AddTitled(IRenderedComponent<ContainerFragment> page, string button, string label, string title)
    {
        page.WaitForAssertion(() => Assert.Contains(button, page.Markup));
        page.FindAll("button").First(b => b.TextContent.Contains(button)).Click();
        page.WaitForAssertion(() => Field(page, label).Change(title));
        page.Find(".mud-dialog form").Submit();
        page.WaitForAssertion(() => Assert.Contains(title, page.Find("tbody").TextContent));
    }

    /// <summary>
    /// `First` throws when no dialog control carries the label, and the result is the control's
    /// first input or textarea.
    /// </summary>
    private static IElement Field(IRenderedComponent<ContainerFragment> page, string label)
        => page.FindAll(".mud-dialog .mud-input-control").First(c => c.QuerySelector("label")?.TextContent.Trim() == label)
            .QuerySelector("input, textarea")!;

    private static void Pick(IRenderedComponent<ContainerFragment> page, string label, string option)
    {
        page.FindAll(".mud-dialog .mud-select").First(c => c.QuerySelector("label")?.TextContent.Trim() == label)
            .QuerySelector(".mud-input-control")!.Click();
        // Options are read only from the open popover, so a same-named item in another closed list
        // is not clicked.
        page.WaitForAssertion(() => page.FindAll(".mud-popover-open .mud-list-item").First(i => i.TextContent.Trim() == option).Click());
    }
}
