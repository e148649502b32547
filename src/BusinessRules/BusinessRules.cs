/*
 * Validates data-model objects against named business rules. Each class's RealisationOf string
 * pairs it with a BusinessRule, and Check returns true when the rule holds and false when it is
 * broken. Most rules throw BRCantBeApliedException when handed an object they do not handle.
 * GetMessage builds the text for a failed check, usually from attribute display names and object
 * names. The base classes BR_TDPrice, BR_ProductPrice, BR_PumpModel, BR_Rig, BR_RigFirstSection
 * and BR_ProductVolume resolve the target object (the data source itself or a DMLink's Owner) and
 * pass it to DoCheck and DoGetMessage, so a subclass states only its condition and its text.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Kernel;
using Kernel.Data;
using Kernel.Description;
using Attribute = Kernel.Description.Attribute;

namespace DataModel.BusinessRules
{
    #region Custom

    /// <summary>
    /// Applies only to a DMLink whose descriptor's first entity has code "ProductPrice" and whose
    /// owner is an IProductPackagePair; any other input throws instead of passing.
    /// </summary>
    [RealisationOf("Price_Not_Found")]
    public class Price_Not_Found : CustomBusinessRule
    {
        public override bool Check(BusinessRule aBusinessRule, object aDataSource)
        {
            // The rule holds when the link has resolved to an object; a null Object means no
            // matching price was found.
            if (aDataSource is DMLink && (aDataSource as DMLink).Descriptor.Entity_1.Code.Equals("ProductPrice") && (aDataSource as DMLink).Owner is IProductPackagePair)
                return (aDataSource as DMLink).Object != null;

            throw new BRCantBeApliedException(aBusinessRule, aDataSource);
        }

        public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
        {
            // Casts without checking, so it relies on the data source being the DMLink that Check
            // accepted; the text comes from the link's own search-error description.
            return (aDataSource as DMLink).GetErrorObjectSearching();
        }
    }
    
    #region PPQC
    /// <summary>
    /// A quantity cost with no price set passes; only an explicit negative value fails.
    /// </summary>
    [RealisationOf("BR_PPQC_Price_NotLessThanZero")]
    public class BR_PPQC_Price_NotLessThanZero : CustomBusinessRule
    {
        public override bool Check(BusinessRule aBusinessRule, object aDataSource)
        {
            if (aDataSource is ProductPackageQuantityCost)
            {
                var PPQC = aDataSource as ProductPackageQuantityCost;
                // Example: PriceValue null gives true, 0 gives true and -3 gives false.
                return PPQC.PriceValue.HasValue ? PPQC.PriceValue.Value >= 0 : true;
            }

            throw new BRCantBeApliedException(aBusinessRule, aDataSource);
        }

        public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
        {
            var PPQC = aDataSource as ProductPackageQuantityCost;
            // The message names the owning list's descriptor and the item, not the price itself.
            return string.Format("The price of {0} '{1}' should be not less than zero", PPQC.List.Descriptor.Name, PPQC.Name);
        }
    }
    #endregion
    #region TDPrice
    /// <summary>
    /// Template base for rules on a TDPrice; subclasses override DoCheck and DoGetMessage and
    /// inherit the object resolution in Check and GetMessage.
    /// </summary>
    public class BR_TDPrice : CustomBusinessRule
    {
        /// <summary>
        /// Default passes, so a subclass that does not override DoCheck never fails.
        /// </summary>
        public virtual bool DoCheck(TDPrice TDP)
        {
            return true;
        }

        public virtual string DoGetMessage(string brName, TDPrice TDP)
        {
            return "";
        }

        public override bool Check(BusinessRule aBusinessRule, object aDataSource)
        {
            TDPrice TDP = aDataSource as TDPrice;
            // Falls back to a DMLink's Owner only when the data source is not itself a TDPrice, so
            // the rule works both on the price object and on a link owned by it.
            TDP = TDP == null && (aDataSource is DMLink) ? (aDataSource as DMLink).Owner as TDPrice : TDP;
            if (TDP != null)
                return DoCheck(TDP);

            throw new BRCantBeApliedException(aBusinessRule, aDataSource);
        }

        /// <summary>
        /// Resolves the same way as Check but does not throw; if nothing resolves, DoGetMessage
        /// receives null.
        /// </summary>
        public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
        {
            TDPrice TDP = aDataSource as TDPrice;
            TDP = TDP == null && (aDataSource is DMLink) ? (aDataSource as DMLink).Owner as TDPrice : TDP;
            return DoGetMessage(aBusinessRule.Name, TDP);
        }
    }

    /// <summary>
    /// Same resolution and template pattern as BR_TDPrice, applied to ProductPrice.
    /// </summary>
    public class BR_ProductPrice : CustomBusinessRule
    {
        public virtual bool DoCheck(ProductPrice PP)
        {
            return true;
        }

        public virtual string DoGetMessage(string brName, ProductPrice PP)
        {
            return "";
        }

        public override bool Check(BusinessRule aBusinessRule, object aDataSource)
        {
            ProductPrice PP = aDataSource as ProductPrice;
            // A direct ProductPrice wins; otherwise the owner of a DMLink is tried, and a null
            // result makes Check throw.
            PP = PP == null && (aDataSource is DMLink) ? (aDataSource as DMLink).Owner as ProductPrice : PP;
            if (PP != null)
                return DoCheck(PP);

            throw new BRCantBeApliedException(aBusinessRule, aDataSource);
        }

        public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
        {
            // Unlike Check, an unresolved source reaches DoGetMessage as null rather than raising
            // an exception.
            ProductPrice PP = aDataSource as ProductPrice;
            PP = PP == null && (aDataSource is DMLink) ? (aDataSource as DMLink).Owner as ProductPrice : PP;
            return DoGetMessage(aBusinessRule.Name, PP);
        }
    }

    [RealisationOf("BR_TDPrice_Delete")]
    public class BR_TDPrice_Delete : BR_TDPrice
    {
        public override bool DoCheck(TDPrice TDP)
        {
            // Only entries after the first may be deleted: Index 0 fails, which the message
            // reports as the initial price, and Index 1 or more passes.
            return TDP.Index > 0;
        }

        public override string DoGetMessage(string brName, TDPrice TDP)
        {
            // Uses the parent ProductPrice's descriptor name and its string form to identify what
            // the price belongs to.
            return string.Format("You can not delete the initial price of {0} '{1}'", TDP.ProductPrice.Descriptor.Name, TDP.ProductPrice);
        }
    }

    [RealisationOf("BR_TDPrice_Price_NotLessThanZero")]
    public class BR_TDPrice_Price_NotLessThanZero : BR_TDPrice
    {
        public override bool DoCheck(TDPrice TDP)
        {
            // Zero is allowed; only strictly negative prices fail.
            return TDP.Price >= 0;
        }

        public override string DoGetMessage(string brName, TDPrice TDP)
        {
            return "The price should be not less than zero";
        }
    }
    #endregion
    #region ProductPrice
    [RealisationOf("BR_ProductPrice_PriceNotDefined")]
    public class BR_ProductPrice_PriceNotDefined : BR_ProductPrice
    {
        public override bool DoCheck(ProductPrice PP)
        {
            // Fails when no latest TDPrice exists, whatever its value would be.
            return PP.LastTDPrice != null;
        }

        public override string DoGetMessage(string brName, ProductPrice PP)
        {
            return string.Format("The price of {0} '{1}' is not defined", PP.Descriptor.Name, PP);
        }
    }

    [RealisationOf("BR_ProductPrice_Price_NotLessThanZero")]
    public class BR_ProductPrice_Price_NotLessThanZero : BR_ProductPrice
    {
        public override bool DoCheck(ProductPrice PP)
        {
            // A missing latest price passes here, because BR_ProductPrice_PriceNotDefined is the
            // rule that reports that case; only a present negative price fails.
            return PP.LastTDPrice == null || PP.LastTDPrice.Price >= 0;
        }

        public override string DoGetMessage(string brName, ProductPrice PP)
        {
            return string.Format("The price of {0} '{1}' should be not less than zero", PP.Descriptor.Name, PP);
        }
    }

    [RealisationOf("BR_ProductPrice_ActualContractPriceNotDefined")]
    public class BR_ProductPrice_ActualContractPriceNotDefined : BR_ProductPrice
    {
        public override bool DoCheck(ProductPrice PP)
        {
            // Same presence test as PriceNotDefined, but against the actual contract price.
            return PP.ActualContractTDPrice != null;
        }

        public override string DoGetMessage(string brName, ProductPrice PP)
        {
            return string.Format("The price of {0} '{1}' is not defined", PP.Descriptor.Name, PP);
        }
    }

    [RealisationOf("BR_ProductPrice_ActualContractPrice_NotLessThanZero")]
    public class BR_ProductPrice_ActualContractPrice_NotLessThanZero : BR_ProductPrice
    {
        public override bool DoCheck(ProductPrice PP)
        {
            // Example: a null contract price passes, 0 passes and -1 fails; the null case is left
            // to the ActualContractPriceNotDefined rule.
            return PP.ActualContractTDPrice == null || PP.ActualContractTDPrice.Price >= 0;
        }

        public override string DoGetMessage(string brName, ProductPrice PP)
        {
            return string.Format("The price of {0} '{1}' should be not less than zero", PP.Descriptor.Name, PP);
        }
    }
    #endregion
    #region ProductSummary
    /// <summary>
    /// Unlike most rules here, it has no GetMessage override and uses the inherited one.
    /// </summary>
    [RealisationOf("ProductSummary_FinalStock")]
    public class ProductSummary_FinalStock : CustomBusinessRule
    {
        public override bool Check(BusinessRule aBusinessRule, object aDataSource)
        {
            // Objects that are not ProductSummary pass instead of throwing; a final stock of
            // exactly 0 passes and a negative stock fails.
            return !(aDataSource is ProductSummary) || (aDataSource as ProductSummary).Stock >= 0;
        }
    }    
    #endregion
    #region PumpModel
    /// <summary>
    /// Template base for PumpModel rules, resolving the model directly or from a DMLink's Owner.
    /// </summary>
    public class BR_PumpModel : CustomBusinessRule
    {
        public virtual bool DoCheck(PumpModel PM)
        {
            return true;
        }

        public virtual string DoGetMessage(string brName, PumpModel PM)
        {
            return "";
        }

        public override bool Check(BusinessRule aBusinessRule, object aDataSource)
        {
            PumpModel PM = aDataSource as PumpModel;
            // The DMLink fallback is tried only when the data source is not already a PumpModel.
            PM = PM == null && (aDataSource is DMLink) ? (aDataSource as DMLink).Owner as PumpModel : PM;
            if (PM != null)
                return DoCheck(PM);

            throw new BRCantBeApliedException(aBusinessRule, aDataSource);
        }

        public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
        {
            PumpModel PM = aDataSource as PumpModel;
            PM = PM == null && (aDataSource is DMLink) ? (aDataSource as DMLink).Owner as PumpModel : PM;
            return DoGetMessage(aBusinessRule.Name, PM);
        }
    }

    [RealisationOf("BR_PumpModel_RodDiameter_NotLessThanZero")]
    public class BR_PumpModel_RodDiameter_NotLessThanZero : BR_PumpModel
    {
        public override bool DoCheck(PumpModel PM)
        {
            // Zero is accepted here; the GreaterThanZero rule adds the stricter check for one pump
            // action.
            return PM.sRodDiameter >= 0;
        }

        public override string DoGetMessage(string brName, PumpModel PM)
        {
            return string.Format("{0} of {1} '{2}' should be not less than zero", PM.AttributeName("RodDiameter"), PM.Descriptor.Name, PM.Name);
        }
    }

    [RealisationOf("BR_PumpModel_RodDiameter_GreaterThanZero")]
    public class BR_PumpModel_RodDiameter_GreaterThanZero : BR_PumpModel
    {
        public override bool DoCheck(PumpModel PM)
        {
            // Fails only when PumpAction is set, its ID equals DMConstants.pa_Double and
            // sRodDiameter is exactly 0. Example: PumpAction null passes, pa_Double with 0.5
            // passes, and pa_Double with 0 fails. A negative diameter passes here and is caught by
            // the NotLessThanZero rule.
            return PM.PumpAction == null || PM.PumpAction.ID != DMConstants.pa_Double || PM.sRodDiameter != 0 || PM.sRodDiameter > 0;
        }

        public override string DoGetMessage(string brName, PumpModel PM)
        {
            // Dereferences PumpAction freely, because a failed DoCheck implies PumpAction is
            // non-null.
            return string.Format("{0} of {1} '{2}' with {3} '{4}' should be greater than zero", PM.AttributeName("RodDiameter"), PM.Descriptor.Name, PM.Name, PM.PumpAction.Descriptor.Name, PM.PumpAction.Name);
        }
    }
    [RealisationOf("BR_PumpModel_StrokeLength_GreaterThanZero")]
    public class BR_PumpModel_StrokeLength_GreaterThanZero : BR_PumpModel
    {
        public override bool DoCheck(PumpModel PM)
        {
            // Strict: a stroke length of 0 fails as well as a negative one.
            return PM.sStrokeLength > 0;
        }

        public override string DoGetMessage(string brName, PumpModel PM)
        {
            return string.Format("{0} of {1} '{2}' should be greater than zero", PM.AttributeName("StrokeLength"), PM.Descriptor.Name, PM.Name);
        }
    }
    #endregion
    #region Rig
    /// <summary>
    /// Base for Rig rules. Its default message is the rule's own name rather than an empty string.
    /// </summary>
    public class BR_Rig : CustomBusinessRule
    {
        private Rig GetRig(object ds)
        {
            // For a DMLink only the Owner is considered; if the owner is not a Rig the result is
            // null and Check throws.
            return ds is DMLink ? (ds as DMLink).Owner as Rig : ds as Rig;
        }

        protected virtual bool DoCheck(Rig Rig)
        {
            return true;
        }

        protected virtual string DoGetMessage(string brName, Rig Rig)
        {
            return brName;
        }

        public override bool Check(BusinessRule aBusinessRule, object aDataSource)
        {
            Rig Rig = GetRig(aDataSource);
            if (Rig != null)
                return DoCheck(Rig);

            throw new BRCantBeApliedException(aBusinessRule, aDataSource);
        }

        public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
        {
            return DoGetMessage(aBusinessRule.Name, GetRig(aDataSource));
        }
    }

    /// <summary>
    /// Base for RigFirstSection rules, with the same resolution and default-message behaviour as
    /// BR_Rig.
    /// </summary>
    public class BR_RigFirstSection : CustomBusinessRule
    {
        private RigFirstSection GetRigFirstSection(object ds)
        {
            // A DMLink's Owner takes precedence; any other source must itself be a
            // RigFirstSection.
            return ds is DMLink ? (ds as DMLink).Owner as RigFirstSection : ds as RigFirstSection;
        }

        protected virtual bool DoCheck(RigFirstSection RigFirstSection)
        {
            return true;
        }

        protected virtual string DoGetMessage(string brName, RigFirstSection RigFirstSection)
        {
            return brName;
        }

        public override bool Check(BusinessRule aBusinessRule, object aDataSource)
        {
            RigFirstSection RigFirstSection = GetRigFirstSection(aDataSource);
            if (RigFirstSection != null)
                return DoCheck(RigFirstSection);

            throw new BRCantBeApliedException(aBusinessRule, aDataSource);
        }

        public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
        {
            return DoGetMessage(aBusinessRule.Name, GetRigFirstSection(aDataSource));
        }
    }

    [RealisationOf("BR_Rig_RKB_GreaterThanZero")]
    public class BR_Rig_RKB_GreaterThanZero : BR_Rig
    {
        protected override bool DoCheck(Rig Rig)
        {
            // Strictly positive: an RKB of 0 fails. Several first-section rules skip their check
            // when RKB is not positive and depend on this rule to report it.
            return Rig.sRKB > 0;
        }

        protected override string DoGetMessage(string brName, Rig Rig)
        {
            return string.Format("The value of [{0}].[{1}] should be greate than zero", Rig, Rig.AttributeName("RKB"));
        }
    }

    [RealisationOf("BR_RigFirstSection_TypeIsNotSupported")]
    public class BR_RigFirstSection_TypeIsNotSupported : BR_RigFirstSection
    {
        protected override bool DoCheck(RigFirstSection RFS)
        {
            // `|` binds tighter than `&&`, so the conductor-or-riser test runs only after RigType
            // and RigFirstSectionType are both known to be non-null. The rule passes only for a
            // type that is flagged as conductor or as riser.
            return RFS.Rig.RigType != null && RFS.Rig.RigType.RigFirstSectionType != null && RFS.Rig.RigType.IsFirstSectionConductor | RFS.Rig.RigType.IsFirstSectionRiser;
        }

        protected override string DoGetMessage(string brName, RigFirstSection RFS)
        {
            // Uses the descriptor's Code rather than its Name, together with the first-section
            // type.
            return string.Format("The {0} '{1}' is not supported", RFS.Rig.RigType.Descriptor.Code, RFS.Rig.RigType.RigFirstSectionType);
        }
    }

    [RealisationOf("BR_RigFirstSection_ODmGreaterThanIDm")]
    public class BR_RigFirstSection_ODmGreaterThanIDm : BR_RigFirstSection
    {
        protected override bool DoCheck(RigFirstSection RFS)
        {
            // Skipped when either diameter is missing or ODm is not positive, since those cases
            // belong to the other ODm and IDm rules. Example: ODm 9.625 with IDm 8.5 passes, and
            // equal values of 8 and 8 fail because the comparison is strict.
            return !RFS.sODm.HasValue || !RFS.sIDm.HasValue || !(RFS.sODm.Value > 0) || RFS.sODm.Value > RFS.sIDm.Value;
        }

        protected override string DoGetMessage(string brName, RigFirstSection RFS)
        {
            return string.Format("[{0}].[{1}] should be greate than [{0}].[{2}]", RFS, RFS.AttributeName("ODm"), RFS.AttributeName("IDm"));
        }
    }

    [RealisationOf("BR_RigFirstSection_ODm_GreaterThanZero")]
    public class BR_RigFirstSection_ODm_GreaterThanZero : BR_RigFirstSection
    {
        protected override bool DoCheck(RigFirstSection RFS)
        {
            // An unset outer diameter passes; a set value must be strictly above zero.
            return !RFS.sODm.HasValue || RFS.sODm.Value > 0;
        }

        protected override string DoGetMessage(string brName, RigFirstSection RFS)
        {
            // Reuses the shared out-of-bounds message with 0 as the bound.
            return ObjectValueOutOfBoundsException.GetMessage(RFS, RFS.Attribute("ODm"), 0D);
        }
    }

    [RealisationOf("BR_RigFirstSection_IDm_GreaterThanZero")]
    public class BR_RigFirstSection_IDm_GreaterThanZero : BR_RigFirstSection
    {
        protected override bool DoCheck(RigFirstSection RFS)
        {
            // Same rule as for ODm, applied to the inner diameter.
            return !RFS.sIDm.HasValue || RFS.sIDm.Value > 0;
        }

        protected override string DoGetMessage(string brName, RigFirstSection RFS)
        {
            return ObjectValueOutOfBoundsException.GetMessage(RFS, RFS.Attribute("IDm"), 0D);
        }
    }

    [RealisationOf("BR_RigFirstSection_BOPStackLengthLessRigRKB")]
    public class BR_RigFirstSection_BOPStackLengthLessRigRKB : BR_RigFirstSection
    {
        protected override bool DoCheck(RigFirstSection RFS)
        {
            // Applies only to risers with a positive rig RKB. Example: RKB 25 with BOP stack
            // length 30 fails, and length 25 also fails because it must be strictly less.
            return !RFS.IsRiser || !(RFS.Rig.sRKB > 0) || RFS.Rig.sRKB > RFS.sBOPStackLength;
        }

        protected override string DoGetMessage(string brName, RigFirstSection RFS)
        {
            return string.Format("The value of [{0}].[{1}] must be less than the value of [{2}].[{3}]", RFS, RFS.AttributeName("BOPStackLength"), RFS.Rig, RFS.Rig.AttributeName("RKB"));
        }
    }

    [RealisationOf("BR_RigFirstSection_BOPStackLengthGreaterThanZero")]
    public class BR_RigFirstSection_BOPStackLengthGreaterThanZero : BR_RigFirstSection
    {
        protected override bool DoCheck(RigFirstSection RFS)
        {
            // Conductors and other non-riser sections pass unconditionally.
            return !RFS.IsRiser || RFS.sBOPStackLength > 0;
        }

        protected override string DoGetMessage(string brName, RigFirstSection RFS)
        {
            return string.Format("The value of [{0}].[{1}] should be greate than zero", RFS, RFS.AttributeName("BOPStackLength"));
        }
    }

    [RealisationOf("BR_RigFirstSection_RiserLengthGreaterThanZero")]
    public class BR_RigFirstSection_RiserLengthGreaterThanZero : BR_RigFirstSection
    {
        protected override bool DoCheck(RigFirstSection RFS)
        {
            // A riser's length is checked only when RKB is positive and a pipe is assigned;
            // without a pipe there is no length to require.
            return !RFS.IsRiser || !(RFS.Rig.sRKB > 0) || RFS.Pipe == null || RFS.sLength > 0;
        }

        protected override string DoGetMessage(string brName, RigFirstSection RFS)
        {
            return string.Format("The value of [{0}].[{1}] should be greate than zero", RFS, RFS.AttributeName("Length"));
        }
    }

    [RealisationOf("BR_RigFirstSection_ConductorLengthGreaterThanRKB")]
    public class BR_RigFirstSection_ConductorLengthGreaterThanRKB : BR_RigFirstSection
    {
        protected override bool DoCheck(RigFirstSection RFS)
        {
            // A conductor with a pipe must reach past the RKB. Example: RKB 25 with length 20 or
            // 25 fails, and length 30 passes.
            return !RFS.IsConductor || !(RFS.Rig.sRKB > 0) || RFS.Pipe == null || RFS.sLength > RFS.Rig.sRKB;
        }

        protected override string DoGetMessage(string brName, RigFirstSection RFS)
        {
            return string.Format("The value of [{0}].[{1}] should be greate than the value of [{2}].[{3}]", RFS, RFS.AttributeName("Length"), RFS.Rig, RFS.Rig.AttributeName("RKB"));
        }
    }
    #endregion
    #region RigActivity
    [RealisationOf("BR_RA_StartWellSection")]
    public class BR_RA_StartWellSection : CustomBusinessRule
    {
        /// <summary>
        /// Casts without a type check, so the data source must be a RigActivity. Activities with no
        /// well section, or whose section has no parent, pass.
        /// </summary>
        public override bool Check(BusinessRule aBusinessRule, object aDataSource)
        {
            RigActivity RA = aDataSource as RigActivity;
            if (RA.WellSection == null || RA.WellSection.ParentWellSection == null)
                return true;
            // The deepest reachable depth starts at the larger of the rig's first-section length
            // and its RKB.
            double iMD_Max = Math.Max(RA.AWD.Rig.RigFirstSection.sLength, RA.AWD.Rig.sRKB);
            // Walks backwards over the earlier activities in the same list, from just before this
            // one down to index 0, and raises the maximum with each parent-section bit's MD out.
            for (int index = RA.Index - 1; index >= 0; index--)
            {
                RigActivity RA_B = RA.List[index] as RigActivity;
                if (RA_B.WellSection == RA.WellSection.ParentWellSection)
                    if (RA_B.BitRun != null && RA_B.BitRun.Bit.sMDOut != null)
                        iMD_Max = Math.Max(iMD_Max, RA_B.BitRun.Bit.sMDOut.Value);
            }

            // Example: first-section length 100 and RKB 25 give 100; an earlier parent-section bit
            // with MD out 1500 raises it to 1500. A top MD of 1480 passes and 1600 fails.
            return iMD_Max >= RA.WellSection.sTopMD;
        }

        public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
        {
            // The rule's name is used as a format string, with the well section name as its first
            // argument.
            return string.Format(aBusinessRule.Name, (aDataSource as RigActivity).WellSection.Name);
        }
    }
    [RealisationOf("BR_RC_CementingDate")]
    public class BR_RC_CementingDate: CustomBusinessRule
    {        
        /// <summary>
        /// Assumes the owner implements ITimeInterval. Both bounds are passed to the shared
        /// out-of-bounds message.
        /// </summary>
        public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
        {
            RunCasing realRunCasing = aDataSource as RunCasing;
            ITimeInterval realDescriptor = realRunCasing.Owner as ITimeInterval;
            
            return ObjectValueOutOfBoundsException.GetMessage(realRunCasing, realRunCasing.Descriptor.Attributes["CementingStartDate"], realRunCasing.Owner.GetValue(realDescriptor.Start, true), realRunCasing.Owner.GetValue(realDescriptor.End, true));            
        }

        public override bool Check(BusinessRule aBusinessRule, object aDataSource)
        {
            if (!(aDataSource is RunCasing))
                throw new BRCantBeApliedException(aBusinessRule, aDataSource);

            RunCasing realRunCasing = aDataSource as RunCasing;
            ITimeInterval realDescriptor = realRunCasing.Owner as ITimeInterval;

            // Owners without a time interval have no bounds to check, so the rule passes.
            if (realDescriptor == null)
                return true;

            var start = realRunCasing.Owner.GetValue(realDescriptor.Start, true);
            var end = realRunCasing.Owner.GetValue(realDescriptor.End, true);

            // Each bound is checked only when it has a value, and both comparisons are strict, so
            // a cementing start equal to the interval's start or end fails. A non-null bound is
            // cast to DateTime.
            if (start != null && !(realRunCasing.CementingStartDate > (DateTime)start))
                return false;
            else if (end != null && !(realRunCasing.CementingStartDate < (DateTime)end))
                return false;

            return true;
        }
    }
    #endregion
    #region SolidsAnalysis
    [RealisationOf("BR_SAFMW_LGSCorrected_CantGreater_RetortSolids")]
    public class BR_SAFMW_LGSCorrected_CantGreater_RetortSolids : CustomBusinessRule
    {
        /// <summary>
        /// The mud properties are found two Owner levels above the analysis; if either object is
        /// missing the rule throws rather than passing.
        /// </summary>
        public override bool Check(BusinessRule aBusinessRule, object aDataSource)
        {
            SolidsAnalysisFMW solidsAnalysis = aDataSource as SolidsAnalysisFMW;
            MudProperties mudProperties = solidsAnalysis != null && solidsAnalysis.Owner != null ? solidsAnalysis.Owner.Owner : null;

            if (solidsAnalysis != null && mudProperties != null)
                return solidsAnalysis.LGSCorrected.HasValue ? solidsAnalysis.LGSCorrected.Value <= mudProperties.SolidsContent : true;

            throw new BRCantBeApliedException(aBusinessRule, aDataSource);
        }

        public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
        {
            SolidsAnalysisFMW solidsAnalysis = aDataSource as SolidsAnalysisFMW;
            MudProperties mudProperties = solidsAnalysis != null && solidsAnalysis.Owner != null ? solidsAnalysis.Owner.Owner : null;
            // The rule's name is the format string: {0} is the formatted LGSCorrected and {1} the
            // mud's SolidsContent, each rendered as empty text when unavailable.
            return string.Format(aBusinessRule.Name, solidsAnalysis == null || !solidsAnalysis.LGSCorrected.HasValue ? "" : solidsAnalysis.GetAsString("LGSCorrected"), mudProperties == null ? "" : mudProperties.GetAsString("SolidsContent"));
        }
    }

    [RealisationOf("BR_SAFMUW_LGSCorrected_CantGreater_RetortSolids")]
    public class BR_SAFMUW_LGSCorrected_CantGreater_RetortSolids : CustomBusinessRule
    {
        /// <summary>
        /// Same check as the FMW rule, applied to SolidsAnalysisFMUW and reached through the same
        /// two-level Owner chain.
        /// </summary>
        public override bool Check(BusinessRule aBusinessRule, object aDataSource)
        {
            SolidsAnalysisFMUW solidsAnalysis = aDataSource as SolidsAnalysisFMUW;
            MudProperties mudProperties = solidsAnalysis != null && solidsAnalysis.Owner != null ? solidsAnalysis.Owner.Owner : null;

            if (solidsAnalysis != null && mudProperties != null)
                return solidsAnalysis.LGSCorrected.HasValue ? solidsAnalysis.LGSCorrected.Value <= mudProperties.SolidsContent : true;

            throw new BRCantBeApliedException(aBusinessRule, aDataSource);
        }

        public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
        {
            SolidsAnalysisFMUW solidsAnalysis = aDataSource as SolidsAnalysisFMUW;
            MudProperties mudProperties = solidsAnalysis != null && solidsAnalysis.Owner != null ? solidsAnalysis.Owner.Owner : null;

            // Same message layout as the FMW rule, with {0} as LGSCorrected and {1} as
            // SolidsContent.
            return string.Format(aBusinessRule.Name, solidsAnalysis == null || !solidsAnalysis.LGSCorrected.HasValue ? "" : solidsAnalysis.GetAsString("LGSCorrected"), mudProperties == null ? "" : mudProperties.GetAsString("SolidsContent"));
        }
    }

    [RealisationOf("BR_SAWBM_LGSVolP_CantGreater_RetortSolids")]
    public class BR_SAWBM_LGSVolP_CantGreater_RetortSolids : CustomBusinessRule
    {
        /// <summary>
        /// For water-based analyses LGSVolP is the value compared with SolidsContent, found through
        /// the same Owner chain.
        /// </summary>
        public override bool Check(BusinessRule aBusinessRule, object aDataSource)
        {
            SolidsAnalysisWBMT solidsAnalysis = aDataSource as SolidsAnalysisWBMT;
            MudProperties mudProperties = solidsAnalysis != null && solidsAnalysis.Owner != null ? solidsAnalysis.Owner.Owner : null;

            if (solidsAnalysis != null && mudProperties != null)
                return solidsAnalysis.LGSVolP.HasValue ? solidsAnalysis.LGSVolP.Value <= mudProperties.SolidsContent : true;

            throw new BRCantBeApliedException(aBusinessRule, aDataSource);
        }

        public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
        {
            SolidsAnalysisWBMT solidsAnalysis = aDataSource as SolidsAnalysisWBMT;
            MudProperties mudProperties = solidsAnalysis != null && solidsAnalysis.Owner != null ? solidsAnalysis.Owner.Owner : null;

            return string.Format(aBusinessRule.Name, solidsAnalysis == null || !solidsAnalysis.LGSVolP.HasValue ? "" : solidsAnalysis.GetAsString("LGSVolP"), mudProperties == null ? "" : mudProperties.GetAsString("SolidsContent"));
        }
    }

    [RealisationOf("BR_SAOBM_LGSVolP_CantGreater_RetortSolids")]
    public class BR_SAOBM_LGSVolP_CantGreater_RetortSolids : CustomBusinessRule
    {
        public override bool Check(BusinessRule aBusinessRule, object aDataSource)
        {
            SolidsAnalysisOBM solidsAnalysis = aDataSource as SolidsAnalysisOBM;
            // The oil-based analysis exposes MudProperties directly instead of through the Owner
            // chain the other solids rules use.
            MudProperties mudProperties = solidsAnalysis != null ? solidsAnalysis.MudProperties : null;

            if (solidsAnalysis != null && mudProperties != null)
                return solidsAnalysis.LGSVolP.HasValue ? solidsAnalysis.LGSVolP.Value <= mudProperties.SolidsContent : true;

            throw new BRCantBeApliedException(aBusinessRule, aDataSource);
        }

        public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
        {
            SolidsAnalysisOBM solidsAnalysis = aDataSource as SolidsAnalysisOBM;
            MudProperties mudProperties = solidsAnalysis != null ? solidsAnalysis.MudProperties : null;

            // Format arguments match the WBM rule: {0} is LGSVolP and {1} is SolidsContent.
            return string.Format(aBusinessRule.Name, solidsAnalysis == null || !solidsAnalysis.LGSVolP.HasValue ? "" : solidsAnalysis.GetAsString("LGSVolP"), mudProperties == null ? "" : mudProperties.GetAsString("SolidsContent"));
        }
    }
    #endregion
    #region Volume
    #region ProductVolume
    /// <summary>
    /// Template base for ProductVolume rules, resolving the volume directly or from a DMLink's
    /// Owner.
    /// </summary>
    public class BR_ProductVolume : CustomBusinessRule
    {
        public virtual bool DoCheck(ProductVolume PV)
        {
            return true;
        }

        public virtual string DoGetMessage(string brName, ProductVolume PV)
        {
            return "";
        }

        public override bool Check(BusinessRule aBusinessRule, object aDataSource)
        {
            ProductVolume PV = aDataSource as ProductVolume;
            // The DMLink fallback is used only when the data source is not already a
            // ProductVolume; otherwise Check throws when nothing resolves.
            PV = PV == null && (aDataSource is DMLink) ? (aDataSource as DMLink).Owner as ProductVolume : PV;
            if (PV != null)
                return DoCheck(PV);

            throw new BRCantBeApliedException(aBusinessRule, aDataSource);
        }

        public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
        {
            ProductVolume PV = aDataSource as ProductVolume;
            PV = PV == null && (aDataSource is DMLink) ? (aDataSource as DMLink).Owner as ProductVolume : PV;
            return DoGetMessage(aBusinessRule.Name, PV);
        }
    }

    [RealisationOf("BR_ProductVolume_Volume_NotLessThanZero")]
    public class BR_ProductVolume_Volume_NotLessThanZero : BR_ProductVolume
    {
        public override bool DoCheck(ProductVolume PV)
        {
            // Zero volume is allowed; only a negative value fails.
            return PV.sVolume >= 0;
        }

        public override string DoGetMessage(string brName, ProductVolume PV)
        {
            // Identifies the volume by its attribute display name, its descriptor name and its own
            // name.
            return string.Format("The {0} of {1} '{2}' should be not less than zero", PV.AttributeName("Volume"), PV.Descriptor.Name, PV.Name);
        }
    }
    #endregion       
    #endregion    
    #endregion
}
