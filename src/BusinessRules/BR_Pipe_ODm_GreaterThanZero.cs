/*
 * Requires a pipe's sODm to be strictly positive, and reports a failure through the out-of-bounds
 * message for ODm.
 */
using System;
using Kernel.Data;
using Kernel;
using Kernel.Description;

using CalcLibrary;
///<summary>
///<para> BusinessRule BR_Pipe_ODm_GreaterThanZero</para>
///<para> BR_Pipe_ODm_GreaterThanZero</para>
///<para> 1721e5404dc9459ab56813c90befddd0</para>
///</summary>
namespace DataModel.BusinessRules
{
	///<summary>BR_Pipe_ODm_GreaterThanZero</summary>
	///<remarks>1721e5404dc9459ab56813c90befddd0</remarks>
	[RealisationOf("BR_Pipe_ODm_GreaterThanZero")]
	public class BR_Pipe_ODm_GreaterThanZero : BR_Pipe 
	{
		public override bool DoCheck(Pipe P)
		{
		    // Zero fails, and any positive value passes.
		    return P.sODm > 0;
		}
		
		public override string DoGetMessage(string brName, Pipe P)
		{
			// The bound argument 0d reflects the threshold in DoCheck.
			return ObjectValueOutOfBoundsException.GetMessage
				(
					P,
					P.Attribute("ODm"),
					0d,
					null
				);
		}
	}
}
