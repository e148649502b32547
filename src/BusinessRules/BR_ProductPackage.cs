/*
 * Base rule for product packages. It accepts a ProductPackage or a DMLink owned by one, calls
 * DoCheck and DoGetMessage, and throws BRCantBeApliedException for any other data source. Without
 * overrides, it passes everything with an empty message.
 */
using Kernel.Data;
using Kernel;
using Kernel.Description;

using CalcLibrary;
///<summary>
///<para> BusinessRule BR_ProductPackage</para>
///</summary>
namespace DataModel.BusinessRules
{
	///<summary>BR_ProductPackage</summary>
	public class BR_ProductPackage : CustomBusinessRule 
	{
		public virtual bool DoCheck(ProductPackage PP)
		{
		    return true;
		}

		public virtual string DoGetMessage(string brName, ProductPackage PP)
		{
		    return "";
		}

		public override bool Check(BusinessRule aBusinessRule, object aDataSource)
		{
			ProductPackage PP = aDataSource as ProductPackage;
			// An owning package stands in for a link source.
			PP = PP is null && aDataSource is DMLink ? (aDataSource as DMLink).Owner as ProductPackage : PP;
			if (!(PP is null))
				return DoCheck(PP);
			
			else
				throw new BRCantBeApliedException(aBusinessRule, aDataSource);
		}

		public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
		{
			ProductPackage PP = aDataSource as ProductPackage;
			// There is no throw here, so null can be passed on to DoGetMessage.
			PP = PP is null && aDataSource is DMLink ? (aDataSource as DMLink).Owner as ProductPackage : PP;
			return DoGetMessage(aBusinessRule.Name, PP);
		}
	}
}
