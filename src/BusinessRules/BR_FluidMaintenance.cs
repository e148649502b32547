/*
 * Rules for FluidMaintenance built on BR_FluidMaintenance. The base class resolves the rule source
 * to a FluidMaintenance, directly or through a DMLink's Owner, and dispatches to the overridable
 * DoCheck and DoGetMessage. The volume and density rules check sign. The two final-volume rules
 * apply only when sFinalVolume has a value, so an unset final volume never fails them. The base
 * defaults pass and return an empty message, and each subclass here overrides both methods.
 */
namespace DataModel.BusinessRules 
{
	using Kernel;

	/// <summary>
	/// Base BR class for FluidMaintenance
	/// </summary>
	public class BR_FluidMaintenance : Kernel.Data.CustomBusinessRule
	{
		public virtual bool DoCheck(FluidMaintenance FM)
		{
			return true;
		}

		public virtual string DoGetMessage(string brName, FluidMaintenance FM)
		{
			return "";
		}

		/// <summary>
		/// Throws BRCantBeApliedException when the source is neither a FluidMaintenance nor a link
		/// whose Owner is one.
		/// </summary>
		public override bool Check(Kernel.Description.BusinessRule aBusinessRule, object aDataSource)
		{
			FluidMaintenance lTyped = aDataSource as FluidMaintenance;
			lTyped = lTyped == null && aDataSource is Kernel.Data.DMLink ? (aDataSource as Kernel.Data.DMLink).Owner as FluidMaintenance : lTyped;
			if (lTyped != null)
			{
				return DoCheck(lTyped);
			}
			else
				throw new Kernel.Data.BRCantBeApliedException(aBusinessRule, aDataSource);
		}		

		/// <summary>
		/// Uses the same resolution as Check without the exception, so an unmatched source is
		/// passed on as null.
		/// </summary>
		public override string GetMessage(Kernel.Description.BusinessRule aBusinessRule, object aDataSource)
		{
			FluidMaintenance lTyped = aDataSource as FluidMaintenance;
			lTyped = lTyped == null && aDataSource is Kernel.Data.DMLink ? (aDataSource as Kernel.Data.DMLink).Owner as FluidMaintenance : lTyped;
			return DoGetMessage(aBusinessRule.Name, lTyped);
		}
	}

    /// <summary>
    /// Class is to check if 'FinalVolume' is greater than zero
    /// </summary>
    [RealisationOf("BR_FluidMaintenance_FinalVolume_GreaterThanZero")]
    public class BR_FluidMaintenance_FinalVolume_GreaterThanZero : BR_FluidMaintenance
    {
        /// <summary>
        /// An unset final volume passes. A set value of 0 fails, because the bound is exclusive.
        /// </summary>
        public override bool DoCheck(FluidMaintenance FM)
        {
            if (!FM.sFinalVolume.HasValue)
            {
                return true;
            }
            return FM.sFinalVolume.Value > 0;
        }

        public override string DoGetMessage(string brName, FluidMaintenance FM)
        {
            return string.Format("The {0} of {1} should be greater than zero", FM.AttributeName("FinalVolume"), FM);
        }
    }

    /// <summary>
    /// Class is to check if 'InitialVolume' is not less than zero
    /// </summary>
    [RealisationOf("BR_FluidMaintenance_InitialVolume_NotLessThanZero")]
    public class BR_FluidMaintenance_InitialVolume_NotLessThanZero : BR_FluidMaintenance
    {
        /// <summary>
        /// The bound is inclusive: an initial volume of 0 passes and any negative value fails.
        /// </summary>
        public override bool DoCheck(FluidMaintenance FM)
        {
            return FM.sInitialVolume >= 0;
        }

        public override string DoGetMessage(string brName, FluidMaintenance FM)
        {
            return string.Format("The {0} of {1} should be not less than zero", FM.AttributeName("InitialVolume"), FM);
        }
    }

    /// <summary>
    /// Class is to check if 'InitialDensity' is not less than zero
    /// </summary>
    [RealisationOf("BR_FluidMaintenance_InitialDensity_NotLessThanZero")]
    public class BR_FluidMaintenance_InitialDensity_NotLessThanZero : BR_FluidMaintenance
    {
        /// <summary>
        /// Zero density is accepted here, unlike the FluidMixing density rules, which require a
        /// value above zero.
        /// </summary>
        public override bool DoCheck(FluidMaintenance FM)
        {
            return FM.sInitialDensity >= 0;
        }

        public override string DoGetMessage(string brName, FluidMaintenance FM)
        {
            return string.Format("The {0} of {1} should be not less than zero", FM.AttributeName("InitialDensity"), FM);
        }
    }

    /// <summary>
    /// Class is to check if 'DesiredDensity' is not less than zero
    /// </summary>
    [RealisationOf("BR_FluidMaintenance_DesiredDensity_NotLessThanZero")]
    public class BR_FluidMaintenance_DesiredDensity_NotLessThanZero : BR_FluidMaintenance
    {
        /// <summary>
        /// The bound is inclusive: a desired density of 0 passes.
        /// </summary>
        public override bool DoCheck(FluidMaintenance FM)
        {
            return FM.sDesiredDensity >= 0;
        }

        public override string DoGetMessage(string brName, FluidMaintenance FM)
        {
            return string.Format("The {0} of {1} should be not less than zero", FM.AttributeName("DesiredDensity"), FM);
        }
    }

    /// <summary>
    /// Class is to check if 'AppliedVolume' is not greater than 'FinalVolume'
    /// </summary>
    [RealisationOf("BR_FluidMaintenance_AppliedVolume_LessThanFinalVolume")]
    public class BR_FluidMaintenance_AppliedVolume_LessThanFinalVolume : BR_FluidMaintenance
    {
        /// <summary>
        /// Skipped when FinalVolume is unset. Otherwise equality passes, so an applied volume of 10
        /// against a final volume of 10 is accepted and 10.1 is rejected.
        /// </summary>
        public override bool DoCheck(FluidMaintenance FM)
        {
            if (!FM.sFinalVolume.HasValue)
            {
                return true;
            }
            return FM.sAppliedVolume <= FM.sFinalVolume.Value;
        }

        public override string DoGetMessage(string brName, FluidMaintenance FM)
        {
            // The message names both attributes by display name, with the object's text between
            // them.
            return string.Format("{0} of {1} should be not greater than {2}", FM.AttributeName("AppliedVolume"), FM, FM.AttributeName("FinalVolume"));
        }
    }
}
