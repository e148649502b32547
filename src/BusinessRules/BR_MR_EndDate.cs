using System;
using Kernel.Data;
using Kernel;
using Kernel.Description;

using CalcLibrary;
///<summary>
///<para> BusinessRule BR_MR_EndDate</para>
///<para> End date of report must be later than report time of last checkpoint</para>
///<para> de8b65a3a1e74dcdb91681e223f5109b</para>
///</summary>
namespace DataModel.BusinessRules
{
	///<summary>BR_MR_EndDate</summary>
	///<remarks>de8b65a3a1e74dcdb91681e223f5109b</remarks>
	[RealisationOf("BR_MR_EndDate")]
	public class BR_MR_EndDate : CustomBusinessRule, IAttributeChangingBR 
	{
		/// <summary>
		/// <para>MethodId</para>
		/// <para>9785e3de72c940719d08617c806f1450</para>
		/// </summary>
		public bool Check(DMObject aObject, Kernel.Description.Attribute aAttribute, object aNewValue)
		{
			// Throws for anything other than the EndDate of a MudReport.
			if (!(aObject is MudReport) || !aAttribute.Code.Equals("EndDate"))
				throw new BRCantBeApliedException(aObject.DataManager.DataModel.BusinessRules["BR_MR_EndDate"], aObject);
			MudReport aMudReport = aObject as MudReport;
			// Only the time of day of the new end date is compared with the last checkpoint time,
			// and a report with no checkpoints always passes.
			return aMudReport.Checkpoints.Count == 0 || (aMudReport.Checkpoints.Last as Checkpoint).Time < ((DateTime)aNewValue).TimeOfDay;
		}
	}
}
