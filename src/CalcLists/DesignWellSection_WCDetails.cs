/*
 * Fills the owning DesignWellSection's well-construction detail list by passing the construction
 * returned by GetWC(false) to WCDetail.FillList.
 */
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel.CalcLists
{
	[RealisationOf("DesignWellSection_WCDetails")]
	public class DesignWellSection_WCDetails : DMCalcObjectList
	{
		public DesignWellSection_WCDetails(DataManager DM, DMObject aOwner, RelationShip aDescriptor) : base(DM, aOwner, aDescriptor) {}
		public DesignWellSection DWS { get { return Owner as DesignWellSection; } }

		protected override void InternalCalculate()
		{
			WCDetail.FillList(this, DWS.GetWC(false));
		}
	}
}
