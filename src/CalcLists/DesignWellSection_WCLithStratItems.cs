/*
 * Adds lithology items from the owning DesignWellSection down to the depth of its well
 * construction, and leaves the list empty when GetWC(false) returns null.
 */
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel.CalcLists
{
	[RealisationOf("DesignWellSection_WCLithStratItems")]
	public class DesignWellSection_WCLithStratItems : DMCalcObjectList
	{
		public DesignWellSection_WCLithStratItems(DataManager DM, DMObject aOwner, RelationShip aDescriptor) : base(DM, aOwner, aDescriptor) {}
		public DesignWellSection DWS { get { return Owner as DesignWellSection; } }

		protected override void InternalCalculate()
		{
			DWSWellConstruction wc = DWS.GetWC(false);
			if (wc != null)
				DWS.AddLithology(this, wc.Depth);
		}
	}
}
