/*
 * Base rule for mud attribute ranges. It resolves the range object, either directly or as the
 * owner of a DMLink, and hands it to the DoCheck and DoGetMessage hooks that subclasses override.
 * The defaults pass every range and give an empty message.
 */
using Kernel.Data;
using Kernel;
using Kernel.Description;

using CalcLibrary;
///<summary>
///<para> BusinessRule BR_MudAttributeRange</para>
///<para> BR_MudAttributeRange</para>
///<para> 493f780420d54a7fnfe1fc7117ad57b3</para>
///</summary>
namespace DataModel.BusinessRules
{
	///<summary>BR_MudAttributeRange</summary>
	///<remarks>493f780420d54a7fnfe1fc7117ad57b3</remarks>
	public class BR_MudAttributeRange : CustomBusinessRule 
	{
		public virtual bool DoCheck(MudAttributeRange MAR)
		{
		    return true;
		}

		public virtual string DoGetMessage(string brName, MudAttributeRange MAR)
		{
		    return "";
		}

		public override bool Check(BusinessRule aBusinessRule, object aDataSource)
		{
			MudAttributeRange MAR = aDataSource as MudAttributeRange;
			// A link whose owner is a range counts as that range, so link-level changes are
			// checked against their owner.
			MAR = MAR is null && aDataSource is DMLink ? (aDataSource as DMLink).Owner as MudAttributeRange : MAR;
			// Anything else cannot be checked, so the rule throws rather than passing.
			if (!(MAR is null))
				return DoCheck(MAR);
			
			else
				throw new BRCantBeApliedException(aBusinessRule, aDataSource);
		}

		public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
		{
			MudAttributeRange MAR = aDataSource as MudAttributeRange;
			// Same resolution as Check, but with no throw, so DoGetMessage can receive null.
			MAR = MAR is null && aDataSource is DMLink ? (aDataSource as DMLink).Owner as MudAttributeRange : MAR;
			return DoGetMessage(aBusinessRule.Name, MAR);
		}
	}
}
