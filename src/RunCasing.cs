/*
 * Casing run owned by a RigActivity, with setting-pipe and casing-string children. Its depth
 * methods go through the owning activity to its AWD, rig and well section, so that owner chain
 * must be in place.
 */
using System;
using System.Collections.Generic;
using Kernel;
using Kernel.Data;

namespace DataModel
{
    /// <summary>
    /// Блок, описывающий обсадку участка скважины (колонна обсадных труб).
    /// </summary>
    [RealisationOf("RunCasing")]
    public class RunCasing : DMObject, ICasingStringOwner
    {
        public object GetName()
        {
            return "Run casing";
        }

        public SettingPipe SettingPipe
        {
            get { return Childs("RunCasing_SettingPipe").First as SettingPipe; }
        }

        public CasingString CasingString
        {
            get { return Childs("RunCasing_CasingString").First as CasingString; }
        }

        public RigActivity RigActivity
        {
            get { return Owner as RigActivity; }
        }

        public string Name { get { return GetAsString("Name"); } }

        /// <summary>
        /// Дата начала цементирования
        /// </summary>
        public DateTime? CementingStartDate
        {
            get { return (DateTime?)GetValue("CementingStartDate", true); }
            set { SetValue("CementingStartDate", value, true); }
        }

        public bool UsedInWellGeometry
        {
            get { return false; }
        }

        public string WhyNotUsedInWellGeometry
        {
            get {
                if (UsedInWellGeometry == false)
                    return "Not implemented";
                return null;
            }
        }

        public RunCasing(DMObjectList aList) : base(aList)
        {
        }

        public Rig Rig
        {
            get { return RigActivity.AWD.Rig; }
        }

        public double? GetHoleMD()
        {
            // Same walk over earlier activities as RigActivity.GetInitialHoleMD, but with no well
            // section it returns null instead of sRKB, and sRKB is read only after that check.
            // With sRKB 25 and one earlier same-section bit run out at 1500, the result is 1500.
            if (RigActivity.WellSection == null) return null;
            double MD = RigActivity.AWD.Rig.sRKB;
            foreach (RigActivity ra in RigActivity.List)
            {
                if (ra == RigActivity) break;
                if ((ra.BitRun != null) && (ra.WellSection != null))
                {
                    if (ra.WellSection == RigActivity.WellSection)
                        MD = Math.Max(MD, ra.BitRun.Bit.sMDOut ?? 0);
                    else
                        MD = Math.Max(MD,
                            Math.Min(WellSection.GetBranchPoint(ra.WellSection, RigActivity.WellSection),
                                     ra.BitRun.Bit.sMDOut ?? 0));
                }
            }
            return MD;
        }

        public double GetCasingTop()
        {
            // A conductor first section puts the casing top at 0; otherwise the casing starts at
            // sRKB.
            return RigActivity.AWD.Rig.IsFirstSectionConductor ? 0 : 
                    RigActivity.AWD.Rig.sRKB;
        }

        public double GetTVD(double depth, bool source)
        {
            // Checks the activity's well-section link first, so a missing link surfaces as
            // ObjectRSNotSpecifiedException instead of a null dereference.
            ObjectRSNotSpecifiedException.Check(RigActivity, "RigActivity_WellSection");
            return RigActivity.WellSection.GetTVD(depth, source);
        }

        public double? GetLimitingDepthForDiameter(double diameter)
        {
            return null;
        }
        public double? GetLimitingDepthForDiameter(ref double diameter)
        {
            return null;
        }
    }
}
