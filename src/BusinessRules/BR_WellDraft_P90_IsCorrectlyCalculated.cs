/*
 * Fails a well draft when any of its design sections holds non-empty P90 text. The message shows
 * that text with the section's attribute label, descriptor name and name.
 */
using Kernel;
using Kernel.Description;
using Kernel.Data;
using DataModel;
using CalcLibrary;

namespace DataModel.BusinessRules
{
	[RealisationOf("BR_WellDraft_P90_IsCorrectlyCalculated")]
	public class BR_WellDraft_P90_IsCorrectlyCalculated : BR_WellDraft
	{
		public override bool DoCheck(WellDraft WD)
		{
			// The first section with non-empty P90 text decides the result, and a draft with no
			// sections passes.
			foreach (DesignWellSection DWS in WD.WellSections)
				if (DWS["P90"] != string.Empty)
					return false;

			return true;
		}
		
		public override string DoGetMessage(string brName, WellDraft WD)
		{
			// Only the first failing section is reported; with none, the message is empty.
			foreach (DesignWellSection DWS in WD.WellSections)
				if (DWS["P90"] != string.Empty)
					return string.Format(
						"Impossible to correctly calculate {0} for {1} '{2}'.\n{3}", 
						DWS.AttributeName("P90"), DWS.Descriptor.Name, DWS.Name, DWS["P90"]);

			return string.Empty;
		}
	}
}
