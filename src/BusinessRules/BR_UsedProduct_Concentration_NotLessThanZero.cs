/*
 * Fails a used product whose concentration is below zero, while an unset concentration passes.
 */
using Kernel;
using Kernel.Description;
using Kernel.Data;
using DataModel;
using CalcLibrary;

namespace DataModel.BusinessRules
{
	[RealisationOf("BR_UsedProduct_Concentration_NotLessThanZero")]
	public class BR_UsedProduct_Concentration_NotLessThanZero : BR_UsedProduct
	{
		public override bool DoCheck(UsedProduct UP)
		{
			if (!UP.sConcentration.HasValue)
				return true;
			
			// Only a set negative number fails. For example, -0.5 fails and 0 passes.
			return UP.sConcentration >= 0;
		}
		
		public override string DoGetMessage(string brName, UsedProduct UP)
		{
			return string.Format("The {0} of {1} '{2}' should be not less than zero", UP.AttributeName("Concentration"), UP, UP.Name);
		}
	}
}
