/*
 * Keeps mud reports in order of end date when one is edited: a new EndDate must fall strictly
 * between the end dates of the neighbouring reports in the same list. It applies only to the
 * EndDate attribute of a MudReport and throws BRCantBeApliedException otherwise.
 */
using System;
using Kernel.Data;
using Kernel;
using Kernel.Description;

using CalcLibrary;
///<summary>
///<para> BusinessRule 2035080a719d4d0a96eab2aa43aa38cc</para>
///<para> 2035080a719d4d0a96eab2aa43aa38cc</para>
///<para> 2035080a719d4d0a96eab2aa43aa38cc</para>
///</summary>
namespace DataModel.BusinessRules
{
	///<summary>BR_MR_ChangeOrder</summary>
	///<remarks>2035080a719d4d0a96eab2aa43aa38cc</remarks>
	[RealisationOf("BR_MR_ChangeOrder")]
	public class BR_MR_ChangeOrder : CustomBusinessRule, IAttributeChangingBR 
	{
		/// <summary>
		/// <para>MethodId</para>
		/// <para>71247c48e91b428b98796a69d355492f</para>
		/// </summary>
		public bool Check(DMObject aObject, Kernel.Description.Attribute aAttribute, object aNewValue)
		{
			// A non-report or an attribute other than EndDate throws.
			if (!(aObject is MudReport) || !aAttribute.Code.Equals("EndDate"))
				throw new BRCantBeApliedException(aObject.DataManager.DataModel.BusinessRules["BR_MR_ChangeOrder"], aObject);
			
			// The neighbours are taken by position in the list, so the list is assumed to be
			// already sorted by date.
			DateTime prevEndDate, nextEndDate;
			// The first report has no lower limit, so DateTime.MinValue stands in for it.
			prevEndDate = aObject == aObject.List.First ? DateTime.MinValue : (aObject.List[aObject.Index-1] as MudReport).EndDate;
			// Likewise, the last report gets DateTime.MaxValue, so it has no upper limit.
			nextEndDate = aObject == aObject.List.Last ? DateTime.MaxValue : (aObject.List[aObject.Index+1] as MudReport).EndDate;
			
			// Both comparisons are strict: with neighbours ending at 10:00 and 14:00, 12:00 passes
			// and 10:00 fails. The new value is unboxed as DateTime.
			return (DateTime)aNewValue > prevEndDate && (DateTime)aNewValue < nextEndDate;
		}
	}
}
