/*
 * Requires a mud attribute range's upper bound to be at least its lower bound, checked through the
 * BR_MudAttributeRange hooks.
 */
using Kernel.Data;
using Kernel;
using Kernel.Description;

using CalcLibrary;
///<summary>
///<para> BusinessRule BR_MudAttributeRange_UpperBound_NotLessThanLowerBound</para>
///<para> BR_MudAttributeRange_UpperBound_NotLessThanLowerBound</para>
///<para> 34d9e2d9f93b4545acbd2781a47e1bc8</para>
///</summary>
namespace DataModel.BusinessRules
{
	///<summary>BR_MudAttributeRange_UpperBound_NotLessThanLowerBound</summary>
	///<remarks>34d9e2d9f93b4545acbd2781a47e1bc8</remarks>
	[RealisationOf("BR_MudAttributeRange_UpperBound_NotLessThanLowerBound")]
	public class BR_MudAttributeRange_UpperBound_NotLessThanLowerBound : BR_MudAttributeRange 
	{
		public override bool DoCheck(MudAttributeRange MAR)
		{
		    // A range that is open at either end imposes no order, so it passes.
		    if (!MAR.sLowerBound.HasValue || !MAR.sUpperBound.HasValue)
		        return true;
		    // Equal bounds are allowed: a lower bound of 8.5 and an upper bound of 8.5 pass, while
		    // an upper bound of 8.4 fails.
		    return MAR.sUpperBound >= MAR.sLowerBound;
		}

		public override string DoGetMessage(string brName, MudAttributeRange MAR)
		{
		    // The range object itself is formatted as {1} to identify it.
		    return string.Format("{0} of {1} should be not less than {2}",
		        MAR.AttributeName("UpperBound"),
		        MAR,
		        MAR.AttributeName("LowerBound")
		    );
		}
	}
}
