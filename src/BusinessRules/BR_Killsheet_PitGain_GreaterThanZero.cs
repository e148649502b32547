/*
 * Requires the kill sheet's pit gain to be strictly positive, and describes a failure with the
 * generic out-of-bounds message for the PitGain attribute.
 */
using System;
using Kernel.Data;
using Kernel;
using Kernel.Description;

using CalcLibrary;
///<summary>
///<para> BusinessRule BR_KS_PitGain_GreaterThanZero</para>
///<para> BR_KS_PitGain_GreaterThanZero</para>
///<para> 0f710fn6a30740929c407403663332564</para>
///</summary>
namespace DataModel.BusinessRules
{
	///<summary>BR_KS_PitGain_GreaterThanZero</summary>
	///<remarks>0f710fn6a30740929c407403663332564</remarks>
	[RealisationOf("BR_Killsheet_PitGain_GreaterThanZero")]
	public class BR_Killsheet_PitGain_GreaterThanZero : BR_Killsheet
	{
		public override bool DoCheck(Killsheet KS)
		{
			// Strict comparison: a pit gain of 0 fails, and 0.1 passes.
			return KS.sPitGain > 0;
		}
		
		public override string DoGetMessage(string brName, Killsheet KS)
		{
			// Zero is passed as the bound that matches DoCheck, with null for the other bound
			// argument.
			return ObjectValueOutOfBoundsException.GetMessage
				(
					KS,
					KS.Attribute("PitGain"),
					0d,
					null
				);
		}
	}
}
