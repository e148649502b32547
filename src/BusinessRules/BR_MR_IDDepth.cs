/*
 * Keeps each material consumption checkpoint's hole depth within the window set by its neighbours
 * and the report. GetMinimum and GetMaximum derive the lower and upper limits from the report
 * start depth, the adjacent checkpoints in the MudReport_Checkpoints list, and the report-time
 * hole depth. Check compares the stored depth against both limits inclusively. GetMessage shows
 * the limits converted into the data manager's unit system.
 */
using System;
using Kernel.Data;
using Kernel;
using Kernel.Description;

using CalcLibrary;
///<summary>
///<para>BusinessRule BR_MR_IDDepth</para>
///<para> Material consumption checkpoint depth is less than closed report time depth</para>
///<para> aa6000350aa64a238ae3e0453e61c62d</para>
///</summary>

namespace DataModel.BusinessRules
{
	///<summary>BR_MR_IDDepth</summary>
	///<remarks>aa6000350aa64a238ae3e0453e61c62d</remarks>
	[RealisationOf("BR_MR_IDDepth")]
	public class BR_MR_IDDepth : CustomBusinessRule, IChildAttributeBR
	{
		/// <summary>
		/// The lower limit is the larger of the start depth (0 when empty) and the previous
		/// checkpoint's depth; the first checkpoint uses the start depth alone.
		/// </summary>
		double GetMinimum(Checkpoint aCheckpoint, bool aSource)
		{
			double result = aCheckpoint.MudReport.sStartMD??0;
			if (aCheckpoint.Index > 0)
				result = Math.Max(result, (aCheckpoint.List[aCheckpoint.Index-1] as Checkpoint).sHoleDepth);
			if (!aSource)
				result = (double)UnitSystem.GetValueInUS
					(
						aCheckpoint.DataManager.UnitSystem,
						DMConstants.domain_Depth_Length,
						result
					);
			return result;
		}

		/// <summary>
		/// The upper limit is the smaller of the report-time hole depth and the next checkpoint's
		/// depth; for the last checkpoint, only the report-time depth applies.
		/// </summary>
		double GetMaximum(Checkpoint aCheckpoint, bool aSource)
		{
			// Example: with a start of 1000, a previous checkpoint at 1200, the next at 1500 and a
			// report-time depth of 1800, the allowed window is 1200 to 1500.
			double result = aCheckpoint.MudReport.DataAtReportTime.sHoleDepth;
			if (aCheckpoint != aCheckpoint.List.Last)
				result = Math.Min(result, (aCheckpoint.List[aCheckpoint.Index+1] as Checkpoint).sHoleDepth);
			// Conversion happens only for messages, so comparisons stay in stored units.
			if (!aSource)
				result = (double)UnitSystem.GetValueInUS
					(
						aCheckpoint.DataManager.UnitSystem,
						DMConstants.domain_Depth_Length,
						result
					);
			return result;
		}

		/// <summary>
		/// Fires only for HoleDepth changes on checkpoints in the MudReport_Checkpoints list.
		/// </summary>
		public override bool CanCheckChild(BusinessRule aBusinessRule, CustomModification aModification)
		{
			return aModification is ValueChanged
				&& aModification.Object is Checkpoint
				&& aModification.Object.List.Descriptor.Code.Equals("MudReport_Checkpoints")
				&& (aModification as ValueChanged).Desciptor.Code.Equals("HoleDepth");
		}
		
		public override bool Check(BusinessRule aBusinessRule, object aDataSource)
		{
			Checkpoint aCheckpoint = aDataSource as Checkpoint;
			// Both ends are inclusive, so a depth equal to a neighbour's passes.
			return aCheckpoint.sHoleDepth >= this.GetMinimum(aCheckpoint, true)
				&& aCheckpoint.sHoleDepth <= this.GetMaximum(aCheckpoint, true);
		}
		
		public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
		{
			// The rule name is the template, where {0} is the minimum and {1} is the maximum.
			return string.Format(aBusinessRule.Name, this.GetMinimum(aDataSource as Checkpoint, false), this.GetMaximum(aDataSource as Checkpoint, false));
		}

		/// <summary>
		/// <para>MethodId</para>
		/// <para>9b7041c32fca42fd9f8f10bdf9b09149</para>
		/// </summary>
		#region IChildAttributeBR_IDDepth_MudReportInterval Methods
		public bool IsApplicable(DMObject aObject, DMObject aChild, Kernel.Description.Attribute aAttribute)
		{
			return aChild is Checkpoint
				&& aChild.List.Descriptor.Code.Equals("MudReport_Checkpoints")
				&& aAttribute.Code.Equals("HoleDepth");
		}
		
		/// <summary>
		/// <para>MethodId</para>
		/// <para>1daf03690bbc4ac0ab29cfc835b21437</para>
		/// </summary>
		public bool Check(DMObject aObject, DMObject aChild, Kernel.Description.Attribute aAttribute)
		{
			// The rule argument is passed as null because Check does not read it; only the child
			// checkpoint matters.
			return this.Check(null, aChild);
		}

		public string GetMessage(BusinessRule aBR, DMObject aObject, DMObject aChild, Kernel.Description.Attribute aAttribute)
		{
			return this.GetMessage(aBR, aChild);
		}
		#endregion
	}
}
