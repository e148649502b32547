/*
 * Aggregates an actual well's mud reports and child lists into durations, drilled length and cost
 * ratios, and rebuilds the well's construction geometry at a given moment. The Get functions
 * return boxed values and call one another: every per-day, per-volume and per-depth ratio starts
 * from GetProductsCost or GetTotalCost, which add up the Cost sums of the child lists. GetRunDepth
 * and FillWCDetail read rig activities, bit runs, casing runs and mud report checkpoints to lay
 * runs, casing sections, riser and cement into a WellConstruction. InternalFillNew and
 * InternalFillNewChild seed a new record and the start time of each appended rig activity.
 */
using System;
using System.Collections.Generic;
using Kernel;
using Kernel.Data;
using CalcLibrary;
using CalcLibrary.WellDesign;

namespace DataModel
{
  [RealisationOf("AWD")]
  public class AWD : DMObject
  {
    #region Functions
    
    /// <summary>
    /// Sums each mud report's span rounded to whole hours. A 10h20m report adds 10h and a 10h40m
    /// one adds 11h. Math.Round rounds halves to even, so 10.5h adds 10h and 11.5h adds 12h. With
    /// no reports the result is TimeSpan.Zero.
    /// </summary>
    public object GetTotalDuration()
    {
      TimeSpan ret = TimeSpan.Zero;
      foreach (MudReport aMC in MudReports)
      {
        ret += System.TimeSpan.FromHours(Math.Round((aMC.EndDate - aMC.StartDate).TotalHours));
      }
      return ret;
    }

    /// <summary>
    /// Adds, per mud report, the duration of the work entry that WorkDuration.Find returns for
    /// 4000. A report without such an entry adds nothing.
    /// </summary>
    public object GetDrillingDuration()
    {
      TimeSpan ret = TimeSpan.Zero;
      foreach (MudReport aMC in MudReports)
      {
        WorkDuration aWD = WorkDuration.Find(aMC.WorkDurations, 4000);
        if (aWD != null)
        {
          ret += aWD.Duration;
        }
      }
      return ret;
    }

    /// <summary>
    /// Sums GetProgress over all mud reports. One negative progress aborts the whole sum with an
    /// exception tied to that report, while zero is accepted.
    /// </summary>
    public object GetLengthDrilled()
    {
      double ret = 0;
      foreach (MudReport aMC in MudReports)
      {
        double aProgress = (double)aMC.GetProgress();
        if (aProgress < 0)
          throw new ObjectCustomException(aMC, "Length Drilled must be greater than 0.0");
        ret += aProgress;
      }
      return ret;
    }

    public object GetChemicalsCost()
    {
      return UsedChemicals.SumDouble("Cost", 0, UsedChemicals.Count - 1, true, false);
    }

    public object GetReceicedMudCost()
    {
      return ReceivedMuds.SumDouble("Cost", 0, ReceivedMuds.Count - 1, true, false);
    }

    public object GetReturnedMudCost()
    {
      return ReturnedMuds.SumDouble("Cost", 0, ReturnedMuds.Count - 1, true, false);
    }

    /// <summary>
    /// Chemicals plus received mud minus returned mud, e.g. 3000 + 2000 - 500 gives 4500.
    /// </summary>
    public object GetProductsCost()
    {
      return (double)GetChemicalsCost() + (double)GetReceicedMudCost() - (double)GetReturnedMudCost();
    }

    public object GetAdditionalCost()
    {
      return AdditionalCosts.SumDouble("Cost", 0, AdditionalCosts.Count - 1, true, false);
    }

    /// <summary>
    /// Additional costs on top of product costs: with 1000 additional and the 4500 above, the
    /// result is 5500.
    /// </summary>
    public object GetTotalCost()
    {
      return (double)GetAdditionalCost() + (double)GetProductsCost();
    }

    /// <summary>
    /// Product cost per day of rounded report time, e.g. 4500 over 2.5 days gives 1800. A zero
    /// total duration returns 0 instead of dividing.
    /// </summary>
    public object GetCostPerDays()
    {
      TimeSpan aTS = (TimeSpan)GetTotalDuration();
      if (aTS.TotalDays != 0)
      {
        return (double)GetProductsCost() / aTS.TotalDays;
      }
      return 0d;
    }

    /// <summary>
    /// Same as GetCostPerDays, but divides GetTotalCost.
    /// </summary>
    public object GetTotalCostPerDays()
    {
      TimeSpan aTS = (TimeSpan)GetTotalDuration();
      if (aTS.TotalDays != 0)
      {
        return (double)GetTotalCost() / aTS.TotalDays;
      }
      return 0d;
    }

    /// <summary>
    /// Divides product cost by the volume accounting's sTotalAdded and returns 0 when nothing was
    /// added. It needs an AWD_VolumeMovement child, since VolumeMovement is that list's first
    /// element.
    /// </summary>
    public object GetCostPerVolume()
    {
      double aTotalAdded = VolumeMovement.sTotalAdded;
      return aTotalAdded == 0 ? 0 : ((double)GetProductsCost() / aTotalAdded);
    }

    public object GetTotalCostPerVolume()
    {
      double aTotalAdded = VolumeMovement.sTotalAdded;
      return aTotalAdded == 0 ? 0 : ((double)GetTotalCost() / aTotalAdded);
    }

    /// <summary>
    /// Product cost per unit of drilled length, with 0 returned for a zero length;
    /// GetTotalCostPerDepth does the same with total cost.
    /// </summary>
    public object GetCostPerDepth()
    {
      double? aLengthDrilled = (double)GetLengthDrilled();
      return aLengthDrilled == null || (double)aLengthDrilled == 0 ? 0 : ((double)GetProductsCost() / aLengthDrilled);
    }

    public object GetTotalCostPerDepth()
    {
      double? aLengthDrilled = (double)GetLengthDrilled();
      return aLengthDrilled == null || (double)aLengthDrilled == 0 ? 0 : ((double)GetTotalCost() / aLengthDrilled);
    }

    /// <summary>
    /// Losses for dilution divided by drilled length, e.g. 60 over 300 gives 0.2. It returns null
    /// rather than 0 when nothing was drilled, unlike the cost-per-depth functions.
    /// </summary>
    public object GetDilutionFactor()
    {
      double? aLengthDrilled = (double)GetLengthDrilled();
      if (aLengthDrilled == null || (double)aLengthDrilled == 0)
      {
        return null;
      }
      double aLossesForDilution = VolumeMovement.GetLossesForDilution();
      return aLossesForDilution / aLengthDrilled;
    }
    #endregion

    #region Properties

    public double LengthDrilled
    {
      get { return (double)GetDouble("LengthDrilled"); }
    }

    public TimeSpan TotalDuration
    {
      get
      {
        return (TimeSpan)GetValue("TotalDuration");
      }
    }

    public TimeSpan DrillingDuration
    {
      get
      {
        return (TimeSpan)GetValue("DrillingDuration");
      }
    }

    public WellDraft ProgramData
    {
      get
      {
        return (GetLink("AWD_WellDraft").Object as WellDraft);
      }
    }

    public Rig Rig
    {
      get
      {
        return (Childs("AWD_Rig").First as Rig);
      }
    }

    /// <summary>
    /// Collects each distinct primary and secondary engineer across all reports, in the order first
    /// seen, then joins their full names with ", ". A second engineer is only taken when set, and a
    /// person on several reports is listed once.
    /// </summary>
    public string MudEngineers
    {
      get
      {
        string ret = "";
        System.Collections.Generic.List<Employee> eeList = new List<Employee>();
        foreach (MudReport aMC in MudReports)
        {
          if (!eeList.Contains(aMC.MudEngineer))
          {
            eeList.Add(aMC.MudEngineer);
          }
          if (aMC.SndMudEngineer != null && !eeList.Contains(aMC.SndMudEngineer))
          {
            eeList.Add(aMC.SndMudEngineer);
          }
        }
        foreach (Employee aEE in eeList)
        {
          if (ret == "")
          {
            ret = aEE.FullName;
          }
          else
          {
            ret = string.Format("{0}, {1}", ret, aEE.FullName);
          }
        }
        return ret;
      }
    }

    /// <summary>
    /// Sums the costs of every report's additional charge amounts whose charge ID is not 4000,
    /// skipping entries without a charge or a cost. Together with MudEngineersCost this splits
    /// those costs by that single ID.
    /// </summary>
    public double EquipmentCost
    {
      get
      {
        double ret = 0;
        foreach (MudReport aMC in MudReports)
        {
          foreach (AdditionalChargeAmount aCA in aMC.AdditionalCosts)
          {
            if (aCA.AdditionalCharge != null)
            {
              if (aCA.AdditionalCharge.ID != 4000)
              {
                if (aCA.Cost != null)
                {
                  ret += (double)aCA.Cost;
                }
              }
            }
          }
        }
        return ret;
      }
    }

    /// <summary>
    /// Counterpart of EquipmentCost: the same walk, keeping only charges with ID 4000.
    /// </summary>
    public double MudEngineersCost
    {
      get
      {
        double ret = 0;
        foreach (MudReport aMC in MudReports)
        {
          foreach (AdditionalChargeAmount aCA in aMC.AdditionalCosts)
          {
            if (aCA.AdditionalCharge != null)
            {
              if (aCA.AdditionalCharge.ID == 4000)
              {
                if (aCA.Cost != null)
                {
                  ret += (double)aCA.Cost;
                }
              }
            }
          }
        }
        return ret;
      }
    }

    public DMObjectList WellSections
    {
      get
      {
        return Childs("AWD_WellSections");
      }
    }

    public DMObjectList RigActivities
    {
      get
      {
        return Childs("AWD_RigActivities");
      }
    }

    public DMObjectList MudReports
    {
      get
      {
        return Childs("AWD_MudReports");
      }
    }

    /// <summary>
    /// Copies MudReports into a new typed list, so adding to or removing from the result leaves the
    /// child list unchanged.
    /// </summary>
    public List<MudReport> MudReportsAsList
    {
      get
      {
        List<MudReport> ret = new List<MudReport>();
        foreach (MudReport aMC in MudReports)
        {
          ret.Add(aMC);
        }
        return ret;
      }
    }

    public DMCalcObjectList UsedChemicals
    {
      get { return Childs("AWD_UsedChemicals") as DMCalcObjectList; }
    }

    public DMCalcObjectList ReceivedMuds
    {
      get { return Childs("AWD_ReceivedMuds") as DMCalcObjectList; }
    }

    public DMCalcObjectList ReturnedMuds
    {
      get { return Childs("AWD_ReturnedMuds") as DMCalcObjectList; }
    }

    public DMCalcObjectList AdditionalCosts
    {
      get { return Childs("AWD_AdditionalCosts") as DMCalcObjectList; }
    }

    public DMObjectList Intervals
    {
      get { return Childs("AWD_Intervals"); }
    }

    public VolumeAccounting VolumeMovement
    {
      get { return Childs("AWD_VolumeMovement").First as VolumeAccounting; }
    }

    /// <summary>
    /// The owning well, or null if the owner is of another type.
    /// </summary>
    public Well Well
    {
      get
      {
        return Owner as Well;
      }
    }

    #endregion Properties
    #region Internal functions
    /// <summary>
    /// A new record starts with one well section named "Original".
    /// </summary>
    protected override void InternalFillNew()
    {
        (WellSections.New() as WellSection).Name = "Original";
    }

    /// <summary>
    /// Finds the measured depth a bit run had reached at aAtTime. Before the activity starts it
    /// throws, and at its start it returns the bit's MD in. Once the activity has ended it returns
    /// MD out, or MD in when MD out is missing. In between it takes the deepest hole depth reported
    /// in the bit's well section after the run started, capped at MD out.
    /// </summary>
    internal double GetRunDepth(RigActivity aRigActivity, DateTime aAtTime)
    {
        if (aAtTime < aRigActivity.StartDate)
        {
            throw new ArgumentException("Run is currently not started at this moment");
        }
        if (aAtTime == aRigActivity.StartDate)
        {
            return aRigActivity.BitRun.Bit.sMDIn;
        }
        if (aRigActivity.EndDate != null && (DateTime)aRigActivity.EndDate <= aAtTime)
        {
            return aRigActivity.BitRun.Bit.sMDOut == null ? aRigActivity.BitRun.Bit.sMDIn : (double)aRigActivity.BitRun.Bit.sMDOut;
        }

        // Starts at MD in and only ever deepens. A report finished by aAtTime adds its report-time
        // hole depth. A report still open at aAtTime adds only checkpoints after the run start and
        // no later than aAtTime. Reports ending before the run or starting at or after aAtTime are
        // ignored.
        double ret = aRigActivity.BitRun.Bit.sMDIn;
        foreach (MudReport aMR in MudReports)
        {
            if (aMR.DrillingInterval.WellSection == aRigActivity.BitRun.Bit.WellSection)
            {
                if (aMR.EndDate > aRigActivity.StartDate)
                {
                    if (aMR.EndDate <= aAtTime)
                    {
                        ret = Math.Max(ret, aMR.DataAtReportTime.sHoleDepth);
                    }
                    else if (aMR.StartDate < aAtTime)
                    {
                        foreach (Checkpoint aCP in aMR.Checkpoints)
                        {
                            if (aCP.FullTime > aRigActivity.StartDate && aCP.FullTime <= aAtTime)
                            {
                                ret = Math.Max(aCP.sHoleDepth, ret);
                            }
                        }
                    }
                }
            }
        }
        // Checkpoint depths can exceed where the bit came out, so the result is clamped: MD in
        // 1000, a checkpoint at 1200 and MD out 1150 give 1150.
        if (aRigActivity.BitRun.Bit.sMDOut != null)
        {
            ret = Math.Min(ret, (double)aRigActivity.BitRun.Bit.sMDOut);
        }
        return ret;
    }

    /// <summary>
    /// Fills aWC with the geometry seen from aWellSection at aOnDate. It adds the rig's first
    /// section as conductor or riser, then, for each rig activity started before aOnDate, its
    /// open-hole runs, cemented casing and cement plugs. Depths are clipped at the branch point
    /// between aWellSection and the activity's own section, so work on another branch counts only
    /// above the split. The rig and its type must be set.
    /// </summary>
    internal void FillWCDetail(CalcLibrary.WellDesign.WellConstruction aWC, WellSection aWellSection, DateTime aOnDate, bool aUseRiser)
    {
        Kernel.Data.ObjectRSNotSpecifiedException.Check(Rig, "Rig_RigType");
        if (Rig.RigType.IsFirstSectionConductor && Rig.RigFirstSection.Pipe != null)
        {
            // A conductor shorter than the RKB depth is rejected before it is added.
            if (Rig.RigFirstSection.sLength < Rig.sRKB) throw new Kernel.Data.ObjectCustomException(Rig, "Conductor Length less than RKB Depth");
            aWC.AddRun(Rig.sRKB, Rig.RigFirstSection.sLength, Rig.RigFirstSection.Pipe.sODm);
            aWC.AddCasingSection(0, Rig.RigFirstSection.sLength, Rig.RigFirstSection.Pipe.sODm, Rig.RigFirstSection.Pipe.sIDm);
        }
        // The riser is added only when aUseRiser is set, spanning from 0 to the RKB depth.
        if (Rig.RigType.IsFirstSectionRiser && Rig.RigFirstSection.Pipe != null & aUseRiser)
        {
            aWC.AddRiser(0, Rig.sRKB, Rig.RigFirstSection.Pipe.sODm, Rig.RigFirstSection.Pipe.sIDm);
        }

        foreach (RigActivity aRigActivity in RigActivities)
        {
            // Activities are walked in list order and the loop stops at the first one starting at
            // or after aOnDate, so any later entry is skipped even if it starts earlier.
            if (aRigActivity.StartDate >= aOnDate) break;

            Kernel.Data.ObjectRSNotSpecifiedException.Check(aRigActivity, "RigActivity_WellSection");
            double aGlobalBranchPoint = WellSection.GetBranchPoint(aWellSection, aRigActivity.WellSection);
            if (aRigActivity.BitRun != null)
            {
                Kernel.Data.ObjectRSNotSpecifiedException.Check(aRigActivity.BitRun.Bit, "Bit_HoleSize");
                // A bit run adds two runs. The first goes from surface to MD in (at least RKB) at
                // bit size. The second goes from there down to the depth reached by aOnDate at
                // hole size, cut at the branch point.
                if (aRigActivity.BitRun.Bit.sMDIn < aGlobalBranchPoint)
                {
                    aWC.AddRun(0, Math.Max(aRigActivity.BitRun.Bit.sMDIn, Rig.sRKB), aRigActivity.BitRun.Bit.BitSize.sDiameter);
                    aWC.AddRun(Math.Max(aRigActivity.BitRun.Bit.sMDIn, Rig.sRKB), Math.Min(aGlobalBranchPoint, GetRunDepth(aRigActivity, aOnDate)), aRigActivity.BitRun.Bit.HoleSize.sDiameter);
                }
            }

            // Casing counts only once its cementing has started or its activity has ended by
            // aOnDate. A cement plug is looked at only when there is no casing run or the casing
            // top lies at or below the branch point.
            if (aRigActivity.RunCasing != null && aRigActivity.RunCasing.CasingString.sMDTop < aGlobalBranchPoint)
            {
                if (aRigActivity.RunCasing.CementingStartDate != null && (DateTime)aRigActivity.RunCasing.CementingStartDate <= aOnDate
                    || aRigActivity.EndDate != null && (DateTime)aRigActivity.EndDate <= aOnDate)
                {
                    double aCasingShoe = aRigActivity.RunCasing.CasingString.sMDShoe;
                    // Cement to bottom extends the cemented interval past the shoe down to the
                    // run's hole MD when that is deeper.
                    if (aRigActivity.RunCasing.CasingString.CementToBottom)
                    {
                        double? aHoleMD = aRigActivity.RunCasing.GetHoleMD();
                        if (aHoleMD != null)
                        {
                            aCasingShoe = Math.Max(aCasingShoe, (double)aHoleMD);
                        }
                    }
                    aWC.AddCement(aRigActivity.RunCasing.CasingString.sMDTop, Math.Min(aGlobalBranchPoint, aCasingShoe));

                    double aCurOD = (double)aRigActivity.RunCasing.CasingString.GetODm();
                    aWC.AddRun(aRigActivity.RunCasing.CasingString.sMDTop, Math.Min(aGlobalBranchPoint, aRigActivity.RunCasing.CasingString.sMDShoe), aCurOD);
                    // Pipe sections are stacked down from the casing top by their lengths. Top 0
                    // with sections of 500 and 700 gives 0–500 and 500–1200, each cut at the
                    // branch point, and stacking stops once it reaches that point.
                    double aShoe = aRigActivity.RunCasing.CasingString.sMDTop;
                    foreach (PipesSection aSection in aRigActivity.RunCasing.CasingString.PipesSections)
                    {
                        if (aShoe >= aGlobalBranchPoint) break;
                        Kernel.Data.ObjectRSNotSpecifiedException.Check(aSection, "PipesSection_Pipe");
                        aWC.AddCasingSection(aShoe, Math.Min(aGlobalBranchPoint, aShoe + aSection.sLength), aSection.Pipe.sODm, aSection.Pipe.sIDm);
                        aShoe += aSection.sLength;
                    }
                }
            }
            else if (aRigActivity.CementPlug != null)
            {
                CementPlugPlacing aCementOperation = aRigActivity.CementPlug;
                if (aCementOperation.CementingStartDate != null && (DateTime)aCementOperation.CementingStartDate <= aOnDate
                    || aRigActivity.EndDate != null && (DateTime)aRigActivity.EndDate <= aOnDate)
                {
                    if (aCementOperation.sTopMD < aGlobalBranchPoint)
                    {
                        aWC.AddCement(aCementOperation.sTopMD, Math.Min(aGlobalBranchPoint, aCementOperation.sBottomMD));
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// When a rig activity is appended after at least one other, its start is set to now, truncated
    /// to whole seconds. If the previous activity ends later than that, the start becomes one hour
    /// after that end instead: a previous end of 14:00 with now at 12:30 gives 15:00. A previous
    /// activity with no end date leaves now in place, since comparing with a null DateTime? is
    /// false.
    /// </summary>
    protected override void InternalFillNewChild(DMObject aChild)
    {
        if (!(aChild is RigActivity && aChild.List.Count > 1 && aChild.List.Last == aChild))
        {
            return;
        }

        DateTime lNow = DateTime.Now;
        DateTime aDT = new DateTime(lNow.Year, lNow.Month, lNow.Day, lNow.Hour, lNow.Minute, lNow.Second);
        if (aDT < ((RigActivity)aChild.List[aChild.List.Count - 2]).EndDate)
        {
            aDT = (DateTime)((RigActivity)aChild.List[aChild.List.Count - 2]).EndDate;
            aDT = aDT.AddHours(1.0);
        }
        ((RigActivity)aChild).StartDate = aDT;
    }

    #endregion
    /// <summary>
    /// Typed copy of the Intervals children; the foreach cast throws if a child is not an
    /// ActualInterval.
    /// </summary>
    public List<ActualInterval> IntervalsToList()
    {
      List<ActualInterval> ret = new List<ActualInterval>();
      foreach (ActualInterval aAI in Intervals)
      {
        ret.Add(aAI);
      }
      return ret;
    }

    public AWD(DMObjectList aList)
      : base(aList)
    {
    }

  }
}
