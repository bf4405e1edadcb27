/*
 * Product catalogue data. CreateMasterProduct takes brand and category by id, with image URLs as
 * plain strings. GetMasterProduct returns both ids and display names, image records, and an
 * optional inventory block with prices and stock quantity. Brands and categories are created
 * separately with just a title.
 */
using System.ComponentModel.DataAnnotations;

namespace RaldaTor.Shared.DTOs.MasterProductDTO;

public class AddMasterProduct
{
}

public class CreateMasterProduct
{
    public string Description { get; set; } = string.Empty;
    /// <summary>
    /// Cost and quantity are per package and both decimal, so fractional quantities are allowed.
    /// </summary>
    public decimal PkgCost { get; set; }
    public decimal PkgQnty { get; set; }
    public int ProductBrandId { get; set; }
    public int ProductCategoryId { get; set; }
    public List<string> ProductImageURLs { get; set; } = new();
    /// <summary>
    /// Required rejects empty strings by default, so SKU, Title and UOM, which start empty, fail
    /// validation until they are filled.
    /// </summary>
    [Required]
    public string SKU { get; set; } = string.Empty;
    [Required]
    public string Title { get; set; } = string.Empty;
    [Required]
    public string UOM { get; set; } = string.Empty;
}

public class CreateProductBrandDTO
{
    public string Title { get; set; } = string.Empty;
}

public class CreateProductCategoryDTO
{
    public string Title { get; set; } = string.Empty;
}

public class GetMasterProduct
{
    public string Description { get; set; } = string.Empty;
    public int Id { get; set; }
    public bool IsActive { get; set; }
    /// <summary>
    /// Nullable, so code that reads prices or stock must check it first.
    /// </summary>
    public UpdateMasterInventory? MasterInventory { get; set; }
    public decimal PkgCost { get; set; }
    public decimal PkgQnty { get; set; }
    public string ProductBrand { get; set; } = string.Empty;
    public int ProductBrandId { get; set; }
    public string ProductCategory { get; set; } = string.Empty;
    public int ProductCategoryId { get; set; }
    public List<GetProductImageDTO> ProductImageURLs { get; set; } = new();
    public string SKU { get; set; } = string.Empty;
    public string Title { get; set; } = string.Empty;
    public string UOM { get; set; } = string.Empty;
}

/// <summary>
/// Pricing and stock for a product; previous and current price sit beside three other price
/// figures, and none is derived from another here.
/// </summary>
public class UpdateMasterInventory
{
    public decimal CurrentPrice { get; set; }
    public decimal DCP { get; set; }
    public decimal PreviousPrice { get; set; }
    public int Qty { get; set; }
    public decimal SRP { get; set; }
    public decimal WSP { get; set; }
}

public class UpdateMasterProduct
{
}

public class GetProductImageDTO
{
    public int MasterProductId { get; set; }
    public string ProductImageURL { get; set; } = string.Empty;
}
