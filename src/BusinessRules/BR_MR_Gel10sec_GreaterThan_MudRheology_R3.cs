/*
 * Requires the 10-second gel strength on mud properties to exceed the R3 reading of the linked
 * rheology. Check throws BRCantBeApliedException when there is no mud properties object or no
 * rheology, and passes when GS10sec is empty. GetMessage formats the rule name with both values.
 */
using Kernel.Data;
using Kernel;
using Kernel.Description;

using CalcLibrary;
///<summary>
///<para>BusinessRule BR_MR_Gel10sec_GreaterThan_MudRheology_R3</para>
///<para> The value of 10 sec gel conc has to be greater than $1$ the value of R3 of MudRheology</para>
///<para> 1adc19c90bf44aac9e46a2041e068599</para>
///</summary>

namespace DataModel.BusinessRules
{
	///<summary>BR_MR_Gel10sec_GreaterThan_MudRheology_R3</summary>
	///<remarks>1adc19c90bf44aac9e46a2041e068599</remarks>
	[RealisationOf("BR_MR_Gel10sec_GreaterThan_MudRheology_R3")]
	public class BR_MR_Gel10sec_GreaterThan_MudRheology_R3 : CustomBusinessRule
	{
		public override bool Check(BusinessRule aBusinessRule, object aDataSource)
		{
			MudProperties aMudProperties = aDataSource as MudProperties;
			// Null-propagating lookup, so the missing-properties case reaches the throw below
			// instead of failing here.
			MudRheology aMudRheology = aMudProperties is null ? null : aMudProperties.MudRheology;
			
			if (aMudProperties is null || aMudRheology is null)
				throw new BRCantBeApliedException(aBusinessRule, aDataSource);
			else if (aMudProperties.GS10sec.HasValue)
				return (aMudProperties.GS10sec.Value > aMudRheology.R3);
			else return true;
		}

		public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
		{
			MudProperties aMudProperties = aDataSource as MudProperties;
			MudRheology aMudRheology = aMudProperties is null ? null : aMudProperties.MudRheology;
			// The rule name is the template, where {0} is the gel value and {1} is R3; a missing
			// value becomes an empty string, so this never throws.
			return string.Format
				(
					aBusinessRule.Name,
					aMudProperties is null || !aMudProperties.GS10sec.HasValue ? "" : aMudProperties.GS10sec.Value.ToString(),
					aMudRheology is null ? "" : aMudRheology.R3.ToString()
				);
		}
	}
}
