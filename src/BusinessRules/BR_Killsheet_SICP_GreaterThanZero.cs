/*
 * Checks that the kill sheet's SICP value is above zero, and turns a failure into the
 * out-of-bounds message for the SICP attribute.
 */
using System;
using Kernel.Data;
using Kernel;
using Kernel.Description;

using CalcLibrary;
///<summary>
///<para> BusinessRule BR_KS_SICP_GreaterThanZero</para>
///<para> BR_KS_SICP_GreaterThanZero</para>
///<para> 0e10fe0bc30d4d929c444403b66ef2f3</para>
///</summary>
namespace DataModel.BusinessRules
{
	///<summary>BR_KS_SICP_GreaterThanZero</summary>
	///<remarks>0e10fe0bc30d4d929c444403b66ef2f3</remarks>
	[RealisationOf("BR_Killsheet_SICP_GreaterThanZero")]
	public class BR_Killsheet_SICP_GreaterThanZero : BR_Killsheet
	{
		public override bool DoCheck(Killsheet KS)
		{
			// Zero and negative values fail, and any positive value passes.
			return KS.sSICP > 0;
		}
		
		public override string DoGetMessage(string brName, Killsheet KS)
		{
			// The bound argument 0d mirrors the threshold in DoCheck, and the second bound
			// argument is null.
			return ObjectValueOutOfBoundsException.GetMessage
				(
					KS,
					KS.Attribute("SICP"),
					0d,
					null
				);
		}
	}
}
