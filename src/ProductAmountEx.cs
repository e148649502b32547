/*
 * Adds an AddToCost flag to the amount, and the cost is zero when the flag is false. Lists are
 * merged so that each product, package and flag combination appears once, with new quantities
 * added into the existing entry.
 */
using Kernel;
using Kernel.Data;

namespace DataModel
{
  [RealisationOf("ProductAmountEx")]
  public class ProductAmountEx : ProductAmount
  {
    public ProductAmountEx(DMObjectList aList)
      : base(aList)
    {
    }
    public override object GetCost()
    {
      return AddToCost ? base.GetCost() : 0d;
    }

    public bool AddToCost
    {
      get { return GetBoolean("AddToCost").Value; }
      set { SetValue("AddToCost", value); }
    }

    /// <summary>
    /// The flag is part of the match, so the same product and package can hold one charged entry
    /// and one uncharged entry.
    /// </summary>
    public static ProductAmountEx Find(DMObjectList aList, Product aProduct, ProductPackage aPackage, bool aCharged)
    {
      foreach (ProductAmountEx pa in aList)
        if (pa.Product == aProduct && pa.Package == aPackage && pa.AddToCost == aCharged)
          return pa;
      return null;
    }
    public static ProductAmountEx AddProductAmount(DMObjectList aList, Product aProduct, ProductPackage aPackage, bool aCharged, double aQuantity)
    {
      ProductAmountEx result = Find(aList, aProduct, aPackage, aCharged);
      if (result == null)
      {
        result = aList.New() as ProductAmountEx;
        result.SetProductPackagePair(aProduct, aPackage);
        result.AddToCost = aCharged;
      }
      // Adds rather than sets: an entry holding 3 that receives 2 ends with 5.
      result.sQuantity += aQuantity;
      return result;
    }
    public static void AddProductAmount(DMObjectList aList, DMObjectList aSource)
    {
      foreach (ProductAmountEx pa in aSource)
      {
        ProductAmountEx.AddProductAmount(aList, pa.Product, pa.Package, pa.AddToCost, pa.sQuantity);
      }
    }
  }
}
