/*
 * Rules for HoleSize. BR_HoleSize resolves the rule source to a HoleSize, directly or through a
 * DMLink's Owner, and forwards to DoCheck and DoGetMessage. Its Check throws
 * BRCantBeApliedException when neither form matches. The single subclass requires a strictly
 * positive diameter.
 */
namespace DataModel.BusinessRules 
{
	using Kernel;

	/// <summary>
	/// Base BR class for HoleSize
	/// </summary>
	public class BR_HoleSize : Kernel.Data.CustomBusinessRule
	{
		public virtual bool DoCheck(HoleSize HS)
		{
			return true;
		}

		public virtual string DoGetMessage(string brName, HoleSize HS)
		{
			return "";
		}

		/// <summary>
		/// Throws for a source that is neither a HoleSize nor a link owned by one.
		/// </summary>
		public override bool Check(Kernel.Description.BusinessRule aBusinessRule, object aDataSource)
		{
			HoleSize lTyped = aDataSource as HoleSize;
			lTyped = lTyped == null && aDataSource is Kernel.Data.DMLink ? (aDataSource as Kernel.Data.DMLink).Owner as HoleSize : lTyped;
			if (lTyped != null)
			{
				return DoCheck(lTyped);
			}
			else
				throw new Kernel.Data.BRCantBeApliedException(aBusinessRule, aDataSource);
		}		

		/// <summary>
		/// No exception here; an unmatched source yields a null HoleSize.
		/// </summary>
		public override string GetMessage(Kernel.Description.BusinessRule aBusinessRule, object aDataSource)
		{
			HoleSize lTyped = aDataSource as HoleSize;
			lTyped = lTyped == null && aDataSource is Kernel.Data.DMLink ? (aDataSource as Kernel.Data.DMLink).Owner as HoleSize : lTyped;
			return DoGetMessage(aBusinessRule.Name, lTyped);
		}
	}

	/// <summary>
	/// Class is to check if 'Diameter' is greater than zero
	/// </summary>
	[RealisationOf("BR_HoleSize_Diameter_GreaterThanZero")]
	public class BR_HoleSize_Diameter_GreaterThanZero : BR_HoleSize
	{
		/// <summary>
		/// A diameter of 0 fails.
		/// </summary>
		public override bool DoCheck(HoleSize HS)
		{
            return HS.sDiameter > 0;
		}

		public override string DoGetMessage(string brName, HoleSize HS)
		{			
			// Names the object by its Descriptor.Name rather than by the object's own text.
			return string.Format("{0} of {1} should be greater than zero", HS.AttributeName("Diameter"), HS.Descriptor.Name);
		}
	}
}
