/*
 * Rejects a negative product concentration, and builds a message naming the attribute and the
 * concentration.
 */
using Kernel.Data;
using Kernel;
using Kernel.Description;

using CalcLibrary;
///<summary>
///<para> BusinessRule BR_ProductConcentration_Concentration_NotLessThanZero</para>
///<para> BR_ProductConcentration_Concentration_NotLessThanZero</para>
///<para> f214341e30b14089a3d796b7af503586</para>
///</summary>
namespace DataModel.BusinessRules
{
	///<summary>BR_ProductConcentration_Concentration_NotLessThanZero</summary>
	///<remarks>f214341e30b14089a3d796b7af503586</remarks>
	[RealisationOf("BR_ProductConcentration_Concentration_NotLessThanZero")]
	public class BR_ProductConcentration_Concentration_NotLessThanZero : BR_ProductConcentration 
	{
		public override bool DoCheck(ProductConcentration PC)
		{
		    // Zero is allowed, so 0 passes and -0.1 fails.
		    return PC.sConcentration >= 0;
		}
		
		public override string DoGetMessage(string brName, ProductConcentration PC)
		{
		    // {1} is the concentration object itself and {2} is its Name.
		    return string.Format("The {0} of {1} '{2}' should be not less than zero", 
		    	PC.AttributeName("Concentration"),
		    	PC,
		    	PC.Name
		    );
		}
	}
}
