/*
 * Computes quantity, price and cost through three CalcVal wrappers bound in the constructor, where
 * cost is quantity times price. Quantity is zero unless a subclass overrides CalcQuantity. Price
 * comes from the dated price entry that matches an owner's date.
 */
using System;
using System.Collections.Generic;
using Kernel;
using Kernel.Data;

namespace DataModel
{
  public abstract class ProductPackageQuantityCost : ProductPackagePrice
  {
    public ProductPackageQuantityCost(DMObjectList aList)
      : base(aList)
    {
      cvCost = new CalcVal(this, new CalcValueProc(CalcCost));
      cvPrice = new CalcVal(this, new CalcValueProc(CalcPrice));
      // The delegate targets the virtual CalcQuantity, so calls dispatch to a subclass override.
      cvQuantity = new CalcVal(this, new CalcValueProc(CalcQuantity));
    }

    #region CalcValues class
    CalcVal cvCost, cvPrice, cvQuantity;
    #endregion

    #region Properties
    public string Name
    {
      get { return GetAsString("Name"); }
    }
    public double? Cost
    {
      get { return GetDouble("Cost", false); }
    }
    public double? Quantity
    {
      get { return GetDouble("Quantity", false); }
    }
    public double? PriceValue
    {
      get { return GetDouble("Price", false); }
    }
    #endregion

    #region Overrides
    public object GetName()
    {
      if (Price == null)
      {
        return Product == null ? "" : Product.Name;
      }
      return Price.Name;
    }
    #endregion

    #region Virtual & baseVirtual
    private object CalcCost()
    {
      double quantity = (double)GetQuantity();
      CheckAttributeBusinesRulles("Quantity", true);
      // A zero quantity gives zero cost without needing any price.
      if (quantity == 0)
        return 0d;
      double? price = (double?)GetPrice();
      if (!price.HasValue)
        throw new System.ApplicationException(string.Format("The price of {0} '{1}' is not defined", Descriptor.Name, this));
      CheckAttributeBusinesRulles("Price", true);
      return quantity * price.Value;
    }
    public object GetCost()
    {
      return cvCost.GetCalcValue();
    }
    private object CalcPrice()
    {
      if (Price == null)
        throw new ApplicationException(this[PriceLink.Descriptor.Code]);
      TDPrice tdPrice = Price.GetTDPriceOnDate(this);
      // Gives null when no owner supplies a price date, or when no entry is found.
      return tdPrice == null ? null : (double?)tdPrice.Price;
    }
    public object GetPrice()
    {
      return cvPrice.GetCalcValue();
    }
    public object GetQuantity()
    {
      return cvQuantity.GetCalcValue();
    }
    protected virtual object CalcQuantity()
    {
      return 0d;
    }
    public override string ToString()
    {
      // Falls back to the list's descriptor name when Name is empty.
      if (Name.Length > 0)
        return Name;
      return List.Descriptor.Name;
    }
    #endregion
  }
}
