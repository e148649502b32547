/*
 * Records one time-stamped snapshot of a mud report (time, hole and bit depth, flow rate, ROP) and
 * derives drilling hydraulics from it: pressure loss per circuit part, bit hydraulics, ECD and
 * hole direction. Through IWellConstructionOwner it feeds a calculation-library well construction
 * with pipe sections from the current rig activity, surface lines from the rig, lithology and
 * survey points. Through the two calculator interfaces it then fills each section's PLData and
 * HCData from the mud properties and pump modes. The Get* methods sum and compare those
 * per-section results. Most depth-based members first check that the owning report's drilling
 * interval and well section links are set, and throw otherwise.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Kernel;
using Kernel.Data;
using Kernel.Description;
using CalcLibrary;
using CalcLibrary.Hydraulic;
using CalcLibrary.HoleCleaning;
using CalcLibrary.WellDesign;
using DataModel.Links;
using DataModel;

namespace DataModel
{
    [RealisationOf("Checkpoint")]
    public class Checkpoint : DMObject,IWellConstructionOwner,IPressureLossCalculator,IHoleCleaningCalculator
    {
        public Checkpoint(DMObjectList aList)
            : base(aList)
        {
        }

        public double GetFlowRate()
        {
            // This is the same pump-mode rate that Execute uses for non-riser sections (flag
            // false). The hydraulic getters below use the stored sFlowRate attribute instead.
            return PumpMode.GetFR(this.PumpsModes, false);
        }
        public double GetSPPressure() // only surface pressure on pumps
        {
            // Booster pumps are left out, and with no pump modes the result is 0.
            double Result = 0;
            foreach (PumpMode PM in this.PumpsModes)
            {
                if (!PM.Booster)
                    Result = Result + PM.sPressure;
            }

            return Result;
        }
        public object GetHoleTVD()
        {
            // Both checks throw unless the link is set, so the chained property reads below never
            // meet an empty interval or section.
            ObjectRSNotSpecifiedException.Check(this.MudReport, "MR_DrillingInterval");
            ObjectRSNotSpecifiedException.Check(this.MudReport.DrillingInterval.WellSectionLink);

            // Converts measured hole depth to true vertical depth through the section's survey.
            // GetBitTVD does the same for bit depth.
            return this.MudReport.DrillingInterval.WellSection.GetTVD(this.sHoleDepth, true);
        }

        public object GetBitTVD()
        {
            ObjectRSNotSpecifiedException.Check(this.MudReport, "MR_DrillingInterval");
            ObjectRSNotSpecifiedException.Check(this.MudReport.DrillingInterval.WellSectionLink);

            return this.MudReport.DrillingInterval.WellSection.GetTVD(this.sBitDepth, true);
        }

        public object GetTotalPressureLoss()
        {
            // The unboxing casts hold because each part getter returns a boxed double and never
            // null; missing data counts as 0. Example: 300 surface + 900 string + 500 annulus +
            // 600 bit + 0 equipment = 2300.
            return (double)this.GetSEPressureLoss() +
                  (double)this.GetDSPressureLoss() +
                  (double)this.GetASPressureLoss() +
                  (double)this.GetBitPressureLoss() +
                   this.sDEqPressureLoss;
        }
        public object GetSEPressureLoss()
        {
            // A null result, meaning no data, becomes 0 so the total can still add it.
            double? Result = PLData.PressureLoss(this.WellConstruction.SurfaceEquipment,"SS_PLData");

            return Result.HasValue? Result.Value : 0;
        }
        public object GetDSPressureLoss()
        {
            double? Result = PLData.PressureLoss(this.WellConstruction.PipeSections, "PS_PLData");

            return Result.HasValue ? Result.Value : 0;
        }
        public object GetASPressureLoss()
        {
            double? Result = PLData.PressureLoss(this.WellConstruction.AnnularSections,"AS_PLData");

            return Result.HasValue ? Result.Value : 0;
        }
        public object GetBitPressureLoss()
        {
            RigActivity RAObj = this.CurrentActivity;

            // Bit loss counts only when there are mud properties, a bit run and a positive TFA.
            // Otherwise it is 0, which keeps the totals and power ratios defined.
            if (this.MudProperties != null && RAObj != null && RAObj.BitRun != null && RAObj.BitRun.Bit.sTFA > 0)
                return CalcLibrary.Hydraulic.Calculator.Bit.PressureLoss(RAObj.BitRun.Bit.sTFA, this.sFlowRate, this.MudProperties.MudWeight);
            else
                return 0d;

        }
        public object GetPercentageOnBit()
        {
            // Returns null, not 0, when the total is zero or negative. Example: 600 bit out of
            // 2300 total gives about 26.1.
            if ((double)this.GetTotalPressureLoss() > 0)
                return (double)this.GetBitPressureLoss() / (double)this.GetTotalPressureLoss() * 100;
            else
                return null;
        }
        public object GetNozzlesVelocity()
        {
            RigActivity RAObj = this.CurrentActivity;

            if (RAObj != null && RAObj.BitRun != null)
            {
                // A zero TFA throws here, whereas GetBitPressureLoss returns 0 for the same case.
                if (RAObj.BitRun.Bit.sTFA == 0) throw new ObjectCustomException(RAObj.BitRun, "TFA of current run eqaul 0.0");

                // TFA is scaled by 1/1,000,000 for this call, and the velocity by 1/60 afterwards.
                // GetImpactForce passes TFA unscaled.
                return CalcLibrary.Hydraulic.Calculator.GetVelocity(this.sFlowRate, RAObj.BitRun.Bit.sTFA / 1000000) / 60;
            }
            else
                return null;
        }
        public object GetImpactForce()
        {
            RigActivity RAObj = this.CurrentActivity;
            // This also needs mud properties for the mud weight; if any piece is missing the
            // result is null.
            if (RAObj != null && RAObj.BitRun != null && this.MudProperties != null)
            {
                if (RAObj.BitRun.Bit.sTFA == 0) throw new ObjectCustomException(RAObj.BitRun, "TFA of current run eqaul 0.0");

                return CalcLibrary.Hydraulic.Calculator.Bit.JetImpactForce(this.sFlowRate, this.MudProperties.MudWeight, RAObj.BitRun.Bit.sTFA);
            }
            else
                return null;
        }
        public object GetBitHP()
        {
            // Uses the stored flow rate and the bit loss. When the bit loss is 0 the library
            // receives a zero pressure.
            return CalcLibrary.Hydraulic.Calculator.GetHydraulicPower(this.sFlowRate, (double)this.GetBitPressureLoss());
        }
        public object GetSystemHP()
        {
            return CalcLibrary.Hydraulic.Calculator.GetHydraulicPower(this.sFlowRate, (double)this.GetTotalPressureLoss());
        }
        public object GetHPBitPercentage()
        {
            // Returns 0 rather than null when system power is not positive, unlike
            // GetPercentageOnBit.
            if ((double)this.GetSystemHP() > 0)
                return (double)this.GetBitHP() / (double)this.GetSystemHP() * 100;
            else
                return 0d;
        }
        public object GetBitHPPA()
        {
            ObjectRSNotSpecifiedException.Check(this.MudReport.DrillingIntervalLink);
            ObjectRSNotSpecifiedException.Check(this.MudReport.DrillingInterval.HoleSizeLink);
            // Checks the hole size's Diameter against the bound 0 before it becomes the divisor.
            // The diameter is divided by 1000 before the disk area is taken.
            ObjectValueOutOfBoundsException.Check(this.MudReport.DrillingInterval.HoleSize, "Diameter", 0d);

            return (double)this.GetBitHP() / CalcLibrary.Area.Disk(this.MudReport.DrillingInterval.HoleSize.sDiameter / 1000);
        }
        public object GetBottomECD()
        {
            // The last section in list order is treated as the bottom one; with no annular
            // sections the result is null.
            if (this.WellConstruction.AnnularSections.Last != null)
            {
                AnnularSection LastAS = this.WellConstruction.AnnularSections.Last as AnnularSection;
                return LastAS.sECD;
            }
            else
                return null;
        }
        /// <summary>
        /// Keeps the last cased (not open-hole) annular section in list order, so the deepest one
        /// found wins; null if none.
        /// </summary>
        public object GetShoeECD()
        {
            object Result=null;
            foreach (AnnularSection AS in this.WellConstruction.AnnularSections)
            {
                if (AS.HoleType != (byte)AS_HoleType.OpenHole)
                    Result = AS.sECD;
            }
            return Result;
        }
        public object GetAngle()
        {
            // Reads the owner cast to MudReport, the same object the MudReport property returns.
            ObjectRSNotSpecifiedException.Check((this.Owner as MudReport).DrillingIntervalLink);
            ObjectRSNotSpecifiedException.Check((this.Owner as MudReport).DrillingInterval.WellSectionLink);

            // The survey point is seeded with only the hole depth. CalcIntermediatePoint fills its
            // angle and azimuth from the section's own deviations, without the parent-section
            // points that FillProfile adds.
            CalcLibrary.WellSurvey.Survey S = new CalcLibrary.WellSurvey.Survey();
            S.Depth = this.sHoleDepth;

            CalcLibrary.WellSurvey.Calculator.CalcIntermediatePoint((this.Owner as MudReport).DrillingInterval.WellSection.Deviations, S);
            
            return S.Angle;
        }
        public object GetAzimuth()
        {
            ObjectRSNotSpecifiedException.Check((this.Owner as MudReport).DrillingIntervalLink);
            ObjectRSNotSpecifiedException.Check((this.Owner as MudReport).DrillingInterval.WellSectionLink);

            // Same interpolation as GetAngle; only the returned field differs.
            CalcLibrary.WellSurvey.Survey S = new CalcLibrary.WellSurvey.Survey();
            S.Depth = this.sHoleDepth;

            CalcLibrary.WellSurvey.Calculator.CalcIntermediatePoint((this.Owner as MudReport).DrillingInterval.WellSection.Deviations, S);

            return S.Azimuth;
        }
        public Killsheet Killsheet
        {
            get
            {
                // Returns the first child or null. AddKillsheet keeps this list at one entry at
                // most.
                return this.Childs("Checkpoint_Killsheet").First as Killsheet;
            }
        }
        public DMObjectList PumpsModes
        {
            get
            {
                return this.Childs("Checkpoint_PumpsModes");
            }
        }
        public MudProperties MudProperties
        {
            get
            {
                return this.Childs("Checkpoint_MudProperties").First as MudProperties;
            }
        }
        public WellConstruction WellConstruction
        {
            get
            {
                return this.Childs("Checkpoint_WellConstruction").First as WellConstruction;
            }
        }
        public AWD AWD
        {
            get
            {
                // The null check is made here, but FillWCDetails, FillSurfaceEquipment, RKB and
                // SeaDepth read this.AWD without one.
                if (this.MudReport == null)
                    return null;
                else
                    return this.MudReport.AWD ;
            }
        }
        public MudReport MudReport
        {
            get
            {
                return this.Owner as MudReport;
            }
        }
        public TimeSpan Time
        {
            get
            {
                // The unboxing cast throws when the stored Time value is null.
                return (TimeSpan)this.GetValue("Time", false);
            }
            set
            {
                this.SetValue("Time", value);
            }
        }
		public double HoleDepth
		{
			get
			{
				// Reads with the flag false, while sHoleDepth reads the same attribute with true.
				// In every double property here, .Value throws InvalidOperationException when the
				// attribute is empty.
				return this.GetDouble("HoleDepth", false).Value;
			}
		}
        public double HoleTVD
        {
            get
            {
                return this.GetDouble("HoleTVD", false).Value;
            }
        }
        public double sHoleDepth
        {
            get
            {
                return this.GetDouble("HoleDepth", true).Value;
            }
            set
            {
                this.SetValue("HoleDepth", value, true);
            }
        }
        public double sBitDepth
        {
            get
            {
                return this.GetDouble("BitDepth", true).Value;
            }
            set
            {
                this.SetValue("BitDepth", value, true);
            }
        }
        public double sFlowRate
        {
            get
            {
                return this.GetDouble("FlowRate", true).Value;
            }
            set
            {
                this.SetValue("FlowRate", value, true);
            }
        }
        public double sROP
        {
            get
            {
                return this.GetDouble("ROP", true).Value;
            }
            set
            {
                this.SetValue("ROP", value, true);
            }
        }
        public double sDEqPressureLoss
        {
            get
            {
                return this.GetDouble("DEqPressureLoss", true).Value;
            }
            set
            {
                this.SetValue("DEqPressureLoss", value, true);
            }
        }
        public RigActivity CurrentActivity
        {
            get
            {
                return this.GetLink("Checkpoint_CurrentRA").Object as RigActivity;
            }
		}
        #region Source values
        public override object GetSourceValue(int aIndex, bool aCatchError)
        {
            // In the report-time list, attribute 0 takes its source from the report's end time of
            // day, so that checkpoint sits at report close.
            if (aIndex == 0 && this.List.Descriptor.Code.Equals("MudReport_DataAtReportTime"))
            {
                return MudReport.EndDate.TimeOfDay;
            } 
                else

            if (this.Descriptor.Attributes[aIndex].Code.Equals("BitDepth"))
                if (CurrentActivity != null)
                    return Math.Min((double)base.GetSourceValue(aIndex, aCatchError), this.sHoleDepth);
                else
                    return 0.0;
            else
                return base.GetSourceValue(aIndex, aCatchError);
        }

        public override object CalculateSource(Kernel.Description.Attribute aAttribute, object aValue)
        {
            object result = base.CalculateSource(aAttribute, aValue);
            // Time is cut down to hours, minutes and seconds, dropping whole days and fractions:
            // 1.02:03:04.5 becomes 02:03:04.
            if (aAttribute.Code.Equals("Time") && result is TimeSpan)
            {
                TimeSpan ts = (TimeSpan)result;
                result=new TimeSpan(ts.Hours, ts.Minutes, ts.Seconds);
            }
            return result;
        }
        #endregion

        public DateTime FullTime
        {
            get
            {
                // Takes the date part of the report start and adds Time. A Time earlier than the
                // start's time of day still lands on the start day, not the next one.
                return MudReport.StartDate.Date.Add(Time);
            }
        }

        protected override void CopyComplite(DMObject aSource)
        {
            // The copy is placed one second after the list's last checkpoint, which keeps Time
            // under a day. From 23:59:59 on, the copied time is kept unchanged.
            if ((this.List.Last as Checkpoint).Time < new TimeSpan(23, 59, 59))
                this.Time = (this.List.Last as Checkpoint).Time + new TimeSpan(0, 0, 1);
        }
        #region MundReportExt
        public void AddKillsheet()
        {
            if (this.Killsheet == null)
                this.Childs("Checkpoint_Killsheet").New();
        }
        public void RemoveKillsheet()
        {
            if (this.Killsheet != null)
                this.Killsheet.Delete();
        }
        #endregion
        #region IWellConstructionOwner
        public void FillWCDetails(CalcLibrary.WellDesign.WellConstruction aWC)
        {
            // Every checkpoint other than the report-time one must be strictly earlier than it.
            if (this != MudReport.DataAtReportTime && this.Time >= MudReport.DataAtReportTime.Time)
                throw new ObjectCustomException(this, "Time must be early then Mud report close time");

            ObjectRSNotSpecifiedException.Check(this.MudReport.DrillingIntervalLink);
            ObjectRSNotSpecifiedException.Check(this.MudReport.DrillingInterval.WellSectionLink);

            // The rig's well detail is built at FullTime, so the time check above bounds what gets
            // filled.
            this.AWD.FillWCDetail(aWC, this.MudReport.DrillingInterval.WellSection, this.FullTime, true);
        }

        public void FillPipeSections(DMCalcObjectList aList)
        {
            // Pipe reaches the shallower of bit depth and hole depth; at zero or below, no section
            // is added.
            double BottomLine = Math.Min(this.sBitDepth, this.sHoleDepth);

            if (BottomLine <= 0) return;

            RigActivity CA = this.CurrentActivity;
            if (CA != null)
            {
                if (CA.BitRun != null)
                {
                    // Drill string sections are read down to the bottom line, and any shortfall is
                    // added to the first section's length. Example: with bottom 3000 and sections
                    // totalling 2950, the first section grows by 50.
                    PipesSection.ReadData(CA.BitRun.DrillString.PipeSections, aList, BottomLine);

                    double s = BottomLine - aList.SumDouble("Length", true);
                    if (s > 0 && aList.First != null) (aList.First as PipesSection).sLength += s;
                }

                if (CA.RunCasing != null)
                {
                    // Casing is added only while the run is neither cemented nor finished at this
                    // checkpoint's FullTime.
                    bool Cemented = CA.RunCasing.CementingStartDate.HasValue && CA.RunCasing.CementingStartDate.Value <= this.FullTime;
                    bool Finished = CA.EndDate.HasValue && CA.EndDate.Value <= this.FullTime;

                    if (!Cemented && !Finished)
                    {
                        PipesSection.ReadData(CA.RunCasing.CasingString.PipesSections, aList, BottomLine);
                        // The setting pipe fills the depth the casing does not cover. Example:
                        // bottom 3000 and casing 1800 leave 1200 for the setting pipe.
                        BottomLine -= CA.RunCasing.CasingString.sLength;

                        if (BottomLine > 0)
                        {
                            // When a casing top MD is set, the setting pipe length must equal it
                            // exactly, or this throws.
                            if (CA.RunCasing.CasingString.sMDTop > 0 && CA.RunCasing.SettingPipe.sLength != CA.RunCasing.CasingString.sMDTop)
                                throw new ObjectCustomException(CA.RunCasing, "Setting Pipe Length must be equal Casing String Top MD");

                            PipesSection.ReadData(CA.RunCasing.SettingPipe.PipeSections, aList, BottomLine);
                        }
                    }
                }

                if (CA.CementPlug != null)
                {
                    // Uses the bottom line as already reduced by any casing, and stops at the
                    // plug's top MD.
                    PipesSection.ReadData(CA.CementPlug.PipesSections, aList, Math.Min(BottomLine, CA.CementPlug.sTopMD));
                }
            }
        }

        public void FillSurfaceEquipment(DMCalcObjectList aList)
        {
            RSE RSEObj = this.AWD.Rig.RSE;

            // Adds four surface sections from the rig's RSE in this order: stand pipe, hose,
            // swivel, kelly.
            SurfaceSection.Add(aList, (int)SE.StandPipe, RSEObj.sStandPipeID, RSEObj.sStandPipeLength);
            SurfaceSection.Add(aList, (int)SE.Hose, RSEObj.sHoseID, RSEObj.sHoseLength);
            SurfaceSection.Add(aList, (int)SE.Swivel, RSEObj.sSwivelID, RSEObj.sSwivelLength);
            SurfaceSection.Add(aList, (int)SE.Kelly, RSEObj.sKellyID, RSEObj.sKellyLength);
        }

        public double GetTVD(double aDepth)
        {
            ObjectRSNotSpecifiedException.Check(this.MudReport.DrillingIntervalLink);
            ObjectRSNotSpecifiedException.Check(this.MudReport.DrillingInterval.WellSectionLink);

            // Same conversion as GetHoleTVD, but for any depth and returned as a double.
            return this.MudReport.DrillingInterval.WellSection.GetTVD(aDepth, true);
        }

        public double OpenHoleWashout { get { return this.MudReport.sWashout; }}

        public double RKB { get { return this.AWD.Rig.sRKB; } }

        public double SeaDepth { get { return this.AWD.Rig.sWaterDepth; } }

        public void FillLithology(DMCalcObjectList aList)
        {
            ObjectRSNotSpecifiedException.Check(this.MudReport.DrillingIntervalLink);
            ObjectRSNotSpecifiedException.Check(this.MudReport.DrillingInterval.WellSectionLink);

            // Adds lithology down to hole depth only.
            this.MudReport.DrillingInterval.WellSection.AddLithology(aList, this.sHoleDepth);
        }

        /// <summary>
        /// The survey points down to hole depth, like FillLithology: those of a parent section
        /// down to the branch depth come first, then the section's own.
        /// </summary>
        public void FillProfile(DMCalcObjectList aList)
        {
            ObjectRSNotSpecifiedException.Check(this.MudReport.DrillingIntervalLink);
            ObjectRSNotSpecifiedException.Check(this.MudReport.DrillingInterval.WellSectionLink);

            AddProfile(aList, this.MudReport.DrillingInterval.WellSection, this.sHoleDepth);
        }

        private static void AddProfile(DMObjectList aList, WellSection aWellSection, double aBottom)
        {
            // Recursion walks up the parent chain first, so shallower points are added first.
            // Example: with branch top 1500 and hole 3000, parent points to 1500 come first, then
            // the branch's own points to 3000.
            if (aWellSection.ParentWellSection != null)
                AddProfile(aList, aWellSection.ParentWellSection, Math.Min(aWellSection.sTopMD, aBottom));
            foreach (Deviation lSurvey in aWellSection.Deviations)
                if (lSurvey.sMD <= aBottom)
                {
                    // Values are set one by one: CopyTo would move the copy's MD to the next grid step.
                    Deviation lPoint = aList.New() as Deviation;
                    lPoint.sMD = lSurvey.sMD;
                    lPoint.sAngle = lSurvey.sAngle;
                    lPoint.sAzimuth = lSurvey.sAzimuth;
                }
        }
        #endregion

        #region IPressureLossCalculator, IHoleCleaningCalculator
        public void Execute(double aOD, double aID, double aLength, bool aRiserAnnulas, PLData aPLData)
        {
            if (this.MudProperties != null)
            {
                // The rate depends on whether the section is a riser annulus, so riser and
                // non-riser sections can get different rates.
                double FR = PumpMode.GetFR(this.PumpsModes, aRiserAnnulas);

                // Velocity is stored even when the rheology model has no method; in that case the
                // other fields stay untouched.
                aPLData.sVelocity = CalcLibrary.AnnularSection.Velocity(aOD, aID, FR);
                CustomMethod CMethod = CalcLibrary.Hydraulic.Calculator.GetMethod(this.MudProperties.Model);

                if (CMethod != null)
                {
                      CalcLibrary.Hydraulic.PLData RData = CMethod.PressureLoss(
                            aOD, 
                            aID, 
                            this.MudProperties.MudWeight, 
                            this.MudProperties.MudRheology, 
                            aPLData.sVelocity.Value);

                        aPLData.sCriticalFlowRate = CalcLibrary.AnnularSection.FlowRate(aOD, aID, RData.CriticalVelocity);
                        aPLData.sCriticalVelocity = RData.CriticalVelocity;
                        // Pressure loss is the gradient times the length. Example: 0.5 per unit
                        // length over 200 gives 100.
                        aPLData.sPressureLoss = RData.PLGradient * aLength;
                        // The Reynolds number is rounded to a whole number.
                        aPLData.sReinoldsNumber = Math.Round(RData.ReinoldsNumber);
                        aPLData.FlowType = (byte)RData.FlowType;
                }
            }
        }

        public void Execute(double aOD, double aID, bool aRiserAnnulas, HCData aHCData)
        {
            if (this.MudProperties != null)
            {
                double FR = PumpMode.GetFR(this.PumpsModes, aRiserAnnulas);

                    // Slip velocity needs both DSSG and sDSSize, and DSSG is multiplied by 1000
                    // before the call. Without them it is set to 0, so transport efficiency and
                    // cuttings volume are still computed.
                    if (this.MudProperties.DSSG.HasValue && this.MudProperties.sDSSize.HasValue)
                    {
                            aHCData.sSlipVelocity = CalcLibrary.HoleCleaning.Calculator.GetSettlingVelocity(
                            this.MudProperties.MudWeight,
                            this.MudProperties.MudRheology.R100,
                            this.MudProperties.MudRheology.R3,
                            this.MudProperties.sDSSize.Value,
                            this.MudProperties.DSSG.Value * 1000);
                    }
                    else aHCData.sSlipVelocity = 0;

                if (aHCData.sSlipVelocity.HasValue)
                    aHCData.sTransportEff = CalcLibrary.HoleCleaning.Calculator.TransportEffeciency(CalcLibrary.AnnularSection.Velocity(aOD, aID, FR), aHCData.sSlipVelocity.Value);

                if (aHCData.sTransportEff.HasValue)
                    aHCData.sCuttVolume = CalcLibrary.HoleCleaning.Calculator.GetCuttingConcentration(this.sROP, aOD, FR, aHCData.sTransportEff.Value);

	            // Set to the plain mud weight; the cuttings volume does not change it here.
	            aHCData.sMWWithCuttings = this.MudProperties.MudWeight;

                // CCI needs a positive mud weight and R300 < R600 < 2·R300. Example: R600 60 with
                // R300 40 qualifies; R600 90 with R300 40 does not, and sCCI keeps its earlier
                // value.
                if (this.MudProperties.MudWeight > 0 &&
                    this.MudProperties.MudRheology.R600 > this.MudProperties.MudRheology.R300 &&
                    this.MudProperties.MudRheology.R300 * 2 > this.MudProperties.MudRheology.R600)
                {
                      // This velocity uses the stored sFlowRate, not the pump-mode FR used above.
                      aHCData.sCCI = CalcLibrary.HoleCleaning.Calculator.GetCCI(CalcLibrary.AnnularSection.Velocity(aOD, aID, this.sFlowRate), this.MudProperties.MudWeight,
                        this.MudProperties.MudRheology.R600, this.MudProperties.MudRheology.R300);
                }
             }
        }
        #endregion
    }
}
