/*
 * Rules for FluidAmount. BR_FluidAmount turns the generic rule source into a FluidAmount, using a
 * DMLink's Owner when the source is a link, and forwards to DoCheck and DoGetMessage. Those
 * defaults pass and return an empty message; the subclass overrides them to require a non-negative
 * Volume.
 */
namespace DataModel.BusinessRules 
{
	using Kernel;

	/// <summary>
	/// Base BR class for FluidAmount
	/// </summary>
	public class BR_FluidAmount : Kernel.Data.CustomBusinessRule
	{
		public virtual bool DoCheck(FluidAmount FA)
		{
			return true;
		}

		public virtual string DoGetMessage(string brName, FluidAmount FA)
		{
			return "";
		}

		/// <summary>
		/// A source that is neither a FluidAmount nor a link owned by one throws
		/// BRCantBeApliedException instead of passing or failing.
		/// </summary>
		public override bool Check(Kernel.Description.BusinessRule aBusinessRule, object aDataSource)
		{
			FluidAmount lTyped = aDataSource as FluidAmount;
			lTyped = lTyped == null && aDataSource is Kernel.Data.DMLink ? (aDataSource as Kernel.Data.DMLink).Owner as FluidAmount : lTyped;
			if (lTyped != null)
			{
				return DoCheck(lTyped);
			}
			else
				throw new Kernel.Data.BRCantBeApliedException(aBusinessRule, aDataSource);
		}		

		/// <summary>
		/// Resolves the source the same way as Check but does not throw, so an unmatched source
		/// reaches DoGetMessage as null.
		/// </summary>
		public override string GetMessage(Kernel.Description.BusinessRule aBusinessRule, object aDataSource)
		{
			FluidAmount lTyped = aDataSource as FluidAmount;
			lTyped = lTyped == null && aDataSource is Kernel.Data.DMLink ? (aDataSource as Kernel.Data.DMLink).Owner as FluidAmount : lTyped;
			return DoGetMessage(aBusinessRule.Name, lTyped);
		}
	}

    /// <summary>
    /// Class is to check if Volume is not less than zero
    /// </summary>
    [RealisationOf("BR_FluidAmount_Volume_NotLessThanZero")]
    public class BR_FluidAmount_Volume_NotLessThanZero : BR_FluidAmount
    {
        /// <summary>
        /// Zero passes; only a negative volume fails.
        /// </summary>
        public override bool DoCheck(FluidAmount FA)
        {
            return FA.sVolume >= 0;
        }

        public override string DoGetMessage(string brName, FluidAmount FA)
        {
            // The message shows the object's text and, in quotes, its Name.
            return string.Format("The {0} of {1} '{2}' should be not less than zero", FA.AttributeName("Volume"), FA, FA.Name);
        }
    }
}
