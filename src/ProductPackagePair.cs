/*
 * Defines objects that pair a product with a package through two links, where each subclass
 * chooses how the links are stored, and gives shared typed accessors and list helpers. Find and
 * Add keep a list free of repeated product and package pairs by returning an existing match before
 * creating a new one.
 */
using System;
using Kernel;
using Kernel.Data;

namespace DataModel
{
  #region IProductPackagePair
  public interface IProductPackagePair : IDataModelObject
  {
    DMLink ProductLink { get; }
    DMLink PackageLink { get; }
  }
  #endregion
  public abstract class ProductPackagePair : DMObjectEx, IProductPackagePair
  {
    #region Properties & Inherited
    public abstract DMLink ProductLink { get; }
    public abstract DMLink PackageLink { get; }

    public Product Product
    {
      get { return ProductLink.Object as Product; }
      set { ProductLink.Object = value; }
    }
    public ProductPackage Package
    {
      get { return PackageLink.Object as ProductPackage; }
      set { PackageLink.Object = value; }
    }
    #endregion

    #region Static methods
    public static double GetWeight(ProductPackagePair ppPair, double volume)
    {
      // Only the product link is checked, named by its descriptor code.
      ObjectRSNotSpecifiedException.Check(ppPair, ppPair.ProductLink.Descriptor.Code);
      return Product.GetWeight(ppPair.Product, volume);
    }
    public static double GetQuantity(IProductPackagePair ppPair, double volume)
    {
      ObjectRSNotSpecifiedException.Check(ppPair.ProductLink);
      ObjectRSNotSpecifiedException.Check(ppPair.PackageLink);
      // Both links must be set; the result is the package count for the given volume.
      return (ppPair.PackageLink.Object as ProductPackage).GetQuantity(volume);
    }
    #endregion

    #region Public methods
    public static ProductPackagePair Find(DMObjectList aList, long idProduct, long idProductPackage)
    {
      // Compares linked object IDs. Every list item must be a ProductPackagePair, or the foreach
      // cast throws.
      foreach (ProductPackagePair item in aList)
        if (item.ProductLink.ObjectID == idProduct && item.PackageLink.ObjectID == idProductPackage)
          return item;
      return null;
    }
    public static ProductPackagePair Add(DMObjectList aList, Product aProduct, ProductPackage aPackage)
    {
      ProductPackagePair result = Find(aList, aProduct.ID, aPackage.ID);
      if (result == null)
      {
        result = aList.New() as ProductPackagePair;
        result.Product = aProduct;
        result.Package = aPackage;
      }
      return result;
    }
    /// <summary>
    /// Sets both links directly, without looking for an existing pair.
    /// </summary>
    public void SetProductPackagePair(Product p, ProductPackage pp)
    {
      ProductLink.Object = p;
      PackageLink.Object = pp;
    }

    #endregion

    public ProductPackagePair(DMObjectList aList)
      : base(aList)
    {
    }
  }
}
