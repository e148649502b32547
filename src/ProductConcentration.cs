/*
 * Holds a product's concentration inside a fluid whose owner implements IFluidVolume, and derives
 * volume, quantity and content sums from it. The stored concentration is first turned into a dry
 * concentration. That value times the owner's initial fluid volume gives the product volume, which
 * the package turns into a quantity for the base cost calculation. The static helpers sum content,
 * or volume weighted by density, over a list.
 */
using System;
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel
{
  [RealisationOf("ProductConcentration")]
  public class ProductConcentration : ProductPackageQuantityCost
  {
    #region Properties
    public double? Volume
    {
      get { return GetDouble("Volume", false); }
    }
    public double Concentration
    {
      get { return GetDouble("Concentration", false).Value; }
      set { SetValue("Concentration", value, false); }
    }
    public double? sVolume
    {
      get { return GetDouble("Volume", true); }
    }
    public double sConcentration
    {
      get { return GetDouble("Concentration", true).Value; }
      set { SetValue("Concentration", value, true); }
    }
    #endregion

    public object GetVolume()
    {
      // A zero dry concentration returns early, so an empty product link or an owner without
      // IFluidVolume only fails once a concentration is set.
      double c = GetDryConcentration();
      if (c == 0)
        return 0d;
      ObjectRSNotSpecifiedException.Check(this, "ProductConcentration_Product");
      return Product.GetVolume(Product, FluidVolumeOwner.GetInitialFluidVolume() * c);
    }

    public double GetDryConcentration()
    {
      CheckAttributeBusinesRulles("Concentration", true);
      if (sConcentration == 0)
      {
        return 0;
      }
      ObjectRSNotSpecifiedException.Check(this, "ProductConcentration_Product");
      // Products with a non-zero ConcentrationType have their stored value converted; otherwise
      // the value is used as it is.
      if (Product.ConcentrationType != 0)
        return Product.GetDryConcentration(Product, sConcentration);
      return sConcentration;
    }
    /// <summary>
    /// Overrides the base hook that the quantity CalcVal calls; the quantity is the package count
    /// for the computed volume.
    /// </summary>
    protected override object CalcQuantity()
    {
      // The unboxing cast works because GetVolume returns a boxed double, including the 0d literal
      // on the zero path.
      double volume = (double)GetVolume();
      CheckAttributeBusinesRulles("Volume", true);
      if (volume == 0)
        return 0.0;
      else
        return GetQuantity(this, volume);
    }
    public static double CommulativeContent(DMObjectList list)
    {
      double result = 0;
      foreach (ProductConcentration pc in list)
      {
        double c = pc.GetDryConcentration();
        if (c != 0)
        {
          ObjectRSNotSpecifiedException.Check(pc, "ProductConcentration_Product");
          pc.Product.CheckAttributeBusinesRulles("SpecificGravity", true);
          // Each non-zero entry adds c / SpecificGravity / 1000; for example, c = 50 with a
          // specific gravity of 2.5 adds 0.02.
          result += c / pc.Product.SpecificGravity / 1000;
        }
      }
      return result;
    }
    public static double GetSumContentMulDen(DMObjectList list)
    {
      double result = 0;
      foreach (ProductConcentration pc in list)
      {
        double c = pc.GetDryConcentration();
        if (c != 0)
        {
          ObjectRSNotSpecifiedException.Check(pc, "ProductConcentration_Product");
          pc.Product.CheckAttributeBusinesRulles("SpecificGravity", true);
          // The same sum as CommulativeContent, with each term multiplied by the product's
          // density.
          result += c / pc.Product.SpecificGravity / 1000 * (double)pc.Product.GetDensity();
        }
      }
      return result;
    }
    public static double GetSumVolumeMulDen(DMObjectList list)
    {
      double result = 0;
      foreach (ProductConcentration pc in list)
      {
        double volume = (double)pc.GetVolume();
        pc.CheckAttributeBusinesRulles("Volume", true);
        if (volume != 0)
        {
          ObjectRSNotSpecifiedException.Check(pc, "ProductConcentration_Product");
          result += volume * (double)pc.Product.GetDensity();
        }
      }
      return result;
    }

    #region Domain
    public override Kernel.Description.Domain GetDomain(Kernel.Description.Attribute aAttr)
    {
      // The concentration domain comes from the linked product, so there is none until a product
      // is set.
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

    #region IProductPackagePair Members
    public override DMLink ProductLink
    {
      get { return GetLink("ProductConcentration_Product"); }
    }

    public override DMLink PackageLink
    {
      get { return GetLink("ProductConcentration_ProductPackage"); }
    }
    public override DataModel.Links.PriceLink PriceLink
    {
      get { return GetLink("ProductConcentration_ProductPrice") as DataModel.Links.PriceLink; }
    }
    #endregion

    public string GetConcMUAbr()
    {
      if (Product != null)
      {
        Kernel.Description.Domain d = this.GetDomain(Descriptor.Attributes["Concentration"]);
        if (d != null)
          return this.DataManager.GetMUAbreviation(d.ID);
      }
      // Returns an empty string when there is no product or no domain.
      return "";
    }
    #region IFluidVolume Members
    public IFluidVolume FluidVolumeOwner
    {
      // Throws when the owner does not implement IFluidVolume, which GetVolume needs for the
      // initial fluid volume.
      get { if (!(Owner is IFluidVolume)) throw new ObjectCustomException(Owner, "Object not support interface IFluidVolume"); return Owner as IFluidVolume; }
    }
    #endregion

    public ProductConcentration(DMObjectList aList) : base(aList)
    {
    }
  }
}
