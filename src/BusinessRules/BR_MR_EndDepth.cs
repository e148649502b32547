/*
 * Requires the hole depth of a data-at-report-time checkpoint to be no less than the deepest point
 * the mud report has already recorded. GetMimimumDepth builds that minimum; the rule engine path,
 * CanCheckChild followed by Check, and the child-attribute path, IsApplicable followed by Check,
 * both compare it with the checkpoint's sHoleDepth. Comparisons use the unconverted value, while
 * messages use the value converted for the data manager's unit system.
 */
using System;
using Kernel.Data;
using Kernel;
using Kernel.Description;

using CalcLibrary;
///<summary>
///<para>BusinessRule BR_MR_EndDepth</para>
///<para> Material consumption END depth must be not less than START depth</para>
///<para> ecf7fa6034714378942751aaab95dff3</para>
///</summary>

namespace DataModel.BusinessRules
{
	///<summary>BR_MR_EndDepth</summary>
	///<remarks>ecf7fa6034714378942751aaab95dff3</remarks>
	[RealisationOf("BR_MR_EndDepth")]
	public class BR_MR_EndDepth : CustomBusinessRule, IChildAttributeBR
	{
		/// <summary>
		/// The minimum is the larger of the report's start depth, or 0 when that is empty, and the
		/// last checkpoint's hole depth; for example, a start of 1000 and a last checkpoint at 1250
		/// give 1250. aSource is true for comparisons and false for display.
		/// </summary>
		double GetMimimumDepth(MudReport aMudReport, bool aSource)
		{
			double result = aMudReport.sStartMD ?? 0;
			if (!(aMudReport.Checkpoints.Last is null))
				result = Math.Max((aMudReport.Checkpoints.Last as Checkpoint).sHoleDepth, result);
			// Only the display path is converted, so stored values are never compared against
			// converted ones.
			if (!aSource)
				result = (double)UnitSystem.GetValueInUS
					(
						aMudReport.DataManager.UnitSystem,
						DMConstants.domain_Depth_Length,
						result
					);
			return result;
		}

		/// <summary>
		/// Reacts only to a HoleDepth value change on a Checkpoint held in the
		/// MudReport_DataAtReportTime list.
		/// </summary>
		public override bool CanCheckChild(BusinessRule aBusinessRule, CustomModification aModification)
		{
			return aModification is ValueChanged
				&& aModification.Object is Checkpoint
				&& aModification.Object.List.Descriptor.Code.Equals("MudReport_DataAtReportTime")
				&& (aModification as ValueChanged).Desciptor.Code.Equals("HoleDepth");
		}
		
		public override bool Check(BusinessRule aBusinessRule, object aDataSource)
		{
			// An equal depth passes, so 1250 against a minimum of 1250 is accepted.
			return (aDataSource as Checkpoint).sHoleDepth >= this.GetMimimumDepth((aDataSource as Checkpoint).MudReport, true);
		}
		
		public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
		{
			// The rule name serves as a format string, and {0} receives the converted minimum.
			return string.Format(aBusinessRule.Name, this.GetMimimumDepth((aDataSource as Checkpoint).MudReport, false));
		}

		/// <summary>
		/// <para>MethodId</para>
		/// <para>4d3fe04d293843c2b793b4d1be8aa58d</para>
		/// </summary>
		#region IChildAttributeBR_ENDSTARTDepth_MudReportInterval Methods
		public bool IsApplicable(DMObject aObject, DMObject aChild, Kernel.Description.Attribute aAttribute)
		{
			// Uses the same list and attribute filter as CanCheckChild.
			return aChild is Checkpoint
				&& aChild.List.Descriptor.Code.Equals("MudReport_DataAtReportTime")
				&& aAttribute.Code.Equals("HoleDepth");
		}
		
		/// <summary>
		/// <para>MethodId</para>
		/// <para>e1c0746ac1634c5ab60dc4e4126a7585</para>
		/// </summary>
		public bool Check(DMObject aObject, DMObject aChild, Kernel.Description.Attribute aAttribute)
		{
			// The minimum comes from the parent report passed in, not from the checkpoint's own
			// MudReport.
			return this.GetMimimumDepth((aObject as MudReport), true) <= (aChild as Checkpoint).sHoleDepth;
		}

		public string GetMessage(BusinessRule aBR, DMObject aObject, DMObject aChild, Kernel.Description.Attribute aAttribute)
		{
			// The message is built from the child checkpoint, the same as the rule engine path.
			return this.GetMessage(aBR, aChild);
		}
		#endregion
	}
}
