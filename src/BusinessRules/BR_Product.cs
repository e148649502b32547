/*
 * Base rule for products. It resolves a Product from the source or from the owner of a DMLink and
 * defers to DoCheck and DoGetMessage. An unresolvable source throws BRCantBeApliedException.
 */
using Kernel.Data;
using Kernel;
using Kernel.Description;

using CalcLibrary;
///<summary>
///<para> BusinessRule BR_Product</para>
///</summary>
namespace DataModel.BusinessRules
{
	///<summary>BR_Product</summary>
	public class BR_Product : CustomBusinessRule 
	{
		public virtual bool DoCheck(Product P)
		{
		    return true;
		}

		public virtual string DoGetMessage(string brName, Product P)
		{
		    return "";
		}

		public override bool Check(BusinessRule aBusinessRule, object aDataSource)
		{
			Product P = aDataSource as Product;
			// A link is checked as the product that owns it.
			P = P is null && aDataSource is DMLink ? (aDataSource as DMLink).Owner as Product : P;
			if (!(P is null))
				return DoCheck(P);
			
			else
				throw new BRCantBeApliedException(aBusinessRule, aDataSource);
		}

		public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
		{
			Product P = aDataSource as Product;
			// Unlike Check, this path does not throw, so a null product can reach DoGetMessage.
			P = P is null && aDataSource is DMLink ? (aDataSource as DMLink).Owner as Product : P;
			return DoGetMessage(aBusinessRule.Name, P);
		}
	}
}
