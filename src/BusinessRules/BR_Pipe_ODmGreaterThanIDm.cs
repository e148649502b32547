/*
 * Requires a pipe's outer diameter to exceed its inner diameter once the outer diameter is set.
 */
using Kernel.Data;
using Kernel;
using Kernel.Description;

using CalcLibrary;
///<summary>
///<para> BusinessRule BR_Pipe_ODmGreaterThanIDm</para>
///<para> BR_Pipe_ODmGreaterThanIDm</para>
///<para> a2b0d6e38f0f42a788beca59450093fb</para>
///</summary>
namespace DataModel.BusinessRules
{
	///<summary>BR_Pipe_ODmGreaterThanIDm</summary>
	///<remarks>a2b0d6e38f0f42a788beca59450093fb</remarks>
	[RealisationOf("BR_Pipe_ODmGreaterThanIDm")]
	public class BR_Pipe_ODmGreaterThanIDm : BR_Pipe 
	{
		public override bool DoCheck(Pipe P)
		{
		    // A non-positive ODm passes and is left to the ODm greater-than-zero rule; otherwise,
		    // for example, ODm 0.127 with IDm 0.108 passes and equal values fail.
		    return P.sODm <= 0 || P.sODm > P.sIDm;
		}
		
		public override string DoGetMessage(string brName, Pipe P)
		{
            return string.Format("[{0}].[{1}] should be greate than [{0}].[{2}]",
                P.Descriptor.Name, P.AttributeName("ODm"), P.AttributeName("IDm"));
		}
	}
}
