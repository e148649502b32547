/*
 * Records how much volume of each product a list holds, and derives each entry's concentration
 * from its share of the list's total volume. Entries are merged by product, so adding a product
 * that is already present increases its volume instead of adding a row.
 */
using System;
using System.Collections.Generic;
using Kernel;
using Kernel.Data;

namespace DataModel
{
  [RealisationOf("ProductContent")]
  public class ProductContent : DMObject
  {
    #region Properties
    public double sVolume
    {
      get { return GetDouble("Volume", true).Value; }
      set { SetValue("Volume", value, true); }
    }
    public double sConcentration
    {
      get { return GetDouble("Concentration", true).Value; }
      set { SetValue("Concentration", value, true); }
    }
    public string ProductAlias
    {
      get { return GetAsString("ProductAlias"); }
    }
    public double Concentration
    {
      get { return GetDouble("Concentration", false).Value; }
      set { SetValue("Concentration", value, false); }
    }

    public Product Product
    {
      get { return GetLink("ProductContent_Product").Object as Product; }
      set { GetLink("ProductContent_Product").Object = value; }
    }
    #endregion

    public object GetConcentration()
    {
      ObjectRSNotSpecifiedException.Check(this, "ProductContent_Product");
      // The total covers every entry in the same list, including this one; for example, volumes of
      // 30 and 70 pass 30 and 100 to the product's calculation.
      double total = List.SumDouble("Volume", true);
      return Product.GetConcentration(Product, sVolume, total);
    }

    #region Domain
    /// <summary>
    /// Concentration has no domain until a product is linked, because the domain is taken from that
    /// product.
    /// </summary>
    public override Kernel.Description.Domain GetDomain(Kernel.Description.Attribute aAttr)
    {
      if (aAttr.Code.Equals("Concentration"))
      {
        if (Product != null)
        {
          return Product.GetConcentrationDomain(Product);
        }
        return null;
      }
      return base.GetDomain(aAttr);
    }
    #endregion
    public object GetProductAlias()
    {
      ObjectRSNotSpecifiedException.Check(this, "ProductContent_Product");
      // The alias comes from the price source found for this entry, combined with the product.
      return ProductPriceSource.GetAlias(ProductPriceSource.Find(this), Product);
    }
    public static ProductContent Find(DMObjectList aList, Product aProduct)
    {
      foreach (ProductContent pc in aList)
        if (pc.Product == aProduct)
          return pc;
      return null;
    }
    public static ProductContent Add(DMObjectList aList, Product aProduct, double aVolume)
    {
      // Matching is by product only, so each product appears at most once when entries are added
      // through this method.
      ProductContent result = ProductContent.Find(aList, aProduct);
      if (result == null)
      {
        result = aList.New() as ProductContent;
        result.Product = aProduct;
      }
      result.sVolume += aVolume;
      return result;
    }

    public ProductContent(DMObjectList aList) : base(aList)
    {
    }
  }
}
