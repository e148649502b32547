/*
 * Base rule for product concentrations. It finds the ProductConcentration directly or through a
 * DMLink's owner, runs the DoCheck and DoGetMessage hooks, and throws BRCantBeApliedException if
 * neither form matches. The default hooks accept everything and return an empty message.
 */
using Kernel.Data;
using Kernel;
using Kernel.Description;

using CalcLibrary;
///<summary>
///<para> BusinessRule BR_ProductConcentration</para>
///</summary>
namespace DataModel.BusinessRules
{
	///<summary>BR_ProductConcentration</summary>
	public class BR_ProductConcentration : CustomBusinessRule 
	{
		public virtual bool DoCheck(ProductConcentration PC)
		{
		    return true;
		}

		public virtual string DoGetMessage(string brName, ProductConcentration PC)
		{
		    return "";
		}

		public override bool Check(BusinessRule aBusinessRule, object aDataSource)
		{
			ProductConcentration PC = aDataSource as ProductConcentration;
			// Falls back to the link owner only when the direct cast gives null.
			PC = PC is null && aDataSource is DMLink ? (aDataSource as DMLink).Owner as ProductConcentration : PC;
			if (!(PC is null))
				return DoCheck(PC);
			
			else
				throw new BRCantBeApliedException(aBusinessRule, aDataSource);
		}

		public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
		{
			ProductConcentration PC = aDataSource as ProductConcentration;
			// Resolves the same way as Check, but without a throw, so DoGetMessage must tolerate
			// null.
			PC = PC is null && aDataSource is DMLink ? (aDataSource as DMLink).Owner as ProductConcentration : PC;
			return DoGetMessage(aBusinessRule.Name, PC);
		}
	}
}
