/*
 * Base for business rules on a used product. Check and GetMessage first resolve the data source,
 * which is either the product itself or a link whose owner is one, and pass it to DoCheck or
 * DoGetMessage, which subclasses override.
 */
using Kernel;
using Kernel.Description;
using Kernel.Data;
using DataModel;
using CalcLibrary;

namespace DataModel.BusinessRules
{
	public class BR_UsedProduct : CustomBusinessRule
	{
		public virtual bool DoCheck(UsedProduct UP)
		{
			return true;
		}
		
		public virtual string DoGetMessage(string brName, UsedProduct UP)
		{
			return "";
		}
		
		public override bool Check(BusinessRule aBusinessRule, object aDataSource)
		{
			UsedProduct UP = aDataSource as UsedProduct;
			
			// A link is accepted in place of the product, and its Owner is tried as a UsedProduct.
			if (UP == null & aDataSource is DMLink)
				UP = (aDataSource as DMLink).Owner as UsedProduct;
			
			if (UP != null)
				return DoCheck(UP);

			// Reached when the source is neither a product nor a link owned by one, including a
			// null source.
			throw new BRCantBeApliedException(aBusinessRule, aDataSource);
		}
		
		public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
		{
			UsedProduct UP = aDataSource as UsedProduct;
			
			if (UP == null & aDataSource is DMLink)
				UP = (aDataSource as DMLink).Owner as UsedProduct;

			return DoGetMessage(aBusinessRule.Name, UP);
		}
	}

}
