/*
 * Limits the total of a list of work durations to one day. Any data source that is not a
 * DMObjectList passes.
 */
using System;
using Kernel.Data;
using Kernel;
using Kernel.Description;

using CalcLibrary;
///<summary>
///<para> BusinessRule 0234y034b2fb465d8zvp5vg6264a73c3</para>
///<para> 0234y034b2fb465d8zvp5vg6264a73c3</para>
///<para> 0234y034b2fb465d8zvp5vg6264a73c3</para>
///</summary>
namespace DataModel.BusinessRules
{
	///<summary>BR_MR_WD_DurationNotMoreThanDay</summary>
	///<remarks>0234y034b2fb465d8zvp5vg6264a73c3</remarks>
	[RealisationOf("BR_MR_WD_DurationNotMoreThanDay")]
	public class BR_MR_WD_DurationNotMoreThanDay: CustomBusinessRule
	{
		public override bool Check(BusinessRule aBusinessRule, object aDataSource)
		{
			DMObjectList durations = aDataSource as DMObjectList;

			if(durations != null)
			{
				TimeSpan totalDuration = TimeSpan.Zero;
				// Each list item is cast to WorkDuration by the foreach.
				foreach(WorkDuration duration in durations)
				{
					totalDuration += duration.Duration;
				}
				// Inclusive: 10 h plus 14 h is exactly 86400 s and passes, while one more second
				// fails.
				return totalDuration.TotalSeconds <= 86400; // 24*60*60
			}

			return true;
		}
		

		/// <summary>
		/// The message is the rule name itself, with no values filled in.
		/// </summary>
		public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
		{
			return aBusinessRule.Name;
		}
	}
}
