/*
 * Gathers the figures of one actual drilling interval. Depths, dates and durations come from the
 * owning AWD's MudReports whose DrillingIntervalLink points at this interval's ID. Costs come from
 * its child lists of chemicals, received and returned muds and additional costs. The Get* methods
 * compute results and return them boxed, or null when no linked report exists. The typed
 * properties read stored attributes of matching names. Related well section, hole size and fluid
 * come through named links. Engineer names and charge and quantity totals come from the same
 * filtered reports.
 */
namespace DataModel
{
	using System;
    using System.Collections.Generic;
	using Kernel.Data;
	using Kernel.Description;
	
	using CalcLibrary.Hydraulic;

	[Kernel.RealisationOf("ActualInterval")]
	public class ActualInterval : Kernel.Data.DMObject
	{
		public ActualInterval(DMObjectList aList) : base(aList) 
		{
		}
		
		/// <summary>
		/// Start depth from the first linked report in the owner's report order; null when no
		/// report is linked.
		/// </summary>
		public object GetTopMD()
		{
			MudReport firstReport = FindFstMudReport();
			if (firstReport != null)
				return firstReport.GetStartMD();
			
			return null;
		}
		
		/// <summary>
		/// Hole depth at report time of the last linked report, found by scanning the owner's list
		/// from the end.
		/// </summary>
		public object GetBottomMD()
		{
			MudReport lastReport = FindLastMudReport();
			if (lastReport != null)
				return lastReport.DataAtReportTime.sHoleDepth;
			
			return null;
		}
		
		public object GetStartDate()
		{
			MudReport firstReport = FindFstMudReport();
			if (firstReport != null)
				return firstReport.StartDate;
			
			return null;
		}
		
		public object GetEndDate()
		{
			MudReport lastReport = FindLastMudReport();
			if (lastReport != null)
				return lastReport.EndDate;
			
			return null;
		}
		
		/// <summary>
		/// The unboxing casts need both depth getters to yield a boxed double or null. Example: top
		/// 1200 and bottom 1500 give a progress of 300; either missing gives null.
		/// </summary>
		public object GetProgress()
		{
			double? topMD = (double?)GetTopMD();
			double? bottomMD = (double?)GetBottomMD();
			if (topMD != null && bottomMD != null)
				return bottomMD.Value - topMD.Value;
			
			return null;
		}
		
		/// <summary>
		/// Sums Cost over the whole child list; the index range 0..Count-1 spans every row.
		/// </summary>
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
		/// Chemicals plus received mud minus returned mud. Example: 5000 + 2000 - 500 = 6500. Each
		/// cast assumes the summing getters return a boxed double.
		/// </summary>
		public object GetProductsCost()
		{
			return (double)GetChemicalsCost() + (double)GetReceicedMudCost() - (double)GetReturnedMudCost();
		}
		
		public object GetAdditionalCost()
		{
			return AdditionalCosts.SumDouble("Cost", 0, AdditionalCosts.Count-1, true, false);
		}
		
		/// <summary>
		/// Additional costs plus products cost, so every cost source feeds the total.
		/// </summary>
		public object GetTotalCost()
		{
			return (double)GetAdditionalCost() + (double)GetProductsCost();
		}
		
		/// <summary>
		/// Divides products cost, not total cost, by the interval duration in days; a zero duration
		/// gives 0 instead of a division by zero. Example: 6500 over 2.5 days gives 2600.
		/// </summary>
		public object GetCostPerDays()
		{
			TimeSpan total = (TimeSpan)GetTotalDuration();
			if (total.TotalDays != 0)
				return (double)GetProductsCost() / total.TotalDays;
			return 0d;
		}
		
		/// <summary>
		/// Same as the per-day figure but with total cost; zero duration gives 0.
		/// </summary>
		public object GetTotalCostPerDays()
		{
			TimeSpan total = (TimeSpan)GetTotalDuration();
			if (total.TotalDays != 0)
				return (double)GetTotalCost() / total.TotalDays;
			return 0d;
		}
		
		/// <summary>
		/// Volume is the initial volume plus all volume added in the VolumeAccounting child.
		/// Example: 6500 over 100 + 30 gives 50. A zero volume gives 0.
		/// </summary>
		public object GetCostPerVolume()
		{
			double volume = VolumeMovement.sTotalAdded + VolumeMovement.sInitialVolume;
			return volume == 0 ? 0d : (double)GetProductsCost() / volume;
		}
		
		public object GetTotalCostPerVolume()
		{
			double volume = VolumeMovement.sTotalAdded + VolumeMovement.sInitialVolume;
			return volume == 0 ? 0d : (double)GetTotalCost() / volume;
		}
		
		/// <summary>
		/// Missing or zero progress gives 0; otherwise products cost per unit of depth drilled.
		/// </summary>
		public object GetCostPerDepth()
		{
			double? progress = (double?)GetProgress();
			if (progress == null || progress == 0)
				return 0d;
			return (double)GetProductsCost() / progress;
		}
		
		public object GetTotalCostPerDepth()
		{
			double? progress = (double?)GetProgress();
			if (progress == null || progress == 0)
			{
				if (EndDate == ((ActualInterval)Owner.Intervals[Owner.Intervals.Count - 1]).EndDate)
				{
					if (Convert.ToDouble(GetBottomMD()) > 0)
						return Convert.ToDouble(GetTotalCost()) / Convert.ToDouble(GetBottomMD());
				}
				return 0d;
			}
			return (double)GetTotalCost() / progress;
		}
		
		/// <summary>
		/// Unlike the cost ratios, missing or zero progress gives null rather than 0.
		/// </summary>
		public object GetDilutionFactor()
		{
			double? progress = (double?)GetProgress();
			if (progress == null || progress == 0)
				return null;
			return VolumeMovement.GetLossesForDilution() / progress;
		}
		
		/// <summary>
		/// Rounds each linked report's span to whole hours before adding it. For example, 11 h 40
		/// min counts as 12 h. Math.Round rounds halves to even, so 12.5 h counts as 12 h.
		/// </summary>
		public object GetTotalDuration()
		{
			TimeSpan res = new TimeSpan(0);
			foreach (MudReport report in Owner.MudReports)
			{
				if (report.DrillingIntervalLink.ObjectID == ID)
					res += TimeSpan.FromHours(Math.Round((report.EndDate - report.StartDate).TotalHours));
			}
			return res;
		}
		
		/// <summary>
		/// Adds the Duration of the WorkDuration that WorkDuration.Find returns for key 4000 in
		/// each linked report; a report without one adds nothing.
		/// </summary>
		public object GetDrillingDuration()
		{
			TimeSpan res = new TimeSpan(0);
			foreach (MudReport report in Owner.MudReports)
			{
				if (report.DrillingIntervalLink.ObjectID == ID)
				{
					WorkDuration wd = WorkDuration.Find(report.WorkDurations, 4000L);
					if (wd != null)
						res += wd.Duration;
				}
			}
			return res;
		}
		
		public DateTime? EndDate { get { return (DateTime?)GetValue("EndDate"); } }
		public DateTime? StartDate { get { return (DateTime?)GetValue("StartDate"); } }
	    public TimeSpan TotalDuration { get { return (TimeSpan)GetValue("TotalDuration", false); } }
	    public TimeSpan DrillingDuration { get { return (TimeSpan)GetValue("DrillingDuration", false); } }
		/// <summary>
		/// These call .Value, so they throw InvalidOperationException when GetDouble returns null.
		/// </summary>
		public double TotalCost { get { return GetDouble("TotalCost", false).Value; } }
		public double AdditionalCost { get { return GetDouble("AdditionalCost", false).Value; } }
		public double ProductsCost { get { return GetDouble("ProductsCost", false).Value; } }
		public double CostPerDays { get { return GetDouble("CostPerDays", false).Value; } }
		public double CostPerDepth { get { return GetDouble("CostPerDepth", false).Value; } }
		public double CostPerVolume { get { return GetDouble("CostPerVolume", false).Value; } }
		public double TotalCostPerDays { get { return GetDouble("TotalCostPerDays", false).Value; } }
		public double TotalCostPerDepth { get { return GetDouble("TotalCostPerDepth", false).Value; } }
		public double TotalCostPerVolume { get { return GetDouble("TotalCostPerVolume", false).Value; } }
		
		public DMLink WellSectionLink
		{
			get { return GetLink("AI_WellSection"); }
		}
		
		public DMLink HoleSizeLink
		{
			get { return GetLink("AI_HoleSize"); }
		}
		
		public DMLink FluidBaseLink
		{
			get { return GetLink("AI_FluidBaseType"); }
		}
		
		public DMLink FluidTypeLink
		{
			get { return GetLink("AI_FluidType"); }
		}
		
		public WellSection WellSection
		{
			get { return WellSectionLink.Object as WellSection; }
			set { WellSectionLink.Object = value; }
		}
		
		public HoleSize HoleSize
		{
			get { return HoleSizeLink.Object as HoleSize; }
			set { HoleSizeLink.Object = value; }
		}
		
		public FluidBaseType FluidBase
		{
			get { return FluidBaseLink.Object as FluidBaseType; }
			set { FluidBaseLink.Object = value; }
		}
		
		public Product FluidType
		{
			get { return FluidTypeLink.Object as Product; }
			set { FluidTypeLink.Object = value; }
		}
		
		public DesignInterval DesignData
	    {
		    get { return GetLink("AI_DesignData").Object as DesignInterval; }
		}

	    /// <summary>
	    /// The cast uses as, so the property is null if the child list is not a DMCalcObjectList.
	    /// </summary>
	    public DMCalcObjectList UsedChemicals
	    {
		    get { return Childs("AI_UsedChemicals") as DMCalcObjectList; }
		}

	    public DMCalcObjectList ReceivedMuds
	    {
		    get { return Childs("AI_ReceivedMuds") as DMCalcObjectList; }
		}

	    public DMCalcObjectList ReturnedMuds
	    {
		    get { return Childs("AI_ReturnedMuds") as DMCalcObjectList; }
		}

	    public DMCalcObjectList AdditionalCosts
	    {
		    get { return Childs("AI_AdditionalCosts") as DMCalcObjectList; }
		}

	    /// <summary>
	    /// The first child of the relation, or null when the relation has no child of that type.
	    /// </summary>
	    public VolumeAccounting VolumeMovement
	    {
		    get { return Childs("AI_VolumeMovement").First as VolumeAccounting; }
		}
		
		public SpecificProgramData ProgramData
		{
		    get { return Childs("AI_ProgramData").First as SpecificProgramData; }
		}
		
		/// <summary>
		/// Hides the base Owner with an AWD-typed one. It is null for any other owner, and most
		/// methods here dereference it without a check.
		/// </summary>
		public AWD Owner
		{
			get { return base.Owner as AWD; }
		}
		
		/// <summary>
		/// Comma-separated names in order of first appearance, without duplicates. A report without
		/// a first or second engineer adds no name for it.
		/// </summary>
		public string MudEngineers
		{
			get
			{
				string res = "";
				List<Employee> engineers = new List<Employee>();
				foreach (MudReport report in MudReports)
				{
					if (report.MudEngineer != null && !engineers.Contains(report.MudEngineer))
						engineers.Add(report.MudEngineer);
					if (report.SndMudEngineer != null && !engineers.Contains(report.SndMudEngineer))
						engineers.Add(report.SndMudEngineer);
				}
				// The list keeps first-appearance order, so engineers A, B, then B, C give "A, B,
				// C".
				foreach (Employee e in engineers)
				{
					if (res == "")
						res = e.FullName;
					else
						res = string.Format("{0}, {1}", res, e.FullName);
				}
				return res;
			}
		}
		
		/// <summary>
		/// Sums charge costs across linked reports, except charges whose AdditionalCharge ID is
		/// 4000. Rows without a linked charge or without a Cost are skipped.
		/// </summary>
		public double EquipmentCost
		{
			get
			{
				double res = 0;
				foreach (MudReport report in MudReports)
				{
					foreach (AdditionalChargeAmount charge in report.AdditionalCosts)
					{
						if (charge.AdditionalCharge != null && charge.AdditionalCharge.ID != 4000L)
						{
							if (charge.Cost.HasValue)
								res += charge.Cost.Value;
						}
					}
				}
				return res;
			}
		}
		
		/// <summary>
		/// The complement of EquipmentCost: only charges with ID 4000. Together they cover every
		/// row that has a linked charge and a Cost.
		/// </summary>
		public double MudEngineersCost
		{
			get
			{
				double res = 0;
				foreach (MudReport report in MudReports)
				{
					foreach (AdditionalChargeAmount charge in report.AdditionalCosts)
					{
						if (charge.AdditionalCharge != null && charge.AdditionalCharge.ID == 4000L)
						{
							if (charge.Cost.HasValue)
								res += charge.Cost.Value;
						}
					}
				}
				return res;
			}
		}
		
		/// <summary>
		/// Builds a new list on each call, in the owner's report order.
		/// </summary>
		public List<MudReport> MudReports
		{
			get
			{
				List<MudReport> res = new List<MudReport>();
				foreach (MudReport report in Owner.MudReports)
				{
					if (report.DrillingIntervalLink.ObjectID == ID)
						res.Add(report);
				}
				return res;
			}
		}
		
		/// <summary>
		/// First linked report in the owner's list, or null.
		/// </summary>
		public MudReport FindFstMudReport()
		{
			foreach (MudReport report in Owner.MudReports)
			{
				if (report.DrillingIntervalLink.ObjectID == ID)
					return report;
			}
			
			return null;
		}
		
		public MudReport FindLastMudReport()
		{
			DMObjectList reports = Owner.MudReports;
			for(int i = reports.Count - 1; i >= 0; i--)
			{
				if ((reports[i] as MudReport).DrillingIntervalLink.ObjectID == ID)
					return reports[i] as MudReport;
			}
			
			return null;
		}
		
		/// <summary>
		/// Adds DailyWithCost and FromNAWithCost from linked reports whose EndDate falls on aDate's
		/// calendar day. A row counts only if its product-package pair matches and its _Price
		/// equals aPrice exactly. The result stays null when nothing matches, so a caller can tell
		/// no usage from zero usage.
		/// </summary>
		public double? GetUsedProductQuantity(Product aProduct, ProductPackage aPackage, double aPrice, DateTime aDate)
		{
			double? res = null;
			foreach(MudReport report in Owner.MudReports)
			{
				if (report.EndDate.Date == aDate.Date && report.DrillingIntervalLink.ObjectID == ID)
				{
					if (report.EndDate.Date > aDate)
						break;
				
					DailyProductUsage usage = ProductPackagePair.Find(report.UsedChemicals, aProduct.ID, aPackage.ID) as DailyProductUsage;	
					if (usage != null && usage._Price == aPrice)
						res = (res ?? 0) + usage.DailyWithCost + usage.FromNAWithCost;
				}
			}
			return res;
		}
		
		/// <summary>
		/// Same day, product, package and exact-price rule as the used-product sum, applied to each
		/// report's received muds.
		/// </summary>
		public double? GetRecievedMudQuantity(Product aProduct, ProductPackage aPackage, double aPrice, DateTime aDate)
		{
			double? res = null;
			foreach(MudReport report in Owner.MudReports)
			{
				if (report.EndDate.Date == aDate.Date && report.DrillingIntervalLink.ObjectID == ID)
				{
					if (report.EndDate.Date > aDate)
						break;
				
					DailyProductUsage usage = ProductPackagePair.Find(report.RecievedMuds, aProduct.ID, aPackage.ID) as DailyProductUsage;	
					if (usage != null && usage._Price == aPrice)
						res = (res ?? 0) + usage.DailyWithCost + usage.FromNAWithCost;
				}
			}
			return res;
		}
		
		/// <summary>
		/// Same rule applied to each report's returned muds.
		/// </summary>
		public double? GetReturnedMudQuantity(Product aProduct, ProductPackage aPackage, double aPrice, DateTime aDate)
		{
			double? res = null;
			foreach(MudReport report in Owner.MudReports)
			{
				if (report.EndDate.Date == aDate.Date && report.DrillingIntervalLink.ObjectID == ID)
				{
					if (report.EndDate.Date > aDate)
						break;
				
					DailyProductUsage usage = ProductPackagePair.Find(report.ReturnedMuds, aProduct.ID, aPackage.ID) as DailyProductUsage;	
					if (usage != null && usage._Price == aPrice)
						res = (res ?? 0) + usage.DailyWithCost + usage.FromNAWithCost;
				}
			}
			return res;
		}
		
		/// <summary>
		/// Sums the Quantity of the given charge across linked reports ending on aDate's calendar
		/// day; null when none has the charge.
		/// </summary>
		public double? GetAdditionalChargesQuantity(AdditionalCharge aCharge, DateTime aDate)
		{
			double? res = null;
			foreach(MudReport report in Owner.MudReports)
			{
				if (report.EndDate.Date == aDate.Date && report.DrillingIntervalLink.ObjectID == ID)
				{
					if (report.EndDate.Date > aDate)
						break;
				
					AdditionalChargeAmount ac = AdditionalChargeAmount.Find(report.AdditionalCosts, aCharge);
					if (ac != null)
						res = (res ?? 0) + ac.Quantity;
				}
			}
			return res;
		}
		
		/// <summary>
		/// Mud specs in the program data take precedence over those in the design data; with
		/// neither, the result is null.
		/// </summary>
		public MudAttributeRange GetAttributeRange(long aMudAttribute)
		{
			DMObjectList rangesList = null;
			if (ProgramData != null)
				rangesList = ProgramData.MudSpecs;
			else if (DesignData != null)
				rangesList = DesignData.MudSpecs;
			
			if (rangesList == null)
				return null;
			
			return MudAttributeRange.Find(rangesList, aMudAttribute);
		}
		
		/// <summary>
		/// Produces section/diameter(unit)/base/type, for example "S1/8.5(in)/B/T", with "..." for
		/// any link that is not set.
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0}/{1}({2})/{3}/{4}", (WellSection != null ) ? WellSection.Name : "...", (HoleSize != null ) ? HoleSize.Diameter.ToString() : "...",
			                     (HoleSize != null ) ? HoleSize.Descriptor.Attributes["Diameter"].GetMeasureUnit(DataManager).Abbreviaty : "...",
			                     (FluidBase != null ) ? FluidBase.Name : "...", (FluidType != null ) ? FluidType.Name : "...");
		}
	}
}
