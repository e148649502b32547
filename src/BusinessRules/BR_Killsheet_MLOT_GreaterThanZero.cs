/*
 * Rejects a kill sheet whose MLOT value is zero or below, and reports it through the shared
 * out-of-bounds message for the MLOT attribute.
 */
using System;
using Kernel.Data;
using Kernel;
using Kernel.Description;

using CalcLibrary;
///<summary>
///<para> BusinessRule BR_KS_MLOT_GreaterThanZero</para>
///<para> BR_KS_MLOT_GreaterThanZero</para>
///<para> 085efn658a90474bb044aec6639fba55b</para>
///</summary>
namespace DataModel.BusinessRules
{
	///<summary>BR_KS_MLOT_GreaterThanZero</summary>
	///<remarks>085efn658a90474bb044aec6639fba55b</remarks>
	[RealisationOf("BR_Killsheet_MLOT_GreaterThanZero")]
	public class BR_Killsheet_MLOT_GreaterThanZero : BR_Killsheet
	{
		public override bool DoCheck(Killsheet KS)
		{
			// A value of exactly 0 fails, since the test is strict.
			return KS.sMLOT > 0;
		}
		
		public override string DoGetMessage(string brName, Killsheet KS)
		{
			// The 0d argument matches the zero threshold used in DoCheck.
			return ObjectValueOutOfBoundsException.GetMessage
				(
					KS,
					KS.Attribute("MLOT"),
					0d,
					null
				);
		}
	}
}
