/*
 * Keeps a product price as a series of dated TDPrice entries under a ProductPrice, whose owner is
 * read as a contract. New entries get a start date derived from today and from the previous entry,
 * and an entry's end follows from the next entry's start. Lookups pick the entry for a date that
 * is given directly or taken from an owner implementing IPriceOnDate.
 */
using System;
using Kernel;
using Kernel.Data;

namespace DataModel
{
  [RealisationOf("TDPrice")]
  public class TDPrice : DMObjectEx
  {
    public double Price
    {
      get { return GetDouble("Price", true).Value; }
      set { SetValue("Price", value, true); }
    }
    public DateTime? EndDate
    {
      get { return (DateTime?)GetValue("EndDate"); }
      set { SetValue("EndDate", value); }
    }
    public DateTime? StartDate
    {
      get { return (DateTime?)GetValue("StartDate"); }
      set { SetValue("StartDate", value); }
    }
    public ProductPrice ProductPrice
    {
      get { return Owner as ProductPrice; }

    }
    public object GetEndDate()
    {
      // An entry ends the day before the next one starts (a next start on the 10th gives the 9th);
      // the last entry has no end.
      if (Index < List.Count - 1)
        return ((TDPrice)List[Index + 1]).StartDate.Value.Date.AddDays(-1);
      return null;
    }
    public override int CompareTo(object other)
    {
      TDPrice tdp = other as TDPrice;
      // Entries without a start date sort before dated ones; two undated entries compare equal,
      // and two dated entries defer to the base comparison.
      if (StartDate.HasValue & !tdp.StartDate.HasValue)
        return 1;
      if (!StartDate.HasValue & !tdp.StartDate.HasValue)
        return 0;
      if (!StartDate.HasValue & tdp.StartDate.HasValue)
        return -1;
      return base.CompareTo(tdp);
    }

    public override object CalculateSource(Kernel.Description.Attribute aAttribute, object aValue)
    {
      if (aAttribute.Code.Equals("StartDate"))
        aValue = ((DateTime?)aValue).HasValue ? ((DateTime?)aValue).Value.Date : aValue;
      return base.CalculateSource(aAttribute, aValue);
    }

    public TDPrice(DMObjectList aList)
      : base(aList)
    { 
    }
  }
  [RealisationOf("ProductPrice")]
  public class ProductPrice : DMObjectEx
  {
    public object GetName()
    {
      string tn = TradeName;
      // A trade name that is blank after trimming falls through to the product name, and then to
      // an empty string.
      if (tn.Trim().Length > 0)
        return tn;
      if (Product != null)
        return Product.Name;
      return "";
    }

    public object GetPrice()
    {
      return LastTDPrice != null ? LastTDPrice.Price  : 0.0;
    }
    public object GetActualContractPrice()
    {
      return ActualContractTDPrice != null ? ActualContractTDPrice.Price : 0.0;
    }
    public object GetActualContractPriceChangeDate()
    {
      return (ActualContractTDPrice == null) ? null : ActualContractTDPrice.StartDate;
    }

    public TDPrice LastTDPrice
    {
      get { return (TDPrices.Count <= 0) ? null : TDPrices.Last as TDPrice; }
    }
    public TDPrice ActualContractTDPrice
    {
      get
      {
        // With a contract actuality date, the entry for that date is used; otherwise the latest
        // entry is used.
        return Contract.ActualityDate.HasValue ? GetTDPriceOnDate(Contract.ActualityDate.Value) : LastTDPrice;
      }
    }
    public DMObjectList TDPrices
    {
      get { return Childs("ProductPrice_TDPrices"); }
    }
    public Product Product
    {
      get { return GetLink("ProductPrice_Product").Object as Product; }
      set { GetLink("ProductPrice_Product").Object = value; }
    }
    public ProductPackage ProductPackage
    {
      get { return GetLink("ProductPrice_ProductPackage").Object as ProductPackage; }
      set { GetLink("ProductPrice_ProductPackage").Object = value; }
    }
    public string Name
    {
      get { return GetAsString("Name"); }
      set { SetValue("Name", value); }
    }
    public double Price
    {
      get { return GetDouble("Price", true).Value; }
    }
    public string TradeName
    {
      get { return GetAsString("TradeName"); }
      set { SetValue("TradeName", value); }
    }
    public Contract Contract
    {
      get { return Owner as Contract; }
    }

    public static IPriceOnDate FindOwnerWithPriceOnDate(DMObject aObject)
    {
      // Walks up the owner chain, starting with the object itself, and returns the first object
      // that implements IPriceOnDate, or null at the top.
      if (aObject != null)
      {
        if (aObject is IPriceOnDate)
          return aObject as IPriceOnDate;
        if (aObject.Owner != null)
          return ProductPrice.FindOwnerWithPriceOnDate(aObject.Owner);
      }
      return null;
    }
    public static ProductPrice Find(DMObjectList aList, Product product, ProductPackage package)
    {
      foreach (ProductPrice pp in aList)
        if (pp.Product == product && pp.ProductPackage == package)
          return pp;
      return null;
    }
    protected override void InternalFillNew()
    {
      TradeName = "";
      // A new price gets an empty trade name and one initial entry.
      TDPrices.New();
    }
    protected override void InternalFillNewChild(DMObject aChild)
    {
      if (aChild is TDPrice)
      {
        TDPrice tdp = aChild as TDPrice;
        // The first entry gets no start date here. Later entries start today, or the day after the
        // previous start when that start is today or later; a previous start of tomorrow gives the
        // day after tomorrow.
        if (tdp.Index > 0)
        {
          DateTime dateTime = DateTime.Now.Date;
          DateTime? previousStartDate = (TDPrices[tdp.Index - 1] as TDPrice).StartDate;
          if (previousStartDate.HasValue && (dateTime <= previousStartDate.Value))
            tdp.StartDate = previousStartDate.Value.Date.AddDays(1);
          else
            tdp.StartDate = dateTime;
        }
      }
    }
    public double GetPriceOnDate(DateTime aDate)
    {
      // A single entry applies to every date. Otherwise the scan runs back from the last entry and
      // takes the first one that is undated or starts on or before the date, returning 0 if none
      // does.
      if (TDPrices.Count == 1)
        return (TDPrices.First as TDPrice).Price;
      for (int i = TDPrices.Count - 1; i >= 0; i--)
      {
        TDPrice tdp = TDPrices[i] as TDPrice;
        if (!tdp.StartDate.HasValue || tdp.StartDate.Value <= aDate)
          return tdp.Price;
      }
      return 0;
    }
    public double GetPriceOnDate(DMObject aObject)
    {
      IPriceOnDate poDate = ProductPrice.FindOwnerWithPriceOnDate(aObject);
      // Without a dated owner, the stored Price value is used.
      return (poDate == null) ? Price : GetPriceOnDate(poDate.PriceDate);
    }

    public TDPrice GetTDPriceOnDate(DateTime aDate)
    {
      foreach (TDPrice tdp in TDPrices)
      {
        // The first entry matches when it has no end date or the date is not after its end. Middle
        // entries match within their start and end dates. The last entry is not tested here but is
        // returned when nothing else matches; null is returned only for an empty series.
        if (tdp == tdp.List.First)
        {
          if (tdp.EndDate.HasValue)
          {
            if (aDate <= tdp.EndDate.Value)
              return tdp;
          }
          else
            return tdp;
        }
        else if (tdp != tdp.List.Last)
        {
          if (aDate >= tdp.StartDate.Value && aDate <= tdp.EndDate.Value)
            return tdp;
        }
      }
      return TDPrices.Count <= 0 ? null : TDPrices.Last as TDPrice;
    }

    public TDPrice GetTDPriceOnDate(DMObject aObject)
    {
      IPriceOnDate poDate = ProductPrice.FindOwnerWithPriceOnDate(aObject);
      return poDate != null ? GetTDPriceOnDate(poDate.PriceDate) : null;
    }

    public override string ToString()
    {
      return Name.Length <= 0 ? Descriptor.Name : Name;
    }

    public ProductPrice(DMObjectList aList)
      : base(aList)
    {
    }
  }
}
