/*
 * Enforces a strictly positive stroke increment on a kill sheet, and reports a failure with the
 * out-of-bounds message for the StrokeIncrement attribute.
 */
using System;
using Kernel.Data;
using Kernel;
using Kernel.Description;

using CalcLibrary;
///<summary>
///<para> BusinessRule BR_KS_StrokeIncrement_GreaterThanZero</para>
///<para> BR_KS_StrokeIncrement_GreaterThanZero</para>
///<para> 124efn698i94464da7c9b31171e74410f</para>
///</summary>
namespace DataModel.BusinessRules
{
	///<summary>BR_KS_StrokeIncrement_GreaterThanZero</summary>
	///<remarks>124efn698i94464da7c9b31171e74410f</remarks>
	[RealisationOf("BR_Killsheet_StrokeIncrement_GreaterThanZero")]
	public class BR_Killsheet_StrokeIncrement_GreaterThanZero : BR_Killsheet
	{
		public override bool DoCheck(Killsheet KS)
		{
			// With an increment of 0 this returns false, and with 25 it returns true.
			return KS.sStrokeIncrement > 0;
		}
		
		public override string DoGetMessage(string brName, Killsheet KS)
		{
			// Zero here is the same limit DoCheck applies, and the other bound argument is null.
			return ObjectValueOutOfBoundsException.GetMessage
				(
					KS,
					KS.Attribute("StrokeIncrement"),
					0d,
					null
				);
		}
	}
}
