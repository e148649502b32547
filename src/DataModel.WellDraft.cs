/*
 * Represents a design program for a well and totals its cost estimates. P10, P50 and P90 are each
 * the sum of that cost code over the design well sections, served through CalcVal wrappers built
 * in the constructor. A change to Active clears the flag on the other drafts in the list. A change
 * to CostSystem pushes the cost system to each design interval, and a change to ManualCostEntering
 * empties the intervals' P50 entries. CalculationDate is stored without its time of day and
 * doubles as the price date.
 */
using System;
using System.Collections.Generic;
using Kernel;
using Kernel.Description;
using Kernel.Data;
using CalcLibrary;
using CalcLibrary.WellDesign;
using CalcLibrary.WellSurvey;
using CalcLibrary.Hydraulic;

namespace DataModel
{
  /// <summary>
  /// Описывает объект WellDraft - Проект на скважину
  /// </summary>
  [RealisationOf("WellDraft")]
  public class WellDraft : DMObjectEx, IPriceOnDate
  {
    #region P10

    /// <summary>
    /// Created in the constructor around CalcP10; GetP10 reads the cost through it.
    /// </summary>
    private CalcVal cvP10;

    private object CalcP10()
    {
      return GetCost("P10");
    }

    public object GetP10()
    {
      return cvP10.GetCalcValue();
    }

    #endregion
    #region P50

    private CalcVal cvP50;

    private object CalcP50()
    {
      return GetCost("P50");
    }

    public object GetP50()
    {
      return cvP50.GetCalcValue();
    }

    #endregion
    #region P90

    private CalcVal cvP90;

    private object CalcP90()
    {
      return GetCost("P90");
    }

    public object GetP90()
    {
      return cvP90.GetCalcValue();
    }

    #endregion

    #region private object GetCost

    /// <summary>
    /// Adds the named source value of every design well section, e.g. P50 values 1.2 and 3.4 give
    /// 4.6. No sections gives 0.
    /// </summary>
    private object GetCost(string aCostCode)
    {
      double result = 0;
      foreach (DesignWellSection section in WellSections)
      {
        result += section.GetDouble(aCostCode, true).Value;
      }

      return result;
    }

    #endregion

    #region Wells Collections

    public DMObjectList WellSections
    {
      get
      {
        return Childs("WellDraft_DesignWellSections");
      }
    }

    public DMObjectList DesignIntervals
    {
      get
      {
        return Childs("WellDraft_DesignIntervals");
      }
    }

    #endregion

    #region Value methods

    public bool Active
    {
      get
      {
        return GetBoolean("Active").Value;
      }
      set { SetValue("Active", value); }
    }

    public string Name
    {
      get
      {
        return GetAsString("Name");
      }
      set { SetValue("Name", value); }
    }

    /// <summary>
    /// Raw code kept private. Callers use CostSystemType, where only cs_P105090 maps to the
    /// expanded system and any other code to Standart.
    /// </summary>
    private byte CostSystem
    {
      get
      {
        return GetByte("CostSystem", false).Value;
      }
    }

    public DateTime CalculationDate
    {
      get { return (DateTime)GetValue("CalculationDate"); }
      set { SetValue("CalculationDate", value); }
    }

    public bool ManualCostEntering
    {
      get
      {
        return GetBoolean("ManualCostEntering").Value;
      }
      set { SetValue("ManualCostEntering", value); }
    }
    #endregion

    #region Поиск активного WellDraft

    // Метод возвращает активную программу или null
    public static WellDraft FindActive(DMObjectList aList)
    {
      foreach (WellDraft wd in aList)
        if (wd.Active)
          return wd;

      return null;
    }

    #endregion

    /// <summary>
    /// Before the base handles the value, CalculationDate loses its time of day, e.g. 14:30 on a
    /// day becomes midnight of that day.
    /// </summary>
    public override object CalculateSource(Kernel.Description.Attribute aAttribute, object aValue)
    {
      if (aAttribute.Code.Equals("CalculationDate"))
        aValue = ((DateTime)aValue).Date;

      return base.CalculateSource(aAttribute, aValue);
    }

    /// <summary>
    /// Setting Active to true clears Active on every other draft in the same list, while setting it
    /// to false touches nothing else. A CostSystem change passes the new type to each design
    /// interval. A ManualCostEntering change, in either direction, clears each interval's P50
    /// additional, contingency, credit and received lists and deletes its fluid mixing and
    /// maintenance entries when present.
    /// </summary>
    protected override void OnValueChange(Kernel.Description.Attribute aAttribute, object aOldValue)
    {
      if (aAttribute.Code.Equals("Active"))
      {
        if (Active)
        {
          foreach (WellDraft item in List)
            if (item != this)
              item.Active = false;
        }
      }
      else
        if (aAttribute.Code.Equals("CostSystem"))
          foreach (DesignInterval di in DesignIntervals)
            di.SetCostSystem(CostSystemType);
      else
					if (aAttribute.Code.Equals("ManualCostEntering"))
						foreach (DesignInterval di in DesignIntervals)
						{
							di.CostP50.AdditionalCosts.Clear();
							if (di.CostP50.FluidMixing != null)
								di.CostP50.FluidMixing.Delete();
							if (di.CostP50.FluidMaintenance != null)
								di.CostP50.FluidMaintenance.Delete();
							di.CostP50.ContingencyMaterials.Clear();
							di.CostP50.CreditFluids.Clear();
							di.CostP50.RecievedFluids.Clear();
						}
    }

    /// <summary>
    /// The three CalcVal wrappers are made here so the P10, P50 and P90 getters can use them on any
    /// instance.
    /// </summary>
    public WellDraft(DMObjectList aList)
      : base(aList)
    {
      cvP10 = new CalcVal(this, new CalcValueProc(CalcP10));
      cvP50 = new CalcVal(this, new CalcValueProc(CalcP50));
      cvP90 = new CalcVal(this, new CalcValueProc(CalcP90));
    }

    #region IPriceOnDate Members

    public DateTime PriceDate
    {
      get { return CalculationDate; }
    }

    #endregion

    public DWD DWD
    {
      get { return Owner as DWD; }
    }

    public string Description
    {
      // Builds the name (or "Untitled" when blank), the P50 cost with currency abbreviation and
      // short calculation date, and "Active program" for the active draft. The three parts are
      // separated by runs of spaces.
      get
      {
        string active = Active ? "Active program" : "";
        string currency = Currency.GetRelatedCurrencyAbr(this);
        string sname = Name.Trim().Length > 0 ? Name.Trim() : "Untitled";
        string scost = string.Format("Cost = {0} ({1}) at {2}", GetAsString("P50"), currency, (CalculationDate).ToShortDateString());
        return string.Format("{0}     {1}     {2}", sname, scost, active);
      }
    }

    #region CostSystemType Members

    public bool IsExpandedSystemCosts
    {
      get
      {
        return CostSystemType == CostSystemType.P105090;
      }
    }

    public CostSystemType CostSystemType
    {
      get
      {
        if (CostSystem != DMConstants.cs_P105090)
          return CostSystemType.Standart;
        else
          return CostSystemType.P105090;
      }
    }
    #endregion
  }
}
