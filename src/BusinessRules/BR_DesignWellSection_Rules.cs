/*
 * Validation rules for design well sections, each a subclass of BR_DesignWellSection tagged by
 * RealisationOf with the rule name it implements. DoCheck returns true when the section satisfies
 * the rule, and DoGetMessage builds the text shown when it does not. The depth comparisons are
 * strict, except the original-section rule, which accepts zero. Rules that need a parent section,
 * an original flag or the rig's conductor setting return true when that context is absent. The
 * P10, P50 and P90 rules scan the design intervals of the section's well draft for non-empty
 * per-attribute text.
 */
namespace DataModel.BusinessRules
{
    using Kernel;

    /// <summary>
    /// Class is to check if the top MD attribute has a greater value than parent's top MD
    /// </summary>
    [RealisationOf("BR_DesignWellSection_TopMD_GreaterThanParentTopMD")]
    public class BR_DesignWellSection_TopMD_GreaterThanParentTopMD : BR_DesignWellSection
    {
        /// <summary>
        /// A section without a parent passes. Otherwise the comparison is strict, so a child top MD
        /// of 500 against a parent top MD of 500 fails.
        /// </summary>
        public override bool DoCheck(DesignWellSection DWS)
        {
            DesignWellSection lParent = DWS.ParentWellSection;

            if (lParent == null)
            {
                return true;
            }

            return DWS.sTopMD > lParent.sTopMD;
        }

        public override string DoGetMessage(string brName, DesignWellSection DWS)
        {
            // The TopMD display name fills both {0} placeholders, and {1} is the parent section's
            // Name.
            return string.Format("Value of {0} should be greater than  {0} of parent section '{1}'", DWS.AttributeName("TopMD"), DWS.ParentWellSection.Name);
        }
    }

    /// <summary>
    /// Class is to check if the attribute 'Bottom MD' is greater than 'Top MD'
    /// </summary>
    [RealisationOf("BR_DesignWellSection_BottomMD_GreaterThanTopMD")]
    public class BR_DesignWellSection_BottomMD_GreaterThanTopMD : BR_DesignWellSection
    {
        /// <summary>
        /// This is a strict comparison: a section with top and bottom MD both at 1000 fails, so
        /// zero-length sections are rejected.
        /// </summary>
        public override bool DoCheck(DesignWellSection DWS)
        {
            return DWS.sBottomMD > DWS.sTopMD;
        }

        public override string DoGetMessage(string brName, DesignWellSection DWS)
        {
            return string.Format("{0} should be greater than {1}", DWS.AttributeName("BottomMD"), DWS.AttributeName("TopMD"));
        }
    }

    /// <summary>
    /// Class is to check if 'Top MD' is not less than 0 (for original sections)
    /// </summary>
    [RealisationOf("BR_OriginalDesignWellSection_TopMD_NotLessThanZero")]
    public class BR_OriginalDesignWellSection_TopMD_NotLessThanZero : BR_DesignWellSection
    {
        /// <summary>
        /// Sections whose IsOriginal is false pass untouched. For original sections, a top MD of
        /// exactly 0.0 is accepted.
        /// </summary>
        public override bool DoCheck(DesignWellSection DWS)
        {
            if (!DWS.IsOriginal)
            {
                return true;
            }

            return DWS.sTopMD >= 0.0;
        }

        public override string DoGetMessage(string brName, DesignWellSection DWS)
        {
            // The message comes from the kernel's bounds formatter with lower bound 0.0, no upper
            // bound and Inclusive bounds, matching the >= test in DoCheck.
            return Kernel.Data.ObjectValueOutOfBoundsException.GetMessage(DWS, DWS.Attribute("TopMD"), 0.0, null, Kernel.Data.BoundsRules.Inclusive, true);
        }
    }

    /// <summary>
    /// Class is to check if 'Top MD' is greater than conductor length (for sidetrack sections)
    /// </summary>
    [RealisationOf("BR_SidetrackDesignWellSection_TopMD_GreaterThanConductorLength")]
    public class BR_SidetrackDesignWellSection_TopMD_GreaterThanConductorLength : BR_DesignWellSection
    {
        /// <summary>
        /// The rule applies only when the parent exists and is original and the draft's rig has
        /// IsFirstSectionConductor set; otherwise it passes. The null test comes first, so
        /// short-circuiting keeps IsOriginal from being read on a missing parent. With a
        /// first-section length of 30, a top MD of 30 fails and 30.5 passes.
        /// </summary>
        public override bool DoCheck(DesignWellSection DWS)
        {
            DesignWellSection lParent = DWS.ParentWellSection;
            
            if (lParent == null || !lParent.IsOriginal || !DWS.WellDraft.DWD.Rig.IsFirstSectionConductor)
            {
                return true;
            }
            
            return DWS.sTopMD > DWS.WellDraft.DWD.Rig.RigFirstSection.sLength;
        }

        public override string DoGetMessage(string brName, DesignWellSection DWS)
        {
            // {2} is the rig's first section object itself, converted to text, followed by its
            // Length display name.
            return string.Format("{0} of well section '{1}' should be greater than [{2}].[{3}]", DWS.AttributeName("TopMD"), DWS.Name, DWS.WellDraft.DWD.Rig.RigFirstSection, DWS.WellDraft.DWD.Rig.RigFirstSection.AttributeName("Length"));
        }
    }

    /// <summary>
    /// Class is to check correctly calculated values of 'P10'
    /// </summary>
    [RealisationOf("BR_DesignWellSection_P10_IsCorrectlyCalculated")]
    public class BR_DesignWellSection_P10_IsCorrectlyCalculated : BR_DesignWellSection
    {
        /// <summary>
        /// The section fails as soon as any interval in WellDraft.DesignIntervals that belongs to
        /// it has non-empty text under "P10". Intervals of other sections are ignored, and a
        /// section with no intervals passes.
        /// </summary>
        public override bool DoCheck(DesignWellSection DWS)
        {
            foreach (DesignInterval lDI in DWS.WellDraft.DesignIntervals)
            {
                if (lDI.WellSection == DWS && lDI["P10"] != string.Empty)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Repeats the DoCheck scan and reports the first matching interval, appending its P10 text
        /// after a line break. Returns an empty string when no interval matches.
        /// </summary>
        public override string DoGetMessage(string brName, DesignWellSection DWS)
        {
            foreach (DesignInterval lDI in DWS.WellDraft.DesignIntervals)
            {
                if (lDI.WellSection == DWS && lDI["P10"] != string.Empty)
                {
                    return string.Format("Impossible to correctly calculate {0} for {1}.\n{2}", lDI.AttributeName("P10"), lDI, lDI["P10"]);
                }
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// Class is to check correctly calculated values of 'P50'
    /// </summary>
    [RealisationOf("BR_DesignWellSection_P50_IsCorrectlyCalculated")]
    public class BR_DesignWellSection_P50_IsCorrectlyCalculated : BR_DesignWellSection
    {
        /// <summary>
        /// Same scan as the P10 rule, keyed on "P50".
        /// </summary>
        public override bool DoCheck(DesignWellSection DWS)
        {
            foreach (DesignInterval lDI in DWS.WellDraft.DesignIntervals)
            {
                if (lDI.WellSection == DWS && lDI["P50"] != string.Empty)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reports the first interval of this section with non-empty P50 text, or an empty string
        /// if there is none.
        /// </summary>
        public override string DoGetMessage(string brName, DesignWellSection DWS)
        {
            foreach (DesignInterval lDI in DWS.WellDraft.DesignIntervals)
            {
                if (lDI.WellSection == DWS && lDI["P50"] != string.Empty)
                {
                    return string.Format("Impossible to correctly calculate {0} for {1}.\n{2}", lDI.AttributeName("P50"), lDI, lDI["P50"]);
                }
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// Class is to check correctly calculated values of 'P90'
    /// </summary>
    [RealisationOf("BR_DesignWellSection_P90_IsCorrectlyCalculated")]
    public class BR_DesignWellSection_P90_IsCorrectlyCalculated : BR_DesignWellSection
    {
        /// <summary>
        /// Same scan as the P10 rule, keyed on "P90".
        /// </summary>
        public override bool DoCheck(DesignWellSection DWS)
        {
            foreach (DesignInterval lDI in DWS.WellDraft.DesignIntervals)
            {
                if (lDI.WellSection == DWS && lDI["P90"] != string.Empty)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reports the first interval of this section with non-empty P90 text, or an empty string
        /// if there is none.
        /// </summary>
        public override string DoGetMessage(string brName, DesignWellSection DWS)
        {
            foreach (DesignInterval lDI in DWS.WellDraft.DesignIntervals)
            {
                if (lDI.WellSection == DWS && lDI["P90"] != string.Empty)
                {
                    return string.Format("Impossible to correctly calculate {0} for {1}.\n{2}", lDI.AttributeName("P90"), lDI, lDI["P90"]);
                }
            }

            return string.Empty;
        }
    }
}
