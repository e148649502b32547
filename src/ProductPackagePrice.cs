/*
 * Adds a price link to the product and package pair and resolves a unit price for it. When an
 * owner up the object chain implements IPriceOnDate, the price on that owner's date is used;
 * otherwise the ProductPrice's own Price value is used. Cost is this price times a given quantity.
 */
using System;

using Kernel;
using Kernel.Data;

namespace DataModel
{
  #region IProductPackagePrice
  public interface IProductPackagePrice : IProductPackagePair
  {
    DataModel.Links.PriceLink PriceLink { get; }
  }
  #endregion
  public abstract class ProductPackagePrice : ProductPackagePair, IProductPackagePrice
  {
    public abstract DataModel.Links.PriceLink PriceLink { get; }

    public ProductPrice Price
    {
      get { return PriceLink.Object as ProductPrice; }
      set
      {
        if (PriceLink.Object != value)
        {
          // Remembers the modification count so that the changes below form one undo group, or are
          // rolled back to this point if any of them throws.
          int undoIndex = DataManager.Modifications.Count;
          try
          {
            // Setting a price replaces the product and package links with those of the price, or
            // clears both links for null.
            SetProductPackagePair(value != null ? value.Product : null, value != null ? value.ProductPackage : null);
            DataManager.Modifications.MarkAsGroup(undoIndex, string.Format("RelationShip [{0}].[{1}] changed to '{2}'",
              this, PriceLink.Descriptor.Name, value != null ? value.Name : "Null"));
          }
          catch
          {
            DataManager.Modifications.UndoTo(undoIndex);
            throw;
          }
        }
      }
    }
    public static double GetCost(IProductPackagePrice aPPPrice, double aQuantity)
    {
      return aQuantity * ProductPackagePrice.GetPrice(aPPPrice);
    }
    public static double GetPrice(IProductPackagePrice aPPPrice)
    {
      ObjectRSNotSpecifiedException.Check(aPPPrice.PriceLink);
      IPriceOnDate priceOnDate;
      return ((priceOnDate = ProductPrice.FindOwnerWithPriceOnDate(aPPPrice as DMObject)) == null) ? (aPPPrice.PriceLink.Object as ProductPrice).Price :
        (aPPPrice.PriceLink.Object as ProductPrice).GetPriceOnDate(priceOnDate.PriceDate);
    }

    public static double GetPrice(IProductPackagePrice aPPPrice, ProductPrice aProductPrice)
    {
      IPriceOnDate priceOnDate;
      return ((priceOnDate = ProductPrice.FindOwnerWithPriceOnDate(aPPPrice as DMObject)) == null) ? aProductPrice.Price : aProductPrice.GetPriceOnDate(priceOnDate.PriceDate);
    }
    public static string GetProductName(IProductPackagePrice aProductPackagePrice)
    {
      // Gives "Not Speciefed" when there is no product, the price's name when a price is linked,
      // and otherwise the product's name.
      return aProductPackagePrice.ProductLink.Object == null ? "Not Speciefed" : (aProductPackagePrice.PriceLink.Object != null ? (aProductPackagePrice.PriceLink.Object as ProductPrice).Name : (aProductPackagePrice.ProductLink.Object as Product).Name);
    }
    public override string ToString()
    {
      if (Product == null)
        return "Unknown";
      if (Package == null)
        return Price == null ? Product.Name : Price.TradeName;
      // When a price is set, its trade name is used instead of the product name.
      return string.Format("{0} {1}", Price == null ? Product.Name : Price.TradeName, Package.ToString());
    }
    public ProductPackagePrice(DMObjectList aList)
      : base(aList)
    {
    }
  }
}
