/*
 * Models one drilling design interval and builds the well-construction profiles its derived values
 * depend on. Computed attributes such as TopMD, the fluid volumes and the pore and fracture ranges
 * are read back through GetDouble, and most of them first obtain a cached DIWellConstruction,
 * which is rebuilt whenever the data manager's modification counter has moved. BaseDesignWC
 * assembles such a profile. It first adds the rig's first section, then one design interval at a
 * time, and refreshes the interval list after each step. The interval also keeps its cost options
 * in step with the draft's cost system: one P50 option for Standart, otherwise one each of P10,
 * P50 and P90.
 */
using System;
using Kernel;
using Kernel.Data;
using Kernel.Description;
using CalcLibrary;
using CalcLibrary.WellDesign;

namespace DataModel
{
    /// <summary>
    /// Design interval owned by a WellDraft and linked to a hole size, fluid type, fluid base and
    /// design well section. It holds at most one casing string and three lazily rebuilt
    /// construction profiles: initial, final and final-with-casing.
    /// </summary>
    [RealisationOf("DesignInterval")]
    public class DesignInterval : DMObjectEx, ICasingStringOwner
    {
        /// <summary>
        /// Cached Initial construction, replaced by GetInitWC when the data manager's
        /// LastModification no longer matches the one stored on it.
        /// </summary>
        private DIWellConstruction iWC;
        /// <summary>
        /// Cached Final construction, managed the same way by GetFinalWC.
        /// </summary>
        private DIWellConstruction fWC;
        /// <summary>
        /// Cached FinalWithCasing construction, managed by GetFinalWithCasingWC.
        /// </summary>
        private DIWellConstruction fwcWC;
        /// <summary>
        /// Returns null rather than throwing when no P10 cost option exists, as in the Standart
        /// cost system, which keeps only P50.
        /// </summary>
        public Object GetP10()
        {
            if (CostP10 == null)
                return null;
            return CostP10.Cost;
        }
        public Object GetP50()
        {
            if (CostP50 == null)
                return null;
            return CostP50.Cost;
        }
        public Object GetP90()
        {
            if (CostP90 == null)
                return null;
            return CostP90.Cost;
        }

        /// <summary>
        /// Top MD is the deepest point the initial construction stays at least as wide as this hole
        /// size. For the first interval of a section it is also capped by the section's TopMD. The
        /// hole-size link and its business rules are checked before any depth is read.
        /// </summary>
        public Object GetTopMD()
        {
            DIWellConstruction WC = GetInitWC(true);
            ObjectRSNotSpecifiedException.Check(this, "DesignInterval_HoleSize");
            CheckRSBusinesRulles("DesignInterval_HoleSize");

            double limitingDepth = WC.GetLimitingDepthForDiameter(HoleSize.sDiameter);

            // An original section on a rig whose first section is a conductor starts at 0. Any
            // other first interval must find the current hole at least as deep as the section top,
            // or an error message is built in the user's depth units.
            if (this == WellSection.FirstDesignInterval)
            {
                WellSection.CheckAttributeBusinesRulles("TopMD");

                if (WellSection.IsOriginal && WellDraft.DWD.Rig.IsFirstSectionConductor)
                    return 0.0d;

                double holeDepth = WC.Depth;
                if (holeDepth < WellSection.sTopMD)
                    throw new ObjectValueCustomException(this, "",
                        String.Format(
                            "Current hole depth {0} ({1}) is less than the {2} {3} ({4}) of well section '{5}'",
                            List.DataManager.UnitSystem.GetValueInUS(DMConstants.domain_Depth_Length, holeDepth),
                            List.DataManager.GetMUAbreviation(DMConstants.domain_Depth_Length),
                            WellSection.AttributeName("TopMD"), WellSection.GetAsString("TopMD"),
                            List.DataManager.GetMUAbreviation(DMConstants.domain_Depth_Length),
                            WellSection.Name));

                // Example: limiting depth 1200 and section TopMD 800 give 800; a limiting depth of
                // 700 gives 700.
                return Math.Min(limitingDepth, WellSection.sTopMD);
            }

            return limitingDepth;
        }

        public Object GetTopTVD()
        {
            // Returns null until TopMD is known. The section link is required only when a
            // conversion is actually done.
            if (sTopMD.HasValue)
            {
                ObjectRSNotSpecifiedException.Check(this, "DesignInterval_DesignWellSection");
                return WellSection.GetTVD(sTopMD.Value, true);
            }
            return null;
        }
        public Object GetNumber()
        {
            // Converts the zero-based list index to a one-based number.
            return Index + 1;
        }
        public Object GetHoleSize()
        {
            ObjectRSNotSpecifiedException.Check(this, "DesignInterval_HoleSize");   
            return HoleSize == null ? (Double?)null : HoleSize.sDiameter;
        }
        public Object GetBottomTVD()
        {
            ObjectRSNotSpecifiedException.Check(this, "DesignInterval_DesignWellSection");
            return WellSection.GetTVD(sBottomMD, true);
        }
        public Object GetRiserVolume()
        {
            // A rig whose first section is not a riser contributes no riser volume.
            return WellDraft.DWD.Rig.IsFirstSectionRiser ?
                   GetSegmentVolume(WCDetailType.Riser) : 0.0;
        }
        public Object GetCasingVolume()
        {
            return GetSegmentVolume(WCDetailType.Casing);
        }
        public Object GetExcessVolume()
        {
            CheckAttributeBusinesRulles("Washout");
            // Washout is a percentage of open-hole volume. Example: 12.5 of open hole at 20
            // washout gives 2.5.
            return ((double)GetOpenHoleVolume() * sWashout) / 100.0;
        }
        public Object GetOpenHoleVolume()
        {
            // Sums open hole above the casing and open hole below the casing from the final
            // construction.
            return GetSegmentVolume(WCDetailType.OpenHole) +
                   GetSegmentVolume(WCDetailType.OpenHoleBelowCasing);
        }
        public Object GetDilutionInterval()
        {
            // Called only so that a failed final construction throws here instead of yielding a
            // value.
            GetFinalWC(true);
            if (WellSection.IsOriginal && WellSection.FirstDesignInterval == this &&
                Rig.IsFirstSectionConductor)
            {
                // Example: bottom 1500 with a 100-long conductor first section gives 1400 rather
                // than the full length from TopMD.
                return sBottomMD - Rig.RigFirstSection.Length;
            }

            // Throws InvalidOperationException if TopMD is still unset.
            return (sBottomMD - sTopMD.Value);

        }
        public Object GetCirculatingVolume()
        {
            // Each volume attribute is checked for null first, so the .Value reads below fail with
            // a named-attribute error and not a bare nullable exception. The riser check runs only
            // on riser rigs.
            CheckAttributeBusinesRulles("SurfacePits");

            if (WellDraft.DWD.Rig.IsFirstSectionRiser)
                ObjectValueIsNullException.Check(this, "RiserVolume");
            ObjectValueIsNullException.Check(this, "CasingVolume");
            ObjectValueIsNullException.Check(this, "OpenHoleVolume");
            ObjectValueIsNullException.Check(this, "ExcessVolume");

            return sSurfacePits + sRiserVolume.Value + sCasingVolume.Value + sOpenHoleVolume.Value + sExcessVolume.Value;
        }
        /// <summary>
        /// Adds Volume.Cilinder of every final-construction segment of the requested type, using
        /// the segment ID scaled down by 1000 and its Top-to-Bottom length. Segments of any other
        /// type are ignored, and no match gives 0.
        /// </summary>
        public double GetSegmentVolume(WCDetailType aSegment)
        {
            DIWellConstruction WC = GetFinalWC(true);
            double Result = 0.0;

            foreach (CalcLibrary.WellDesign.WCDetail Detail in WC.Intervals)
                if (Detail.DetailType == aSegment)
                    Result = Result + Volume.Cilinder(Detail.ID / 1000.0, (Detail.Bottom - Detail.Top));

            return Result;
        }
        public double GetProgress()
        {
            // Nullable subtraction yields null when TopMD is unset, and that is reported as zero
            // progress.
            double? res = sBottomMD - sTopMD;
            if (res == null)
                return 0;
            else
                return res.GetValueOrDefault();
        }
        /// <summary>
        /// Nullable because TopMD is derived and can be missing. The other depth getters below call
        /// .Value and throw when their attribute is unset.
        /// </summary>
        public double? sTopMD
        {
            get { return GetDouble("TopMD"); }
            set { SetValue("TopMD", value); }
        }
        public double sTopTVD
        {
            get { return GetDouble("TopTVD").Value; }
        }
        public double sBottomMD
        {
            get { return GetDouble("BottomMD").Value; }
            set { SetValue("BottomMD", value); }
        }
        public double sBottomTVD
        {
            get { return GetDouble("BottomTVD").Value; }
        }
        public double sWashout
        {
            get { return GetDouble("Washout").Value; }
        }
        public double sSurfacePits
        {
            get { return GetDouble("SurfacePits").Value; }
        }
        public double? sRiserVolume
        {
            get { return GetDouble("RiserVolume"); }
        }
        public double? sCasingVolume
        {
            get { return GetDouble("CasingVolume"); }
        }
        public double? sExcessVolume
        {
            get { return GetDouble("ExcessVolume"); }
        }
        public double? sOpenHoleVolume
        {
            get { return GetDouble("OpenHoleVolume"); }
        }
        public double? sDilutionInterval
        {
            get { return GetDouble("DilutionInterval"); }
        }
        public double? sCirculatingVolume
        {
            get { return GetDouble("CirculatingVolume"); }
        }
        public DMObjectList MudSpecs
        {
            get { return Childs("DesignInterval_MudSpecification"); }
        }

        /// <summary>
        /// Collects the distinct fluid bases of the section's intervals whose own valid MD range
        /// fully contains [topDepth, bottomDepth]. Example: an interval 1000–2000 matches a query
        /// of 1200–1800 but not 900–1500. A null section or a reversed range returns an empty list.
        /// </summary>
        static public System.Collections.Generic.List<FluidBaseType>
            FormationFluidsContent(DesignWellSection DWS, double topDepth, double bottomDepth)
        {
            System.Collections.Generic.List<FluidBaseType> Result = new System.Collections.Generic.List<FluidBaseType>();
            if (DWS != null && topDepth <= bottomDepth)
            {
                foreach (DesignInterval item in DWS.WellDraft.DesignIntervals)
                {
                    if (item.WellSection == DWS &&
                        item.sTopMD.HasValue &&
                        item.sTopMD.Value <= item.sBottomMD &&
                        item.sTopMD.Value <= topDepth &&
                        (
                         topDepth <= item.sBottomMD ||
                         item.sTopMD.Value <= bottomDepth
                        ) &&
                        bottomDepth <= item.sBottomMD &&
                        item.FluidBase != null && !Result.Contains(item.FluidBase)
                       )
                    {
                        Result.Add(item.FluidBase);
                    }
                }
            }
            return Result;
        }
        protected override void InternalFillNew()
        {
            // A new interval receives cost options matching its draft's cost system.
            SetCostSystem(WellDraft.CostSystemType);
        }
        public Rig Rig { get { return WellDraft.DWD.Rig; } }
        /// <summary>
        /// Null when the final construction failed to build, instead of throwing.
        /// </summary>
        public Double? GetHoleMD()
        {
            DIWellConstruction WC = GetFinalWC(false);
            if (!WC.Calculated)
                return null;
            return WC.Depth;
        }
        public Double GetCasingTop()
        {
            // Casing tops start at the rig's RKB unless the first section is a conductor, in which
            // case they start at 0.
            if (!WellDraft.DWD.Rig.IsFirstSectionConductor)
                return WellDraft.DWD.Rig.sRKB;
            return 0.0;
        }
        public Double GetTVD(double depth, bool source)
        {
            ObjectRSNotSpecifiedException.Check(this, "DesignInterval_DesignWellSection");
            return WellSection.GetTVD(depth, source);
        }
        /// <summary>
        /// Non-throwing variant: null when the final construction has a build exception.
        /// </summary>
        public Double? GetLimitingDepthForDiameter(Double diameter)
        {
            DIWellConstruction WC = GetFinalWC(false);
            if (!WC.Calculated)
                return null;
            return WC.GetLimitingDepthForDiameter(diameter);
        }
        /// <summary>
        /// Like the overload above, but the ref diameter is also narrowed to the ID that stopped
        /// the search, as BaseDesignWC's ref overload does.
        /// </summary>
        public Double? GetLimitingDepthForDiameter(ref Double diameter)
        {
            DIWellConstruction WC = GetFinalWC(false);
            if (!WC.Calculated)
                return null;
            return WC.GetLimitingDepthForDiameter(ref diameter);
        }

        public DMObjectList FinalWCDetails
        {
            get { return Childs("DesignInterval_FinalWCDetails"); }
        }
        public DMObjectList InitialWCDetails
        {
            get { return Childs("DesignInterval_InitialWCDetails"); }
        }
        public DMObjectList FinalWithCasingWCDetails
        {
            get { return Childs("DesignInterval_FinalWithCasingWCDetails"); }
        }
        public DMObjectList FinalWCLithStratItems
        {
            get { return Childs("DesignInterval_FinalWCLithStratItems"); }
        }
        public DMObjectList InitialWCLithStratItems
        {
            get { return Childs("DesignInterval_InitialWCLithStratItems"); }
        }
        public DMObjectList FinalWithCasingWCLithStratItems
        {
            get { return Childs("DesignInterval_FinalWithCasingWCLithStratItems"); }
        }
        /// <summary>
        /// Rebuilds whenever the data manager's LastModification differs from the value stored on
        /// the cached construction, so any model edit invalidates it. With throwException false the
        /// caller receives a construction whose Calculated is false and must check it.
        /// </summary>
        public DIWellConstruction GetInitWC(bool throwException)
        {
            if (iWC == null)
                iWC = new DIWellConstruction(this, DIWCType.Initial);
            else
                if (List.DataManager.LastModification != iWC.DMLastModification)
                    iWC = new DIWellConstruction(this, DIWCType.Initial);
            if (throwException && iWC.BuildException != null)
                throw iWC.BuildException;
            return iWC;
        }
        public DIWellConstruction GetFinalWC(bool throwException)
        {
            if (fWC == null)
                fWC = new DIWellConstruction(this, DIWCType.Final);
            else
                if (List.DataManager.LastModification != fWC.DMLastModification)
                    fWC = new DIWellConstruction(this, DIWCType.Final);
            if (throwException && fWC.BuildException != null)
                throw fWC.BuildException;
            return fWC;
        }
        public DIWellConstruction GetFinalWithCasingWC(bool throwException)
        {
            if (fwcWC == null)
                fwcWC = new DIWellConstruction(this, DIWCType.FinalWithCasing);
            else
                if (List.DataManager.LastModification != fwcWC.DMLastModification)
                    fwcWC = new DIWellConstruction(this, DIWCType.FinalWithCasing);
            if (throwException && fwcWC.BuildException != null)
                throw fwcWC.BuildException;
            return fwcWC;
        }

        public CostOption CostP10
        {
            get { return FindCostOption(CostOptionType.P10); }
        }
        public CostOption CostP50
        {
            get { return FindCostOption(CostOptionType.P50); }
        }
        public CostOption CostP90
        {
            get { return FindCostOption(CostOptionType.P90); }
        }

        /// <summary>
        /// Returns the first option of the requested type in list order, or null.
        /// </summary>
        private CostOption FindCostOption(CostOptionType coType)
        {
            foreach (CostOption CO in CostOptions)
                if (CO.CostOptionType == coType)
                    return CO;
            return null;
        }

        /// <summary>
        /// Standart keeps exactly one P50 and removes every other option. Any other system removes
        /// Unknown options and guarantees exactly one each of P10, P50 and P90; options of other
        /// types are left in place.
        /// </summary>
        public void SetCostSystem(CostSystemType csType)
        {
            if (csType == CostSystemType.Standart)
            {
                RemoveAllCostOptionsBut(CostOptionType.P50);
                ProvideSingleEntryCostOption(CostOptionType.P50);
            }
            else
            {
                RemoveOnlyCostOption(CostOptionType.Unknown);
                ProvideSingleEntryCostOption(CostOptionType.P10);
                ProvideSingleEntryCostOption(CostOptionType.P50);
                ProvideSingleEntryCostOption(CostOptionType.P90);
            }
        }
        /// <summary>
        /// The index advances only past kept items, because a removal shifts the next item into the
        /// current slot.
        /// </summary>
        private void RemoveOnlyCostOption(CostOptionType coType)
        {
            int i = 0;
            while (i < CostOptions.Count)
            {
                CostOption CO = CostOptions[i] as CostOption;
                if (CO.CostOptionType != coType)
                    ++i;
                else
                    CostOptions.Remove(CO);
            }
        }
        /// <summary>
        /// Mirror of RemoveOnlyCostOption: keeps every option of the given type, so duplicates of
        /// it survive until ProvideSingleEntryCostOption runs.
        /// </summary>
        private void RemoveAllCostOptionsBut(CostOptionType coType)
        {
            int i = 0;
            while (i < CostOptions.Count)
            {
                CostOption CO = CostOptions[i] as CostOption;
                if (CO.CostOptionType == coType)
                    ++i;
                else
                    CostOptions.Remove(CO);
            }
        }
        /// <summary>
        /// Keeps the first option of the type and deletes later duplicates. If none exists, a new
        /// one is created in CostOptions and given the type. Example: [P50, P10, P50] becomes [P50,
        /// P10] for P50.
        /// </summary>
        private void ProvideSingleEntryCostOption(CostOptionType coType)
        {
            int i = 0;
            bool bFoundOne = false;
            while (i < CostOptions.Count)
            {
                CostOption CO = CostOptions[i] as CostOption;
                if (CO.CostOptionType == coType)
                {
                    if (bFoundOne)
                        CostOptions.Remove(CO);
                    else
                    {
                        ++i;
                        bFoundOne = true;
                    }
                }
                else
                    ++i;
            }
            if (!bFoundOne)
            {
                CostOption CO = CostOptions.New() as CostOption;
                CO.CostOptionType = coType;
            }
        }
        public HoleSize HoleSize
        {
            get { return GetLink("DesignInterval_HoleSize").Object as HoleSize; }
            set { GetLink("DesignInterval_HoleSize").Object = value; }
        }
        public Product FluidType
        {
            get { return GetLink("DesignInterval_FluidType").Object as Product; }
            set { GetLink("DesignInterval_FluidType").Object = value; }
        }
        public WellDraft WellDraft { get { return Owner as WellDraft; } }
        public FluidBaseType FluidBase
        {
            get { return GetLink("DesignInterval_FluidBaseType").Object as FluidBaseType; }
            set { GetLink("DesignInterval_FluidBaseType").Object = value; }
        }
        public DMObjectList CostOptions { get { return Childs("DesignInterval_CostOptions"); } }
        public CasingString CasingString
        {
            // Only the first child is exposed. AddCasingString never creates a second one.
            get { return Childs("DesignInterval_CasingString").First as CasingString; }
        }
        public DesignWellSection WellSection
        {
            get { return GetLink("DesignInterval_DesignWellSection").Object as DesignWellSection; }
            set { GetLink("DesignInterval_DesignWellSection").Object = value; }
        }
        public void AddCasingString()
        {
            if (CasingString == null)
                Childs("DesignInterval_CasingString").New();
        }
        public void DeleteCasingString()
        {
            Childs("DesignInterval_CasingString").Clear();
        }

        /// <summary>
        /// Builds text such as "a to b &lt;unit&gt; EMW", or a single value when min equals max,
        /// after converting both to the user's pressure units. It is empty when either bound is
        /// null.
        /// </summary>
        public string PorePressureExpected
        {
            get
            {
                string Result = String.Empty;
                double? minValue = GetMinPorePressure();
                double? maxValue = GetMaxPorePressure();
                if (minValue != null && maxValue != null)
                {
                    if (minValue.Value == maxValue.Value)
                        Result = DataManager.UnitSystem.GetValueInUS(DMConstants.domain_Pressure, minValue.Value).ToString();
                    else
                        Result = String.Format("{0} to {1}",
                            DataManager.UnitSystem.GetValueInUS(DMConstants.domain_Pressure, minValue.Value),
                            DataManager.UnitSystem.GetValueInUS(DMConstants.domain_Pressure, maxValue.Value));
                    Result = String.Format("{0} {1} EMW", Result, DataManager.GetMUAbreviation(DMConstants.domain_Pressure));
                }
                return Result;
            }
        }

        /// <summary>
        /// Starts from PressureGradient.Pressure at top TVD, then lowers it by any pore-gradient
        /// point whose TVD lies within the interval, then by the value at bottom TVD. Example: top
        /// 1.0, inner points 1.2 and 0.9, bottom 1.1 give 0.9. An unset or reversed MD range gives
        /// null.
        /// </summary>
        public double? GetMinPorePressure()
        {
            double? Result = null;
            if (sTopMD != null && sTopMD <= sBottomMD)
            {
                Result = PressureGradient.Pressure(WellDraft.DWD.PoreGradients, sTopTVD);
                foreach (PressureGradient item in WellDraft.DWD.PoreGradients)
                    if (item.sTVD >= sTopTVD && item.sTVD <= sBottomTVD)
                    {
                        double value = item.sPressure;
                        if (Result == null || value < Result)
                            Result = value;
                    }
                double? bottomPP = PressureGradient.Pressure(WellDraft.DWD.PoreGradients, sBottomTVD);
                // When nothing was found so far, the bottom value is taken even if it is null too.
                if (Result == null || (bottomPP < Result && bottomPP.HasValue && Result.HasValue))
                    Result = bottomPP;
            }
            return Result;
        }

        /// <summary>
        /// Same scan as GetMinPorePressure but keeping the largest value. Example: top 1.0, points
        /// 1.2 and 0.9, bottom 1.1 give 1.2.
        /// </summary>
        public double? GetMaxPorePressure()
        {
            double? Result = null;
            if (sTopMD != null && sTopMD <= sBottomMD)
            {
                Result = PressureGradient.Pressure(WellDraft.DWD.PoreGradients, sTopTVD);
                foreach (PressureGradient item in WellDraft.DWD.PoreGradients)
                    if (item.sTVD >= sTopTVD && item.sTVD <= sBottomTVD)
                    {
                        double value = item.sPressure;
                        if (Result == null || value > Result)
                            Result = value;
                    }
                double? bottomPP = PressureGradient.Pressure(WellDraft.DWD.PoreGradients, sBottomTVD);
                if (Result == null || (bottomPP > Result && bottomPP.HasValue && Result.HasValue))
                    Result = bottomPP;
            }
            return Result;
        }

        /// <summary>
        /// Same formatting as PorePressureExpected, but it uses the mud-gradient domain and the
        /// fracture bounds.
        /// </summary>
        public string FractureGradientExpected
        {
            get
            {
                string Result = String.Empty;
                double? minValue = GetMinFractureGradient();
                double? maxValue = GetMaxFractureGradient();
                if (minValue != null && maxValue != null)
                {
                    if (minValue.Value == maxValue.Value)
                        Result = DataManager.UnitSystem.GetValueInUS(DMConstants.domain_MudGradient, minValue.Value).ToString();
                    else
                        Result = String.Format("{0} to {1}",
                            DataManager.UnitSystem.GetValueInUS(DMConstants.domain_MudGradient, minValue.Value),
                            DataManager.UnitSystem.GetValueInUS(DMConstants.domain_MudGradient, maxValue.Value));
                    Result = String.Format("{0} {1} EMW", Result, DataManager.GetMUAbreviation(DMConstants.domain_MudGradient));
                }
                return Result;
            }
        }

        /// <summary>
        /// Minimum fracture gradient over the interval's TVD range. It uses
        /// PressureGradient.Gradient at both ends and each point's sGradient in between, and is
        /// null for an unset or reversed range.
        /// </summary>
        public double? GetMinFractureGradient()
        {
            double? Result = null;
            if (sTopMD != null && sTopMD <= sBottomMD)
            {
                Result = PressureGradient.Gradient(WellDraft.DWD.FractureGradients, sTopTVD);
                foreach (PressureGradient item in WellDraft.DWD.FractureGradients)
                    if (item.sTVD >= sTopTVD && item.sTVD <= sBottomTVD)
                    {
                        double value = item.sGradient;
                        if (Result == null || value < Result)
                            Result = value;
                    }
                double? bottomGradient = PressureGradient.Gradient(WellDraft.DWD.FractureGradients, sBottomTVD);
                if (Result == null || (bottomGradient < Result && bottomGradient.HasValue && Result.HasValue))
                    Result = bottomGradient;
            }
            return Result;
        }

        /// <summary>
        /// Maximum counterpart of GetMinFractureGradient, built by the same top, inner-point and
        /// bottom steps.
        /// </summary>
        public double? GetMaxFractureGradient()
        {
            double? Result = null;
            if (sTopMD != null && sTopMD <= sBottomMD)
            {
                Result = PressureGradient.Gradient(WellDraft.DWD.FractureGradients, sTopTVD);
                foreach (PressureGradient item in WellDraft.DWD.FractureGradients)
                    if (item.sTVD >= sTopTVD && item.sTVD <= sBottomTVD)
                    {
                        double value = item.sGradient;
                        if (Result == null || value > Result)
                            Result = value;
                    }
                double? bottomGradient = PressureGradient.Gradient(WellDraft.DWD.FractureGradients, sBottomTVD);
                if (Result == null || (bottomGradient > Result && bottomGradient.HasValue && Result.HasValue))
                    Result = bottomGradient;
            }
            return Result;
        }

        /// <summary>
        /// Produces one line per formation, with the member name appended when present. Each line
        /// reads "Formation Member - RockA, RockB", or just the name when no rock is linked. Rock
        /// names are deduplicated per formation.
        /// </summary>
        public System.Collections.Generic.List<string> GetFormationsAndLithologiesList()
        {
            System.Collections.Generic.List<string> Result = new System.Collections.Generic.List<string>();
            System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> dict = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>();
            if (WellSection != null && sTopMD.HasValue && sTopMD.Value <= sBottomMD)
            {
                // An item counts when its top MD or its bottom MD falls within this interval;
                // items without a formation are skipped.
                foreach (LithologyStratigraphy item in WellSection.LithologyStratigraphyItems)
                    if (item.Formation != null && 
                        ((item.sTopMD >= sTopMD.Value && item.sTopMD <= sBottomMD) || 
                         (item.sBottomMD >= sTopMD.Value && item.sBottomMD <= sBottomMD)
                        )
                       )
                    {
                        string formationName = item.Formation.Name;
                        if (item.FormationMember != null)
                            formationName = String.Format("{0} {1}", formationName, item.FormationMember.Name);
                        System.Collections.Generic.List<string> LithologyCollection = null;
                        if (dict.ContainsKey(formationName))
                            LithologyCollection = dict[formationName];
                        else
                        {
                            LithologyCollection = new System.Collections.Generic.List<string>();
                            dict.Add(formationName, LithologyCollection);
                        }
                        if (item.Rock != null && !LithologyCollection.Contains(item.Rock.Name))
                            LithologyCollection.Add(item.Rock.Name);
                    }
            }
            foreach (System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<string>> item in dict)
            {
                string lithologyByFormation = "";
                foreach (string lithologyName in item.Value)
                {
                    if (lithologyByFormation.Length == 0)
                        lithologyByFormation = lithologyName;
                    else
                        lithologyByFormation = String.Format("{0}, {1}", lithologyByFormation, lithologyName);
                }
                // Entries whose formation text is empty are not emitted.
                if (item.Key.Length > 0)
                    Result.Add(lithologyByFormation.Length > 0 ? String.Format("{0} - {1}", item.Key, lithologyByFormation) : item.Key);
            }
            return Result;
        }

        public override string ToString()
        {
            // Missing hole-size or section links print as "???" so the text can still be shown for
            // incomplete intervals.
            return String.Format(
                "{0} #{1}: size ''{2}'', well section ''{3}''",
                Descriptor.Name, Index + 1,
                HoleSize != null ? HoleSize.ToString() : "???",
                WellSection != null ? WellSection.ToString() : "???");
        }

        public DesignInterval(DMObjectList aList) : base(aList)
        {
        }
    }
    /// <summary>
    /// Base well-construction builder. Derived constructions call AddRigFirstSection and then
    /// AddDesignInterval in depth order; each step refreshes Intervals through FillIntervals. A
    /// failure is expected to be stored in BuildException, and a construction with a stored
    /// exception reports Calculated as false.
    /// </summary>
    public class BaseDesignWC : CalcLibrary.WellDesign.WellConstruction
    {
        public DataManager DM;
        protected Rig ParentRig;
        /// <summary>
        /// Null means the build succeeded. DesignInterval's getters rethrow it on demand.
        /// </summary>
        public Exception BuildException = null;
        /// <summary>
        /// Well section the construction is built for. Intervals from other sections are clipped at
        /// their branch point with it.
        /// </summary>
        public DesignWellSection ParentDWS = null;
        /// <summary>
        /// Modification stamp the DesignInterval caches compare with DataManager.LastModification;
        /// -1 until something assigns it.
        /// </summary>
        public int DMLastModification = -1;

        public Rig Rig
        {
            get { return ParentRig; }
        }
        public double Depth
        {
            // Rounded to 4 decimals, so 1234.567891 reads as 1234.5679 and small floating-point
            // residue does not reach depth comparisons.
            get { return Math.Round(GetDepth(), 4); }
        }
        public bool Calculated
        {
            get { return BuildException == null; }
        }

        /// <summary>
        /// ParentRig must be assigned first, because the Rig property below reads it. A conductor
        /// adds a run from length minus RKB to length plus a casing section from 0. Otherwise an
        /// optional riser from 0 and a BOP stack directly below the first section are added.
        /// </summary>
        protected void AddRigFirstSection(Rig rig)
        {
            ParentRig = rig;
            Rig.CheckWellGeometryAttributes(true);
            RigFirstSection FirstSection = Rig.RigFirstSection;
            if (Rig.IsFirstSectionConductor) 
            {
                if (Rig.RigFirstSection.Pipe != null)
                {  
                    AddRun(FirstSection.sLength - FirstSection.Rig.sRKB,
                           FirstSection.sLength, FirstSection.sODm.Value, null);
                    AddCasingSection(0, FirstSection.sLength, FirstSection.Pipe.sODm,
                                     FirstSection.sIDm.Value, null);
                }
            }
            else
            {
                if (Rig.RigFirstSection.Pipe != null)   // wenn Riser Riser anlegen
                {
                    AddRiser(0.0, FirstSection.sLength, FirstSection.sODm.Value, FirstSection.sIDm.Value, null);
                }
                AddBOPStack(FirstSection.sLength,
                            FirstSection.sLength + FirstSection.sBOPStackLength,
                            FirstSection.sODm.Value, FirstSection.sIDm.Value, null);
            }
            FillIntervals();
        }
        

        /// <summary>
        /// Adds the open-hole run from TopMD to BottomMD, clipped at the branch point when the
        /// interval belongs to another section. Intervals starting at or below that point add
        /// nothing. Any failure is rethrown as an error naming this interval.
        /// </summary>
        protected void AddDesignInterval(DesignInterval DI, bool addNextCasing)
        {
            try
            {
                ObjectValueIsNullException.Check(DI, "TopMD");
                double? branchPoint = (ParentDWS == DI.WellSection) ? null : DesignWellSection.GetBranchPoint(ParentDWS, DI.WellSection);
                if (branchPoint == null || branchPoint != null && DI.sTopMD < branchPoint.Value)
                {
                    DI.CheckAttributeBusinesRulles("BottomMD");
                    AddRun(DI.sTopMD.Value, (branchPoint == null) ? DI.sBottomMD : Math.Min(branchPoint.Value, DI.sBottomMD),
                        DI.HoleSize.sDiameter);
                    if (addNextCasing && DI.CasingString != null)
                    {
                        CasingString Casing = DI.CasingString;
                        Casing.CheckWellGeometryAttributes();
                        // The casing gets cement and a run from its top to the clipped shoe. The
                        // used pipe sections are then laid end to end from the top, and the last
                        // one is cut at the shoe. Example: top 0, shoe 1000, sections 600 and 600
                        // give 0–600 and 600–1000.
                        if (branchPoint == null || (branchPoint != null && Casing.sMDTop < branchPoint.Value))
                        {
                            double mdShoe = (branchPoint == null) ? Casing.sMDShoe : Math.Min(branchPoint.Value, Casing.sMDShoe);
                            AddCement(Casing.sMDTop, mdShoe);
                            AddRun(Casing.sMDTop, mdShoe, Casing.sODm);
                            double mdTop = Casing.sMDTop;
                            foreach (PipesSection item in Casing.PipesSections)
                                if (item.IsUsedInColumn)
                                {
                                    double mdBottom = Math.Min(mdTop + item.sLength, mdShoe);
                                    AddCasingSection(mdTop, mdBottom, item.Pipe.sODm, item.Pipe.sIDm);
                                    if (mdTop + item.sLength > mdShoe)
                                        break;
                                    mdTop = mdTop + item.sLength;
                                }
                        }
                    }
                }
                // Runs even when nothing was added, so Intervals always reflects the current
                // state.
                FillIntervals();
            }
            catch (System.Exception ex)
            {
                throw new ObjectValueCustomException(DI, "", String.Format("Unable to process '{0}'.\n{1}", DI, ex.Message));
            }
        }

        /// <summary>
        /// Walks the intervals from the top and returns the bottom of the last segment whose ID is
        /// at least the diameter; it returns 0 if the first one is narrower. Example: IDs 0.5, 0.3,
        /// 0.2 with bottoms 100, 500, 900 and diameter 0.25 give 500.
        /// </summary>
        public double GetLimitingDepthForDiameter(double diameter)
        {
            Double Result = 0.0;
            foreach (CalcLibrary.WellDesign.WCDetail Segment in Intervals)
            {
                if (diameter > Segment.ID)
                    break;
                Result = Segment.Bottom;
            }
            return Result;
        }

        /// <summary>
        /// Same search, but on a stop the diameter is replaced by the blocking segment's ID. In the
        /// example above it becomes 0.2; it is unchanged when no segment is narrower.
        /// </summary>
        public double GetLimitingDepthForDiameter(ref double diameter)
        {
            Double Result = 0.0;
            double d = diameter;
            foreach (CalcLibrary.WellDesign.WCDetail Segment in Intervals)
            {
                if (d <= Segment.ID)
                    Result = Segment.Bottom;
                else
                {
                    diameter = Segment.ID;
                    break;
                }
            }
            return Result;
        }

        /// <summary>
        /// Default for derived constructions that keep no detail list; returns null.
        /// </summary>
        public virtual DMObjectList GetWCDetails()
        {
            return null;
        }

        /// <summary>
        /// Default name is empty; derived constructions supply their own.
        /// </summary>
        public virtual string GetConstructionName()
        {
            return String.Empty;
        }

        /// <summary>
        /// Default for derived constructions without lithology or stratigraphy items; returns null.
        /// </summary>
        public virtual DMObjectList GetLithStratItems()
        {
            return null;
        }

    }
}
