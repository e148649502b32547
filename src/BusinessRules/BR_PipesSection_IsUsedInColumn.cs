/*
 * Flags a pipe section that is not used in its column, and explains the first reason found: a
 * missing pipe, a pipe that breaks one of the three pipe diameter rules, or the text held by
 * Length.
 */
using Kernel.Data;
using Kernel;
using Kernel.Description;

using CalcLibrary;
///<summary>
///<para> BusinessRule p94ebn690f62466bb4a7ccf14171f46dv</para>
///<para> p94ebn690f62466bb4a7ccf14171f46dv</para>
///<para> p94ebn690f62466bb4a7ccf14171f46dv</para>
///</summary>
namespace DataModel.BusinessRules
{
	///<summary>BR_PipesSection_IsUsedInColumn</summary>
	///<remarks>p94ebn690f62466bb4a7ccf14171f46dv</remarks>
	[RealisationOf("BR_PipesSection_IsUsedInColumn")]
	public class BR_PipesSection_IsUsedInColumn : BR_PipesSection 
	{
		public override bool DoCheck(PipesSection PS)
		{
		    // The decision rests entirely on the section's IsUsedInColumn flag; the reasons below
		    // only shape the message.
		    return PS.IsUsedInColumn;
		}
		
		public override string DoGetMessage(string brName, PipesSection PS)
		{
		    string message = "";
		    // The order matters: a missing pipe is reported before any diameter checks, which
		    // would otherwise dereference it.
		    if (PS.Pipe == null)
		        message = new ObjectRSNotSpecifiedException(PS, "PipesSection_Pipe").Message;
		    else
		    {
		        // These checks mirror the ODm, IDm and ODm-versus-IDm pipe rules in the same
		        // order, and their messages are pulled by rule name.
		        if (PS.Pipe.sODm <= 0)
		            message = PS.Pipe.AttributeBusinesRulleMessage("ODm", "BR_Pipe_ODm_GreaterThanZero");
		        else if (PS.Pipe.sIDm <= 0)
		            message = PS.Pipe.AttributeBusinesRulleMessage("IDm", "BR_Pipe_IDm_GreaterThanZero");
		        else if (PS.Pipe.sODm <= PS.Pipe.sIDm)
		            message = PS.Pipe.AttributeBusinesRulleMessage("ODm", "BR_Pipe_ODmGreaterThanIDm");
                else if (PS["Length"] != string.Empty)
                    message = PS["Length"];
		    }
		    
            // The reason goes on a second line, and it stays empty when none of the conditions
            // holds.
            return string.Format(
                "{0} '{1}' is not used in {2}.\n{3}",
                PS.Descriptor.Name, PS.Name, PS.ColumnPipe, message);
		}
	}
}
