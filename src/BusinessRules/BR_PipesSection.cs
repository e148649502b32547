/*
 * Base rule for pipe sections. It accepts a PipesSection or a DMLink owned by one, passes it to
 * the overridable DoCheck and DoGetMessage, and throws BRCantBeApliedException for any other
 * source. The defaults pass and return an empty message.
 */
using Kernel.Data;
using Kernel;
using Kernel.Description;

using CalcLibrary;
///<summary>
///<para> BusinessRule BR_PipesSection</para>
///</summary>
namespace DataModel.BusinessRules
{
	///<summary>BR_PipesSection</summary>
	public class BR_PipesSection : CustomBusinessRule 
	{
		public virtual bool DoCheck(PipesSection PS)
		{
		    return true;
		}

		public virtual string DoGetMessage(string brName, PipesSection PS)
		{
		    return "";
		}

		public override bool Check(BusinessRule aBusinessRule, object aDataSource)
		{
			PipesSection PS = aDataSource as PipesSection;
			// The owner of a link is used only when the source itself is not a section.
			PS = PS is null && aDataSource is DMLink ? (aDataSource as DMLink).Owner as PipesSection : PS;
			if (!(PS is null))
				return DoCheck(PS);
			
			else
				throw new BRCantBeApliedException(aBusinessRule, aDataSource);
		}

		public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
		{
			PipesSection PS = aDataSource as PipesSection;
			// Because there is no throw on this path, subclasses must handle a null section here.
			PS = PS is null && aDataSource is DMLink ? (aDataSource as DMLink).Owner as PipesSection : PS;
			return DoGetMessage(aBusinessRule.Name, PS);
		}
	}
}
