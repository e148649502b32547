/*
 * Rules for FluidMixing built on BR_FluidMixing. The base class accepts either a FluidMixing or a
 * DMLink owned by one and forwards to the overridable DoCheck and DoGetMessage. The subclasses
 * keep the oil ratio within 0 to 100 inclusive, require positive volume and densities, and require
 * a non-negative LGS concentration. Three checks depend on other state: the LGS specific gravity
 * rule applies only when sLGSConcentration is above zero, the external volume rule only when
 * UseExternalVolume is set, and the final density rule only when sFinalDensity has a value.
 */
namespace DataModel.BusinessRules 
{
	using Kernel;

	/// <summary>
	/// Base BR class for FluidMixing
	/// </summary>
	public class BR_FluidMixing : Kernel.Data.CustomBusinessRule
	{
		public virtual bool DoCheck(FluidMixing FM)
		{
			return true;
		}

		public virtual string DoGetMessage(string brName, FluidMixing FM)
		{
			return "";
		}

		/// <summary>
		/// Any source other than a FluidMixing or a link owned by one throws
		/// BRCantBeApliedException rather than returning a result.
		/// </summary>
		public override bool Check(Kernel.Description.BusinessRule aBusinessRule, object aDataSource)
		{
			FluidMixing lTyped = aDataSource as FluidMixing;
			lTyped = lTyped == null && aDataSource is Kernel.Data.DMLink ? (aDataSource as Kernel.Data.DMLink).Owner as FluidMixing : lTyped;
			if (lTyped != null)
			{
				return DoCheck(lTyped);
			}
			else
				throw new Kernel.Data.BRCantBeApliedException(aBusinessRule, aDataSource);
		}		

		/// <summary>
		/// Does not throw; an unresolved source is handed to DoGetMessage as null.
		/// </summary>
		public override string GetMessage(Kernel.Description.BusinessRule aBusinessRule, object aDataSource)
		{
			FluidMixing lTyped = aDataSource as FluidMixing;
			lTyped = lTyped == null && aDataSource is Kernel.Data.DMLink ? (aDataSource as Kernel.Data.DMLink).Owner as FluidMixing : lTyped;
			return DoGetMessage(aBusinessRule.Name, lTyped);
		}
	}

    /// <summary>
    /// Class is to check if OilRatio is between 0 and 100
    /// </summary>
    [RealisationOf("BR_FluidMixing_OilRatio_Bounds_0_100")]
    public class BR_FluidMixing_OilRatio_Bounds_0_100 : BR_FluidMixing
    {
        /// <summary>
        /// Both ends are inclusive: 0 and 100 pass, 100.5 fails. The non-short-circuit &amp;
        /// evaluates both comparisons, giving the same result as &amp;&amp; here.
        /// </summary>
        public override bool DoCheck(FluidMixing FM)
        {
            return FM.sOilRatio >= 0 & FM.sOilRatio <= 100;
        }

        public override string DoGetMessage(string brName, FluidMixing FM)
        {
            return string.Format("The {0} of '{1}' should be in the range [0..100]", FM.AttributeName("OilRatio"), FM);
        }
    }

    /// <summary>
    /// Class is to check if MixingVolume is greater than zero
    /// </summary>
    [RealisationOf("BR_FluidMixing_Volume_GreaterThanZero")]
    public class BR_FluidMixing_Volume_GreaterThanZero : BR_FluidMixing
    {
        /// <summary>
        /// The bound is strict: a mixing volume of 0 fails.
        /// </summary>
        public override bool DoCheck(FluidMixing FM)
        {
            return FM.sVolume > 0;
        }

        public override string DoGetMessage(string brName, FluidMixing FM)
        {
            return string.Format("The {0} of '{1}' should be greater than zero", FM.AttributeName("Volume"), FM);
        }
    }

    /// <summary>
    /// Class is to check if 'LGSSpGravity' is greater than zero
    /// </summary>
    [RealisationOf("BR_FluidMixing_LGSSpGravity_GreaterThanZero")]
    public class BR_FluidMixing_LGSSpGravity_GreaterThanZero : BR_FluidMixing
    {
        /// <summary>
        /// Specific gravity is checked only when LGS is present. A concentration of 0 or below
        /// passes with any gravity, while a concentration of 5 with gravity 0 fails.
        /// </summary>
        public override bool DoCheck(FluidMixing FM)
        {
            if (!(FM.sLGSConcentration > 0))
            {
                return true;
            }
            return FM.sLGSSpGravity > 0;
        }

        public override string DoGetMessage(string brName, FluidMixing FM)
        {
            return string.Format("The {0} of '{1}' should be greater than zero", FM.AttributeName("LGSSpGravity"), FM);
        }
    }

    /// <summary>
    /// Class is to check if 'FinalDensity' is greater than zero
    /// </summary>
    [RealisationOf("BR_FluidMixing_FinalDensity_GreaterThanZero")]
    public class BR_FluidMixing_FinalDensity_GreaterThanZero : BR_FluidMixing
    {
        /// <summary>
        /// An unset final density passes; a set value must be strictly positive.
        /// </summary>
        public override bool DoCheck(FluidMixing FM)
        {
            if (!FM.sFinalDensity.HasValue)
            {
                return true;
            }

            return FM.sFinalDensity.Value > 0;
        }

        public override string DoGetMessage(string brName, FluidMixing FM)
        {
            return string.Format("The {0} of '{1}' should be greater than zero", FM.AttributeName("FinalDensity"), FM);
        }
    }

    /// <summary>
    /// Class is to check if 'DesiredDensity' is greater than zero
    /// </summary>
    [RealisationOf("BR_FluidMixing_DesiredDensity_GreaterThanZero")]
    public class BR_FluidMixing_DesiredDensity_GreaterThanZero : BR_FluidMixing
    {
        /// <summary>
        /// There is no skip condition: every mixing must have a desired density above zero.
        /// </summary>
        public override bool DoCheck(FluidMixing FM)
        {
            return FM.sDesiredDensity > 0;
        }

        public override string DoGetMessage(string brName, FluidMixing FM)
        {
            return string.Format("The {0} of '{1}' should be greater than zero", FM.AttributeName("DesiredDensity"), FM);
        }
    }
    
    /// <summary>
    /// Class is to check if 'ExternalVolume' is greater than zero
    /// </summary>
    [RealisationOf("BR_FluidMixing_ExternalVolume_GreaterThanZero")]
    public class BR_FluidMixing_ExternalVolume_GreaterThanZero : BR_FluidMixing
    {
        /// <summary>
        /// Enforced only when UseExternalVolume is true; otherwise the stored external volume is
        /// not looked at.
        /// </summary>
        public override bool DoCheck(FluidMixing FM)
        {
            if (!FM.UseExternalVolume)
            {
                return true;
            }
            return FM.sExternalVolume > 0;
        }

        public override string DoGetMessage(string brName, FluidMixing FM)
        {
            return string.Format("The {0} of '{1}' should be greater than zero", FM.AttributeName("ExternalVolume"), FM);
        }
    }

    /// <summary>
    /// Class is to check if LGSConcentration is not less than zero
    /// </summary>
    [RealisationOf("BR_FluidMixing_LGSConcentration_NotLessThanZero")]
    public class BR_FluidMixing_LGSConcentration_NotLessThanZero : BR_FluidMixing
    {
        /// <summary>
        /// Zero concentration is allowed, and it is also the value that makes the LGS specific
        /// gravity rule pass without checking gravity.
        /// </summary>
        public override bool DoCheck(FluidMixing FM)
        {
            return FM.sLGSConcentration >= 0;
        }

        public override string DoGetMessage(string brName, FluidMixing FM)
        {
            return string.Format("The {0} of '{1}' should be not less than zero", FM.AttributeName("LGSConcentration"), FM);
        }
    }
}
