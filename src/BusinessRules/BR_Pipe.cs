/*
 * Base rule for pipes. It takes the Pipe from the data source or from a DMLink's owner, delegates
 * to DoCheck and DoGetMessage, and throws BRCantBeApliedException when no pipe is found.
 */
using Kernel.Data;
using Kernel;
using Kernel.Description;

using CalcLibrary;
///<summary>
///<para> BusinessRule BR_Pipe</para>
///</summary>
namespace DataModel.BusinessRules
{
	///<summary>BR_Pipe</summary>
	public class BR_Pipe : CustomBusinessRule 
	{
		public virtual bool DoCheck(Pipe P)
		{
		    return true;
		}

		public virtual string DoGetMessage(string brName, Pipe P)
		{
		    return "";
		}

		public override bool Check(BusinessRule aBusinessRule, object aDataSource)
		{
			Pipe P = aDataSource as Pipe;
			// A link owned by a pipe is checked as that pipe.
			P = P is null && aDataSource is DMLink ? (aDataSource as DMLink).Owner as Pipe : P;
			if (!(P is null))
				return DoCheck(P);
			
			else
				throw new BRCantBeApliedException(aBusinessRule, aDataSource);
		}

		/// <summary>
		/// Resolves the pipe the same way, but without a throw, so DoGetMessage may get null.
		/// </summary>
		public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
		{
			Pipe P = aDataSource as Pipe;
			P = P is null && aDataSource is DMLink ? (aDataSource as DMLink).Owner as Pipe : P;
			return DoGetMessage(aBusinessRule.Name, P);
		}
	}
}
