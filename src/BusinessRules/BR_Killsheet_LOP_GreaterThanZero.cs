/*
 * Flags a kill sheet whose LOP value is not above zero, and builds the out-of-bounds message for
 * the LOP attribute when it fails.
 */
using System;
using Kernel.Data;
using Kernel;
using Kernel.Description;

using CalcLibrary;
///<summary>
///<para> BusinessRule BR_KS_LOP_GreaterThanZero</para>
///<para> BR_KS_LOP_GreaterThanZero</para>
///<para> 074efn066b72e4af99ac651165f43785f</para>
///</summary>
namespace DataModel.BusinessRules
{
	///<summary>BR_KS_LOP_GreaterThanZero</summary>
	///<remarks>074efn066b72e4af99ac651165f43785f</remarks>
	[RealisationOf("BR_Killsheet_LOP_GreaterThanZero")]
	public class BR_Killsheet_LOP_GreaterThanZero : BR_Killsheet
	{
		/// <summary>
		/// Passes only for a strictly positive value, so zero fails.
		/// </summary>
		public override bool DoCheck(Killsheet KS)
		{
			return KS.sLOP > 0;
		}
		
		public override string DoGetMessage(string brName, Killsheet KS)
		{
			// Passes zero, the threshold DoCheck tests, and null as the last two arguments.
			return ObjectValueOutOfBoundsException.GetMessage
				(
					KS,
					KS.Attribute("LOP"),
					0d,
					null
				);
		}
	}
}
