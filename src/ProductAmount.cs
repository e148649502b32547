/*
 * Holds a quantity of one product in one package at one price, with its links taken by position:
 * product, package, then price. Cost is the quantity times the price that the base class resolves.
 * Volume is the package's volume scaled by the quantity, and can be summed over a list.
 */
using Kernel;
using Kernel.Data;

namespace DataModel
{
  [RealisationOf("ProductAmount")]
  public class ProductAmount : ProductPackagePrice
  {

    public virtual object GetCost()
    {
      return GetCost(this, sQuantity);
    }
    public virtual object GetPrice()
    {
      return GetPrice(this);
    }

    public double? sCost
    {
      get { return GetDouble("Cost", true); }
    }
    public double sQuantity
    {
      get { return GetDouble("Quantity", true).Value; }
      set { SetValue("Quantity", value, true); }
    }

    /// <summary>
    /// Fails if the package link is empty. For example, a package volume of 0.02 with sQuantity 5
    /// gives 0.1.
    /// </summary>
    public static double GetVolume(ProductAmount aPA)
    {
      ObjectRSNotSpecifiedException.Check(aPA.PackageLink);
      return aPA.Package.GetVolume() * aPA.sQuantity;
    }
    public static double GetVolume(DMObjectList aList)
    {
      double result = 0;
      foreach (ProductAmount pa in aList)
      {
        result += ProductAmount.GetVolume(pa);
      }
      return result;
    }
    #region IProductPackagePair Members

    public override DMLink ProductLink
    {
      get { return GetLink(0); }
    }

    public override DMLink PackageLink
    {
      get { return GetLink(1); }
    }
    public override DataModel.Links.PriceLink PriceLink
    {
      get { return GetLink(2) as DataModel.Links.PriceLink; }
    }
    #endregion

    public ProductAmount(DMObjectList aList)
      : base(aList)
    {
    }
  }
}
