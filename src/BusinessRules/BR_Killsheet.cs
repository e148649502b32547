/*
 * Rules for Killsheet built on BR_Killsheet, which resolves the rule source to a Killsheet,
 * directly or through a DMLink's Owner, and forwards to DoCheck and DoGetMessage. Each subclass
 * requires one value to be strictly greater than zero; OMW is checked only when it has a value.
 * All messages come from the kernel's ObjectValueOutOfBoundsException formatter with lower bound
 * 0.0, no upper bound and Exclusive bounds, so the text matches the strict tests.
 */
namespace DataModel.BusinessRules 
{
	using Kernel;

	/// <summary>
	/// Base BR class for Killsheet
	/// </summary>
	public class BR_Killsheet : Kernel.Data.CustomBusinessRule
	{
		public virtual bool DoCheck(Killsheet KS)
		{
			return true;
		}

		public virtual string DoGetMessage(string brName, Killsheet KS)
		{
			return "";
		}

		/// <summary>
		/// Throws BRCantBeApliedException for a source that is neither a Killsheet nor a link owned
		/// by one.
		/// </summary>
		public override bool Check(Kernel.Description.BusinessRule aBusinessRule, object aDataSource)
		{
			Killsheet lTyped = aDataSource as Killsheet;
			lTyped = lTyped == null && aDataSource is Kernel.Data.DMLink ? (aDataSource as Kernel.Data.DMLink).Owner as Killsheet : lTyped;
			if (lTyped != null)
			{
				return DoCheck(lTyped);
			}
			else
				throw new Kernel.Data.BRCantBeApliedException(aBusinessRule, aDataSource);
		}		

		/// <summary>
		/// Resolves the source without throwing, so DoGetMessage may receive null.
		/// </summary>
		public override string GetMessage(Kernel.Description.BusinessRule aBusinessRule, object aDataSource)
		{
			Killsheet lTyped = aDataSource as Killsheet;
			lTyped = lTyped == null && aDataSource is Kernel.Data.DMLink ? (aDataSource as Kernel.Data.DMLink).Owner as Killsheet : lTyped;
			return DoGetMessage(aBusinessRule.Name, lTyped);
		}
	}

    /// <summary>
    /// Class is to check if SCR is greater than zero
    /// </summary>
    [RealisationOf("BR_Killsheet_SCR_GreaterThanZero")]
    public class BR_Killsheet_SCR_GreaterThanZero : BR_Killsheet
    {
        /// <summary>
        /// The bound is strict: an SCR of 0 fails.
        /// </summary>
        public override bool DoCheck(Killsheet KS)
        {
            return KS.sSCR > 0;
        }
        public override string DoGetMessage(string brName, Killsheet KS)
        {
            // Uses an exclusive lower bound of 0.0 with no upper bound, the same call shape as
            // every rule in this file.
            return Kernel.Data.ObjectValueOutOfBoundsException.GetMessage(KS, KS.Attribute("SCR"), 0.0, null, Kernel.Data.BoundsRules.Exclusive, true);
        }
    }
    
    /// <summary>
    /// Class is to check if SCRP is greater than zero
    /// </summary>
    [RealisationOf("BR_Killsheet_SCRP_GreaterThanZero")]
    public class BR_Killsheet_SCRP_GreaterThanZero : BR_Killsheet
    {
        /// <summary>
        /// As with SCR, a value of 0 fails.
        /// </summary>
        public override bool DoCheck(Killsheet KS)
        {
            return KS.sSCRP > 0;
        }
        public override string DoGetMessage(string brName, Killsheet KS)
        {
            return Kernel.Data.ObjectValueOutOfBoundsException.GetMessage(KS, KS.Attribute("SCRP"), 0.0, null, Kernel.Data.BoundsRules.Exclusive, true);
        }
    }
    
    /// <summary>
    /// Class is to check if SCSD is greater than zero
    /// </summary>
    [RealisationOf("BR_Killsheet_SCSD_GreaterThanZero")]
    public class BR_Killsheet_SCSD_GreaterThanZero : BR_Killsheet
    {
        /// <summary>
        /// Applies the same strictly positive bound to SCSD.
        /// </summary>
        public override bool DoCheck(Killsheet KS)
        {
            return KS.sSCSD > 0;
        }
        public override string DoGetMessage(string brName, Killsheet KS)
        {
            return Kernel.Data.ObjectValueOutOfBoundsException.GetMessage(KS, KS.Attribute("SCSD"), 0.0, null, Kernel.Data.BoundsRules.Exclusive, true);
        }
    }
    
    /// <summary>
    /// Class is to check if OMW is greater than zero
    /// </summary>
    [RealisationOf("BR_Killsheet_OMW_GreaterThanZero")]
    public class BR_Killsheet_OMW_GreaterThanZero : BR_Killsheet
    {
        /// <summary>
        /// An unset OMW passes; a set value of 0 fails.
        /// </summary>
        public override bool DoCheck(Killsheet KS)
        {
            if (!KS.sOMW.HasValue)
            {
                return true;
            }
            return KS.sOMW.Value > 0;
        }

        public override string DoGetMessage(string brName, Killsheet KS)
        {
            return Kernel.Data.ObjectValueOutOfBoundsException.GetMessage(KS, KS.Attribute("OMW"), 0.0, null, Kernel.Data.BoundsRules.Exclusive, true);
        }
    }
    
    /// <summary>
    /// Class is to check if SIDP is greater than zero
    /// </summary>
    [RealisationOf("BR_Killsheet_SIDP_GreaterThanZero")]
    public class BR_Killsheet_SIDP_GreaterThanZero : BR_Killsheet
    {
        /// <summary>
        /// Must be strictly positive: an SIDP of 0 fails.
        /// </summary>
        public override bool DoCheck(Killsheet KS)
        {
            return KS.sSIDP > 0;
        }
        public override string DoGetMessage(string brName, Killsheet KS)
        {
            return Kernel.Data.ObjectValueOutOfBoundsException.GetMessage(KS, KS.Attribute("SIDP"), 0.0, null, Kernel.Data.BoundsRules.Exclusive, true);
        }
    }
}
