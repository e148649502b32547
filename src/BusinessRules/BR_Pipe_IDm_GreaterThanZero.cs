/*
 * Requires a pipe's inner diameter value sIDm to be strictly positive, and reports a failure as
 * the out-of-bounds message for IDm.
 */
using System;
using Kernel.Data;
using Kernel;
using Kernel.Description;

using CalcLibrary;
///<summary>
///<para> BusinessRule BR_Pipe_IDm_GreaterThanZero</para>
///<para> BR_Pipe_IDm_GreaterThanZero</para>
///<para> a6edc240d2014c8e828ae529914e5e72</para>
///</summary>
namespace DataModel.BusinessRules
{
	///<summary>BR_Pipe_IDm_GreaterThanZero</summary>
	///<remarks>a6edc240d2014c8e828ae529914e5e72</remarks>
	[RealisationOf("BR_Pipe_IDm_GreaterThanZero")]
	public class BR_Pipe_IDm_GreaterThanZero : BR_Pipe 
	{
		public override bool DoCheck(Pipe P)
		{
		    // An sIDm of 0 fails.
		    return P.sIDm > 0;
		}
		
		public override string DoGetMessage(string brName, Pipe P)
		{
			// Zero matches the DoCheck threshold, and the other bound argument is null.
			return ObjectValueOutOfBoundsException.GetMessage
				(
					P,
					P.Attribute("IDm"),
					0d,
					null
				);
		}
	}
}
