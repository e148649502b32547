/*
 * Models one mud report in an ordered list owned by an AWD, giving access to its child lists and
 * links and computing its number, start date, start depth, progress, costs and day count. Most
 * calculations walk the earlier reports in the same list by Index, so they depend on the list
 * being ordered in time. Properties such as TotalCost or sProgress read stored attribute codes
 * through GetDouble or GetInt32, while the [Calculator] GetX methods work the values out from
 * links, children and neighbouring reports. InternalFillNew fills a newly appended report by
 * copying from the report before it, and InternalFillNewChild sets up each new checkpoint's depth,
 * time and mud property children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Kernel.Data;
using Kernel.Data.Serialization;
using Kernel;
using Kernel.Description;

namespace DataModel
{
    [RealisationOf("MudReport")]
    public class MudReport : DMObject, IPriceOnDate
    {
        [Calculator]
        public string Number
        {
            get { return GetAsString("Number"); }
        }

        #region public object GetNumber()
        /// <summary>
        /// Builds a label from a day number and a letter suffix by walking back from the previous
        /// report. currNum starts at 1 and grows each time the StartDate date changes between
        /// neighbours. count starts one character before 'a' and grows for each earlier report on
        /// this report's StartDate date. Example: start dates D1, D2, D2 and this report on D2 at
        /// index 3. Going back, the reports at index 2 and 1 raise count to 'b', and the report at
        /// index 0 changes the date, so currNum becomes 2 and the result is "2b". The first report
        /// on D2 gets "2" and the second gets "2a".
        /// </summary>
        [Calculator]
        public object GetNumber()
        {
            int currNum = 1;
            char count = '`';
            DateTime date = StartDate.Date;
            MudReport mudRep;

            for (int i = this.Index - 1; i >= 0; i--)
            {
                mudRep = (this.List[i] as MudReport);
                if (this.StartDate.Date == mudRep.StartDate.Date)
                    count++;
                if (date.Date != mudRep.StartDate.Date)
                    currNum++;
                date = mudRep.StartDate.Date;
            }
            if (count != '`')
                return currNum.ToString() + count.ToString();
            return currNum.ToString();
        }
        #endregion

        /// <summary>
        /// Stamp of DataManager.LastModification at which startDate was last computed; -1 forces a
        /// computation on first use.
        /// </summary>
        private int startDateLC = -1;
        /// <summary>
        /// Cached result of GetStartDate, valid only while startDateLC is not older than
        /// DataManager.LastModification.
        /// </summary>
        private DateTime startDate = DateTime.MinValue;

        #region public object GetStartDate()
        /// <summary>
        /// A deleted report returns its full EndDate, and the first report in the list starts at
        /// midnight of its EndDate day. Any other report reuses the cached value unless the data
        /// manager has changed since it was computed.
        /// </summary>
        [Calculator]
        public object GetStartDate()
        {
            if (Status == eObjectStatus.Deleted)
                return this.EndDate;

            if (this == this.List.First)
                return this.EndDate.Date;

            if (startDateLC < DataManager.LastModification)
            {
                // Index - 1 is valid here because the first report in the list has already
                // returned above.
                MudReport localPrevMr = this.List[this.Index - 1] as MudReport;
                // If the previous report ends on the same calendar day, this one starts one second
                // after that end, so a previous end of 12:00:00 gives 12:00:01. Otherwise it
                // starts at midnight of its own EndDate day.
                if (localPrevMr.EndDate.Date == EndDate.Date)
                    startDate = localPrevMr.EndDate.AddSeconds(1);
                else
                    startDate = EndDate.Date;
                startDateLC = DataManager.LastModification;
            }

            return startDate;
        }
        #endregion

        #region public object GetProgress()
        [Calculator]
        public object GetProgress()
        {
            // Drilled length for the report: hole depth in the report-time checkpoint minus the
            // depth computed by GetStartMD, so any failure in GetStartMD also stops this method.
            return DataAtReportTime.sHoleDepth - (double)GetStartMD();
        }
        #endregion

        #region public object GetStartMD()
        [Calculator]
        public object GetStartMD()
        {
            // Check is called on every link that the code below dereferences: the drilling
            // interval, its hole size and its well section.
            ObjectRSNotSpecifiedException.Check(DrillingIntervalLink);
            ObjectRSNotSpecifiedException.Check(DrillingInterval.HoleSizeLink);
            ObjectRSNotSpecifiedException.Check(DrillingInterval.WellSectionLink);
            // The depth starts at the rig's sRKB and is only ever raised through Math.Max, so the
            // result is never below that value.
            double result = AWD.Rig.sRKB;
            //if operation is being performed in scope of the section
            if (DrillingInterval.WellSection.ParentWellSection != null)
                result = Math.Max(DrillingInterval.WellSection.sTopMD, result);
            else if (AWD.Rig.IsFirstSectionConductor)
                result = Math.Max(AWD.Rig.RigFirstSection.sLength, result);

            //try to find hole deph of the previous report for the well section, having less max hole size
            for (int i = this.Index - 1; i >= 0; i--)
            {
                 // Only the nearest earlier report that passes the test is used, because of the
                 // break. An earlier report with a smaller hole diameter in the same section is
                 // skipped. Example: with sRKB 10, a child section topping at 500 m and a nearer
                 // report in the same section with a larger or equal diameter at 1200 m, the
                 // result is 1200.
                 MudReport mudRep = this.List[i] as MudReport;
                 if ((mudRep.DrillingInterval.WellSection == this.DrillingInterval.WellSection) &&
                     (mudRep.DrillingInterval.HoleSize.sDiameter >= this.DrillingInterval.HoleSize.sDiameter))
                 {
                     result = Math.Max(mudRep.DataAtReportTime.sHoleDepth, result);
                     break;
                 }
            }
            return result;
        }
        #endregion

        #region public object GetChemicalsCost()
        [Calculator]
        public object GetChemicalsCost()
        {
            // Sums Cost over every item from index 0 to Count - 1 of used chemicals and received
            // muds, then subtracts the same sum over returned muds.
            return UsedChemicals.SumDouble("Cost", 0, UsedChemicals.Count - 1, true, false) + 
                   RecievedMuds.SumDouble("Cost", 0, RecievedMuds.Count - 1, true, false) - 
                   ReturnedMuds.SumDouble("Cost", 0, ReturnedMuds.Count - 1, true, false); 
        }
        #endregion

        #region public object GetAdditionalCost()
        [Calculator]
        public object GetAdditionalCost()
        {
            // Sums Cost over the whole AdditionalCosts child list.
            return AdditionalCosts.SumDouble("Cost", 0, AdditionalCosts.Count - 1, true, false);
        }
        #endregion

        #region public object GetTotalCost()
        [Calculator]
        public object GetTotalCost()
        {
            // Calls the two calculator methods directly instead of reading the stored
            // ChemicalsCost and AdditionalCost attributes.
            return (double)GetChemicalsCost() + (double)GetAdditionalCost();
        }
        #endregion

        #region public object GetDaysOfWork()
        /// <summary>
        /// Counts working days from the start of the list up to and including this report. A day is
        /// counted whenever a report's EndDate date differs from that of the report before it.
        /// Example: end dates D1, D1, D2 with this report last gives 2.
        /// </summary>
        [Calculator]
        public object GetDaysOfWork()
        {
            int daysOfWork = 0;
            MudReport oldMR = null;
            foreach (MudReport MR in this.List)
            {
                if ((oldMR == null) || (oldMR.EndDate.Date != MR.EndDate.Date))
                    daysOfWork++;
                // The check comes after the increment, so this report's own day is included in the
                // count.
                if (MR == this) break;
                oldMR = MR;
            }
            return daysOfWork;
        }
        #endregion

        #region public object GetCumChemicalsCost()
        [Calculator]
        public object GetCumChemicalsCost()
        {
            // Running total of chemical costs from the first report through this one. Each earlier
            // report's cost is recomputed on every call, so the work grows with the report's
            // position in the list.
            double cum = 0;
            foreach (MudReport mr in this.List)
            {
                cum += (double)mr.GetChemicalsCost();
                if (mr == this) break;
            }
            return cum;
        }
        #endregion

        #region public object GetCumAdditionalCost()
        [Calculator]
        public object GetCumAdditionalCost()
        {
            // Same running total as GetCumChemicalsCost, applied to additional costs.
            double cum = 0;
            foreach (MudReport mr in this.List)
            {
                cum += (double)mr.GetAdditionalCost();
                if (mr == this) break;
            }
            return cum;
        }
        #endregion

        #region public object GetCumTotalCost()
        [Calculator]
        public object GetCumTotalCost()
        {
            // Same running total, using each report's GetTotalCost, so it equals the cumulative
            // chemicals cost plus the cumulative additional cost.
            double cum = 0;
            foreach (MudReport mr in this.List)
            {
                cum += (double)mr.GetTotalCost();
                if (mr == this) break;
            }
            return cum;
        }
        #endregion

        #region public DMObjectList Inventory
        public DMObjectList Inventory
        {
            get
            {
                return Childs("MudReport_Inventory");
            }
        }
        #endregion

        #region public DMObjectList Checkpoints
        public DMObjectList Checkpoints
        {
            get
            {
                return Childs("MudReport_Checkpoints");
            }
        }
        #endregion

        #region public DMObjectList ActivitySCUs
        [ChildsFieldOwner]
        public DMObjectList ActivitySCUs
        {
            get
            {
                return Childs("MudReport_ActivitySCUs");
            }
        }
        #endregion

        #region public DMObjectList WorkDurations
        public DMObjectList WorkDurations
        {
            get
            {
                return Childs("MudReport_WorkDurations");
            }
        }
        #endregion

        #region public DMObjectList MudOperations
        public DMObjectList MudOperations
        {
            get
            {
                return Childs("MudReport_MudActions");
            }
        }
        #endregion

        #region public DMObjectList RecievedProducts
        public DMObjectList RecievedProducts
        {
            get
            {
                return Childs("MudReport_RecievedProducts");
            }
        }
        #endregion

        #region public DMObjectList ReturnedProducts
        public DMObjectList ReturnedProducts
        {
            get
            {
                return Childs("MudReport_ReturnedProducts");
            }
        }
        #endregion

        #region public DMObjectList PitMudSpecs
        [ChildsFieldOwner]
        public DMObjectList PitMudSpecs
        {
            get
            {
                return Childs("MudReport_PitMudSpecs");
            }
        }
        #endregion

        #region public DataModel.CirculationSystem CirculationSystem
        /// <summary>
        /// Single-object child: the first item of the MudReport_CirculationData list cast to
        /// CirculationSystem, or null if there is none. The CalcDependsOn attributes tie it to that
        /// child's ME_Pressure and ME_Flow values.
        /// </summary>
        [AttributeStoreType(PersistentStoreType.Object)]
        [ChildsFieldOwner]
        [CalculatorValueCache]
        [CalcDependsOn("MudReport_CirculationData.ME_Pressure", CalcDependsOnAttribute.dependsWhere.here)]
        [CalcDependsOn("MudReport_CirculationData.ME_Flow", CalcDependsOnAttribute.dependsWhere.here)]
        public CirculationSystem CirculationSystem
        {
            get { return Childs("MudReport_CirculationData").First as CirculationSystem; }
        }
        #endregion

        #region public CirculationSystem CSTemp
        [AttributeStoreType(PersistentStoreType.Object)]
        public CirculationSystem CSTemp
        {
            // Separate single-object child held in its own MudReport_CirculationDataTemp list,
            // apart from CirculationSystem.
            get { return Childs("MudReport_CirculationDataTemp").First as CirculationSystem; }
        }
        #endregion

        #region public DataModel.VolumeAccounting DailyVolumeAccounting
        [ChildsFieldOwner]
        public VolumeAccounting DailyVolumeAccounting
        {
            get
            {
                return Childs("MudReport_DailyVA").First as VolumeAccounting;
            }
        }
        #endregion

        #region public DataModel.VolumeAccounting AccumulatedVolumeAccounting
        [ChildsFieldOwner]
        public VolumeAccounting AccumulatedVolumeAccounting
        {
            get
            {
                return Childs("MudReport_AccumulatedVA").First as VolumeAccounting;
            }
        }
        #endregion

        #region public Checkpoint DataAtReportTime (Type:Checkpoint)
        [ChildsFieldOwner]
        public Checkpoint DataAtReportTime
        {
            get
            {
                // Checkpoint that holds the state at report time. InternalFillNew copies it from
                // the previous report, and GetProgress and GetStartMD read its hole depth.
                return Childs("MudReport_DataAtReportTime").First as Checkpoint;
            }
        }
        #endregion

        #region DMObjectList UsedChemicals
        public DMObjectList UsedChemicals
        {
            get
            {
                return Childs("MudReport_UsedChemicals");
            }
        }
        #endregion

        #region DMObjectList RecievedMuds
        public DMObjectList RecievedMuds
        {
            get
            {
                return Childs("MudReport_ReceivedMuds");
            }
        }
        #endregion

        #region DMObjectList ReturnedMuds
        public DMObjectList ReturnedMuds
        {
            get
            {
                return Childs("MudReport_ReturnedMuds");
            }
        }
        #endregion

        #region DMObjectList AdditionalCosts
        public DMObjectList AdditionalCosts
        {
            get
            {
                return Childs("MudReport_AdditionalCost");
            }
        }
        #endregion

        #region public DataModel.ActualInterval DrillingInterval
        [AttributeStoreType(PersistentStoreType.Object)]
        public ActualInterval DrillingInterval
        {
            // Resolves the MR_DrillingInterval link. The as cast gives null when the link holds no
            // ActualInterval.
            get { return DrillingIntervalLink.Object as ActualInterval; }
            set { DrillingIntervalLink.Object = value; }
        }
        #endregion

        #region public DataModel.DataLink DrillingIntervalLink
        public DMLink DrillingIntervalLink
        {
            get
            {
                return GetLink("MR_DrillingInterval");
            }
        }
        #endregion

        #region public DataModel.DataLink MudEngineer
        public DMLink MudEngineerLink
        {
            get
            {
                return GetLink("MR_MudEngineer");
            }
        }

        [RealisationDepends_OLD("MudEngineerLink")]
        public Employee MudEngineer
        {
            get { return MudEngineerLink.Object as Employee; }
            set { MudEngineerLink.Object = value; }
        }
        #endregion

        #region public DataModel.DataLink SndMudEngineer
        public DMLink SndMudEngineerLink
        {
            get
            {
                return GetLink("MR_SndMudEngineer");
            }
        }
        [RealisationDepends_OLD("SndMudEngineerLink")]
        public Employee SndMudEngineer
        {
            get { return SndMudEngineerLink.Object as Employee; }
            set { SndMudEngineerLink.Object = value; }
        }
        #endregion

        #region public DataModel.DataLink TechnicalRepresentative
        public DMLink TechnicalRepresentativeLink
        {
            get
            {
                return GetLink("MR_TechRepresentative");
            }
        }

        [RealisationDepends_OLD("TechnicalRepresentativeLink")]
        public Employee TechnicalRepresentative
        {
            get { return TechnicalRepresentativeLink.Object as Employee; }
            set { TechnicalRepresentativeLink.Object = value; }
        }
        #endregion

        #region public DataModel.AWD AWD
        [RealisationFunction(DMRealisationFunctionType.ParentObject)]
        [RealisationDepends_OLD("AWD.Rig.HighTemperature", "AWD.Rig.HighTemperature")]
        public AWD AWD
        {
            // The report's owner, so reports are children of an AWD; GetStartMD reaches the rig
            // through it.
            get { return Owner as AWD; }
        }
        #endregion

        #region public DataModel.WellSection WellSection
        [AttributeStoreType(PersistentStoreType.Object)]
        [ContainerReference("PathFromMember", "DrillingInterval")]
        [ContainerReference("PathFromMember", "DrillingInterval.Diameter")]
        [ContainerReference("PathFromMember", "DrillingInterval.Length")]
        [ContainerReference("PathFromMember", "DrillingInterval.HoleSize")]
        [ContainerReference("PathFromMember", "DrillingInterval.FluidBase")]
        public WellSection WellSection
        {
            get
            {
                // Null-safe path to the well section, returning null when no drilling interval is
                // linked.
                if (DrillingInterval == null)
                    return null;
                return DrillingInterval.WellSection;
            }
        }
        #endregion

        #region public Double Washout
        [Calculator]
        public double sWashout
        {
            get { return (double)GetDouble("Washout", true); }
        }
        #endregion

        #region public System.Nullable<double> Progress
        /// <summary>
        /// sProgress and mProgress read the same Progress attribute and differ only in the flag
        /// passed to GetDouble; sStartMD and StartMD below follow the same pattern.
        /// </summary>
        [Calculator]
        [MeasureType(MetaMeasureType.Length)]
        public double? sProgress
        {
            get
            {
                return GetDouble("Progress", true);
            }
        }
        #endregion

        #region public System.Nullable<double> MProgress
        [MeasureType(MetaMeasureType.Length)]
        [Calculator]
        public double? mProgress
        {
            get
            {
                return GetDouble("Progress", false);
            }
        }
        #endregion

        #region public System.Nullable<double> StartMD
        [MeasureType(MetaMeasureType.Length)]
        [Calculator]
        public double? sStartMD
        {
            get
            {
                return GetDouble("StartMD", true);
            }
        }
        #endregion

        #region public double StartMD
        [MeasureType(MetaMeasureType.Length)]
        [Calculator]
        public double? StartMD
        {
            get
            {
                return GetDouble("StartMD", false);
            }
        }
        #endregion

        #region public System.DateTime EndDate
        public DateTime EndDate
        {
            get { return (DateTime)GetValue("EndDate"); }
            set { SetValue("EndDate", value); }
        }
        #endregion

        #region public DateTime StartDate
        public DateTime StartDate
        {
            get { return (DateTime)GetValue("StartDate"); }
            set { SetValue("StartDate", value); }
        }
        #endregion

        #region public int DaysOfWork
        [MeasureType(MetaMeasureType.Time_Day)]
        [Calculator]
        public int DaysOfWork
        {
            get { return (int)GetInt32("DaysOfWork", true); }
        }
        #endregion

        #region public double TotalCost
        [MeasureType(MetaMeasureType.Money)]
        [Calculator]
        public double TotalCost { get { return (double)GetDouble("TotalCost", true); } }
        #endregion

        #region public double ChemicalsCost
        [MeasureType(MetaMeasureType.Money)]
        [Calculator]
        public double ChemicalsCost { get { return (double)GetDouble("ChemicalsCost", true); } }
        #endregion

        #region public double AdditionalCost
        [MeasureType(MetaMeasureType.Money)]
        [Calculator]
        public double AdditionalCost { get { return (double)GetDouble("AdditionalCost", true); } }
        #endregion

        #region public double CumTotalCost
        [MeasureType(MetaMeasureType.Money)]
        [Calculator]
        public double CumTotalCost { get { return (double)GetDouble("CumTotalCost", true); } }
        #endregion

        #region public TimeSpan TimeInterval
        public TimeSpan TimeInterval
        {
            get 
            { 
                // Raw tick difference, which is negative when StartDate is after EndDate.
                return new TimeSpan(EndDate.Ticks - StartDate.Ticks); 
            }
        }
        #endregion

        #region public string OperatorReps
        [Stored(PersistentStoreType.ObjectAttribute)]
        public string OperatorReps
        {
            get { return GetAsString("OperatorReps"); }
            set { SetValue("OperatorReps", value); }
        }
        #endregion

        #region public string ContractorReps
        [Stored(PersistentStoreType.ObjectAttribute)]
        public string ContractorReps
        {
            get { return GetAsString("ContractorReps"); }
            set { SetValue("ContractorReps", value); }
        }
        #endregion

        public string Description
        {
            get
            {
                // Layout: number, date and time range, then section/diameter(unit)/fluid
                // base/fluid type, then the Progress caption and its value.
                string aFormat = "#{0}     {1}     {2}/{3}({4})/{5}/{6}     {7}: {8} ";
                return String.Format(aFormat,
                    Number,
                    DateAsString,
                    DrillingInterval != null && DrillingInterval.WellSection != null ? DrillingInterval.WellSection.Name : "...",
                    DrillingInterval != null && DrillingInterval.HoleSize != null ?  DrillingInterval.HoleSize.Diameter.ToString() : "...",
                    DrillingInterval != null && DrillingInterval.HoleSize != null ? DrillingInterval.HoleSize.Descriptor.Attributes["Diameter"].GetMeasureUnit(DataManager).Abbreviaty : "...",
                    DrillingInterval != null && DrillingInterval.FluidBase != null ? DrillingInterval.FluidBase.Name : "...",
                    DrillingInterval != null && DrillingInterval.FluidType != null ? DrillingInterval.FluidType.Name : "...", 
                    DataManager.DataSource.Connected ?  Descriptor.Attributes["Progress"].GetNameWithMU(DataManager) : "...",
                    mProgress != null ? (double)mProgress : 0 );
            }
        }

        public string DateAsString
        {
            get
            {
                // Start date in short date form followed by the bracketed time range, for example
                // "(08:00:00 - 23:59:59)" in a culture with that long time format.
                return String.Format("{0} {1}", StartDate.Date.ToShortDateString(), TimeIntervalAsString("(", ")", "-"));
            }
        }

        /// <summary>
        /// A report that spans past midnight shows "24:00:00" as its end, and a report that starts
        /// and ends on one day shows both times. When the start day is after the end day the result
        /// is the brackets around "undefined", such as "(undefined)".
        /// </summary>
        public string TimeIntervalAsString(string oB, string cB, string separator)
        {
            if (StartDate.Date < EndDate.Date)
                return String.Format("{0}{3} {2} {4}{1}", oB, cB, separator, StartDate.ToLongTimeString(), "24:00:00");
            if (StartDate.Date == EndDate.Date)
                return String.Format("{0}{3} {2} {4}{1}", oB, cB, separator, StartDate.ToLongTimeString(), EndDate.ToLongTimeString());
            return String.Format("{0}{2}{1}", oB, cB, "undefined");
        }

        public MudReport(DMObjectList aList)
            : base(aList)
        { }

        protected override void InternalFillNew()
        {
            // The new report is already in the list, so a count of 1 means it is the first report;
            // it then ends today at 23:59:59.
            if (List.Count == 1)
            {
                EndDate = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            }
            else
            {
                // List[Count - 2] is the report just before the new one at the end of the list. A
                // previous end of exactly 23:59:59 moves forward one day. Any other end time, such
                // as 18:00:00, gives 23:59:59 on the day after the previous end's date.
                DateTime endDate = (List[List.Count - 2] as MudReport).EndDate;
                if (endDate.TimeOfDay == new TimeSpan(23,59,59))
                    EndDate = endDate.AddDays(1);
                else
                    EndDate = endDate.Date.AddDays(1).AddSeconds(-1); 
            }

            //Copy info from the previous report
            if (List.Count > 1)
            {
                MudReport PrevReport = List[List.Count - 2] as MudReport;

                DrillingInterval = PrevReport.DrillingInterval;
                OperatorReps = PrevReport.OperatorReps;
                ContractorReps = PrevReport.ContractorReps;
                MudEngineer = PrevReport.MudEngineer;
                SndMudEngineer = PrevReport.SndMudEngineer;
                TechnicalRepresentative = PrevReport.TechnicalRepresentative;

                // The previous report's pit specs, report-time data and activity rows are copied
                // into this report's own child lists.
                PrevReport.PitMudSpecs.CopyTo(this.PitMudSpecs);
                PrevReport.DataAtReportTime.CopyTo(DataAtReportTime);
                // The killsheet copied with the report-time data is deleted, so a new report does
                // not carry the previous report's killsheet.
                if (DataAtReportTime.Killsheet != null)
                    DataAtReportTime.Killsheet.Delete();
                PrevReport.ActivitySCUs.CopyTo(this.ActivitySCUs);
            }
        } 

        protected override void InternalFillNewChild(DMObject aChild)
        {
            // Only checkpoints added to the MudReport_Checkpoints list are set up here; any other
            // child is left as is.
            if ((aChild is Checkpoint) && (aChild.List.Descriptor.Code.Equals("MudReport_Checkpoints")))
            {
                Checkpoint SP = aChild as Checkpoint;

                if (SP.Index == 0)
                {
                    // The first checkpoint of a report takes its depth from GetStartMD when the
                    // report is the first one or when its drilling interval differs from the
                    // previous report's. Otherwise it copies the report-time data.
                    if (SP.MudReport.Index == 0 ||
                        SP.MudReport.DrillingIntervalLink.ObjectID != (SP.MudReport.List[SP.MudReport.Index-1] as MudReport).DrillingIntervalLink.ObjectID)
                    {
                        // Any exception from GetStartMD, such as an unset link, is swallowed, and
                        // the hole depth is then left unset.
                        try { SP.sHoleDepth = (double)SP.MudReport.GetStartMD(); } catch {}
                    }
                    else
                        SP.MudReport.DataAtReportTime.CopyTo(SP, true);
                }
                else
                    SP.List[SP.Index - 1].CopyTo(SP);

                // Base time is the report's start time when it starts and ends on the same day,
                // and midnight otherwise. It is raised to the previous checkpoint's time if that
                // is later, and then one second is added. The TimeSpan constructor carries 59 + 1
                // seconds into the minutes, while days and milliseconds are dropped.
                TimeSpan newTime = SP.MudReport.StartDate.Date == SP.MudReport.EndDate.Date ?
                    SP.MudReport.StartDate.TimeOfDay : TimeSpan.Zero;
                if ((SP.Index > 0) && ((SP.List[SP.Index - 1] as Checkpoint).Time > newTime))
                    newTime = (SP.List[SP.Index - 1] as Checkpoint).Time;
                newTime = new TimeSpan(newTime.Hours, newTime.Minutes, newTime.Seconds + 1);
                
                // trying to take the time of a checkpoint of the report of the previous day
                MudReport prevMR = SP.MudReport;
                // Walks back to the nearest report whose EndDate falls on another day. If there is
                // none, prevMR stays this report's own MudReport.
                for (int i = prevMR.Index - 1; i >= 0; i--)
                    if ((prevMR.List[i] as MudReport).EndDate.Date != prevMR.EndDate.Date)
                    {
                        prevMR = (prevMR.List[i] as MudReport);
                        break;
                    }
                if (prevMR != SP.MudReport && prevMR.Checkpoints.Count > 0)
                {
                    // Takes the first checkpoint time of that earlier report that lies after the
                    // computed time and before this report's end time of day, so the new
                    // checkpoint lines up with that earlier report's times.
                    foreach (Checkpoint cp in prevMR.Checkpoints)
                    {
                        if (cp.Time > newTime)
                            if (cp.Time < SP.MudReport.EndDate.TimeOfDay)
                            {
                                newTime = cp.Time;
                                break;
                            }
                    }
                }
                else if (DateTime.Now < prevMR.EndDate)
                {
                    // When there is no earlier-day report with checkpoints and that report has not
                    // ended yet, the current time of day is used if it is later.
                    if (DateTime.Now.TimeOfDay > newTime)
                        newTime = DateTime.Now.TimeOfDay;
                }
                SP.Time = newTime;

                // Makes sure the checkpoint has a mud properties child, then adds the
                // solids-analysis child for oil-based fluid or the WB detail child for water-based
                // fluid, each only if it is missing.
                if (SP.MudProperties == null)
                    SP.Childs("Checkpoint_MudProperties").New();
                if (DrillingInterval != null && DrillingInterval.FluidBase != null)
                {
                    if (DrillingInterval.FluidBase.ID == DMConstants.fbt_Oil &&
                        SP.MudProperties.Childs("MudProperties_SolidsAnalysisOBM").First == null)
                        SP.MudProperties.Childs("MudProperties_SolidsAnalysisOBM").New();
                    else if (DrillingInterval.FluidBase.ID == DMConstants.fbt_Water &&
                        SP.MudProperties.Childs("MudProperties_WBDetail").First == null)
                        SP.MudProperties.Childs("MudProperties_WBDetail").New();
                }
            }
        }

        public override object CalculateSource(Kernel.Description.Attribute aAttribute, object aValue)
        {
            object result = base.CalculateSource(aAttribute, aValue);
            // For StartDate, the value is rebuilt from whole seconds, which drops sub-second ticks
            // and leaves the DateTime's Kind as Unspecified.
            if (aAttribute.Code.Equals("StartDate") && (result is DateTime))
            {
                DateTime res = (DateTime)result;
                result = new DateTime(res.Date.Year, res.Date.Month, res.Date.Day, res.TimeOfDay.Hours, res.TimeOfDay.Minutes, res.TimeOfDay.Seconds);
            }
            return result;
        }

        protected override void CopyComplite(DMObject aSource)
        {
            // After a copy, if another object has the same key, this report's EndDate is moved to
            // one day after the end of the list's last report.
            if (FindWithSameKey() != null)
               EndDate = (List.Last as MudReport).EndDate.AddDays(1); 
        }

        public MudProperties GetLastMP()
        {
            // Prefers the report-time mud properties, then the last checkpoint that has mud
            // properties, and returns null when neither exists.
            if (DataAtReportTime.MudProperties != null)
                return DataAtReportTime.MudProperties;
            else
            {
                Checkpoint cp = Checkpoints.Cast<Checkpoint>().LastOrDefault(t => t.MudProperties != null);
                if (cp != null)
                    return cp.MudProperties;
            }
            return null;
        }

        #region IPriceOnDate Members
        public DateTime PriceDate
        {
            get 
            {
                // Only the date part of EndDate is used, so the time of day has no effect on the
                // price date.
                return EndDate.Date;
            }
        }
        #endregion


        /// <summary>
        /// Returns the attribute for the aIndex-th distinct name in order of first appearance.
        /// Example: names A, B, A, C with aIndex 2 give the first attribute named C, and aIndex 3
        /// gives null. Names are kept distinct case-sensitively here, but Find matches names
        /// without regard to case. A negative aIndex passes the count test and then throws when the
        /// list is indexed.
        /// </summary>
        public OptionalAttribute GetOptionalAttribute(MudProperties aMP, int aIndex)
        {
            List<string> purenames = new List<string>();
            //two strings, representing the attribute index.
            foreach (OptionalAttribute oaelem in aMP.OptionalAttributes)
            {
                if (purenames.IndexOf(oaelem.Name) == -1)
                    purenames.Add(oaelem.Name);
            }
            if (purenames.Count <= aIndex)
                return null;
            return OptionalAttribute.Find(aMP.OptionalAttributes, purenames[aIndex]);
        }
    }
}
