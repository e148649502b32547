/*
 * Base for business rules on a well draft. Check accepts the draft or a link owned by one, hands
 * it to DoCheck, and throws BRCantBeApliedException for any other source. GetMessage resolves the
 * source the same way for DoGetMessage.
 */
using Kernel;
using Kernel.Description;
using Kernel.Data;
using DataModel;
using CalcLibrary;

namespace DataModel.BusinessRules
{
	public class BR_WellDraft : CustomBusinessRule
	{
		public virtual bool DoCheck(WellDraft WD)
		{
			return true;
		}
		
		public virtual string DoGetMessage(string brName, WellDraft WD)
		{
			return "";
		}
		
		public override bool Check(BusinessRule aBusinessRule, object aDataSource)
		{
			WellDraft WD = aDataSource as WellDraft;
			
			if (WD == null & aDataSource is DMLink)
				WD = (aDataSource as DMLink).Owner as WellDraft;
			
			if (WD != null)
				return DoCheck(WD);

			// Reached for a null source too, since "as" yields null and "is" is false.
			throw new BRCantBeApliedException(aBusinessRule, aDataSource);
		}
		
		public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
		{
			WellDraft WD = aDataSource as WellDraft;
			
			if (WD == null & aDataSource is DMLink)
				WD = (aDataSource as DMLink).Owner as WellDraft;

			return DoGetMessage(aBusinessRule.Name, WD);
		}
	}

}
