/*
 * Models package types and product packages. A package's owner is read as its product, and the
 * package holds a quantity in a measure unit. It converts between that quantity, a weight and a
 * volume, branching on whether the unit belongs to the volume group. Crossing between mass and
 * volume uses the product's specific gravity times 1000.
 */
using System;
using Kernel;
using Kernel.Data;

namespace DataModel
{
  [RealisationOf("PackageType")]
  public class PackageType : DMObjectEx
  {
    public string Name
    {
      get { return GetAsString("Name"); }
      set { SetValue("Name", value); }
    }

    public static DMObjectList Objects(DataManager dm)
    {
      return dm.GetObjects("DM_PackageTypes");
    }

    public PackageType(DMObjectList aList) : base(aList)
    {
    }
  }
  [RealisationOf("ProductPackage")]
  public class ProductPackage : DMObjectEx
  {
    #region Properties
    public MeasureUnit QuantityMU
    {
      get { return GetLink("ProductPackage_QuantityMU").Object as MeasureUnit; }
      set { GetLink("ProductPackage_QuantityMU").Object = value; }
    }
    public PackageType PackageType
    {
      get { return GetLink("ProductPackage_PackageType").Object as PackageType; }
      set { GetLink("ProductPackage_PackageType").Object = value; }
    }
    public double Weight
    {
      get { return GetDouble("Weight", true).Value; }
      set { SetValue("Weight", value, true); }
    }
    public double ProductQuantity
    {
      get { return GetDouble("QuantityProduct", true).Value; }
      set { SetValue("QuantityProduct", value, true); }
    }
    public string Name
    {
      get { return GetAsString("Name"); }
    }
    #endregion

    public object GetName()
    {
      string mu = QuantityMU != null ? QuantityMU.Abbreviaty : "Unknown measure";
      // The none package type shows only the quantity and unit, and drops a quantity of exactly 1;
      // other types give a form such as "Drum (200 kg)".
      if (PackageType != null && PackageType.ID == DMConstants.pckt_None)
      {
        if (ProductQuantity == 1d)
          return mu;
        return string.Format("{0} {1}", ProductQuantity, mu);
      }
      string packageName = PackageType != null ? PackageType.Name : "Unknown package";
      return string.Format("{0} ({1} {2})", packageName, ProductQuantity, mu);
    }

    public Product Product
    {
      get { return Owner as Product; }
    }
    public object GetWeight()
    {
      ObjectRSNotSpecifiedException.Check(this, "ProductPackage_QuantityMU");
      // ProductQuantity must be above zero before any conversion.
      ObjectValueOutOfBoundsException.Check(this, "QuantityProduct", 0d, null, BoundsRules.Above);
      if (QuantityMU.Owner.ID == DMConstants.m_Volume)
        return QuantityMU.ToBase(ProductQuantity) * Product.SpecificGravity * 1000;
      return QuantityMU.ToBase(ProductQuantity);
    }
    public double GetVolume()
    {
      CheckAttributeBusinesRulles("QuantityProduct", true);
      ObjectRSNotSpecifiedException.Check(this, "ProductPackage_QuantityMU");
      if (QuantityMU.Owner.ID == DMConstants.m_Volume)
        return QuantityMU.ToBase(ProductQuantity);
      ObjectValueOutOfBoundsException.Check(Product, "SpecificGravity", 0d, null, BoundsRules.Above);
      // Mass-based packages need a specific gravity above zero; for example, 25 base units at a
      // gravity of 2.5 give 25 / 2.5 / 1000 = 0.01.
      return QuantityMU.ToBase(ProductQuantity) / Product.SpecificGravity / 1000;
    }
    public double GetQuantity(double volume)
    {
      // Divides a volume by one package's volume to count packages (0.1 over 0.02 gives 5), then
      // converts that count for the data manager's unit system.
      return (double)UnitSystem.GetValueInUS(DataManager.UnitSystem, DMConstants.domain_Quantity, volume / GetVolume());
    }
    public bool IsMassMeasure
    {
      get
      {
        // Returns false rather than failing when the unit or its group is missing.
        return QuantityMU == null || QuantityMU.Owner == null ? false : QuantityMU.Owner.ID == DMConstants.m_Mass;
      }
    }
    public bool IsVolumeMeasure
    {
      get
      {
        return QuantityMU == null || QuantityMU.Owner == null ? false : QuantityMU.Owner.ID == DMConstants.m_Volume;
      }
    }
    public ProductPackage(DMObjectList aList) : base(aList)
    {
    }
  }
}
