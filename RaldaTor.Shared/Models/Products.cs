/*
 * Brand and category lookup items; ClientMasterProductService caches a list of each.
 */
namespace RaldaTor.Shared.Models.Products;

public class ProductBrand
{
    public int Id { get; set; }
    public string Title { get; set; } = string.Empty;
}

public class ProductCategory
{
    public int Id { get; set; }
    public string Title { get; set; } = string.Empty;
}
