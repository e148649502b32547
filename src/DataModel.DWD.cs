/*
 * Gives a well's design data access to its rig, well drafts, pore and fracture gradient lists and
 * owning well. It also returns the first draft marked active.
 */
using Kernel;
using Kernel.Description;
using Kernel.Data;

namespace DataModel
{
	///<SUMMARY>Design Well Data</SUMMARY>
	[RealisationOf("DWD")]
	public class DWD : DMObject
	{
		public Rig Rig
		{
			get { return Childs("DWD_Rig").First as Rig; }
		}

		public DMObjectList WellDrafts
		{
			get { return Childs("DWD_WellDrafts"); }
		}

		public DMObjectList PoreGradients
		{
			get { return Childs("DWD_PoreGradients"); }
		}

		public DMObjectList FractureGradients
		{
			get { return Childs("DWD_FractureGradients"); }
		}

		public Well Well
		{
			get { return Owner as Well; }
		}

		public DWD(DMObjectList aList) : base(aList)
		{
		}

		public WellDraft ActiveDraft
		{
			get
			{
				// Scans the drafts in list order and returns the first with Active set, or null
				// when none is. Setting one draft active clears the flag on the other drafts in
				// its list.
				foreach (WellDraft draft in WellDrafts)
					if (draft.Active)
						return draft;

				return null;
			}
		}
	}
}
