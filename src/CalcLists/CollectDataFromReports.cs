/*
 * Base for actual interval lists. InternalCalculate scans every mud report of the interval's owner
 * and hands only those linked to this interval to GetDataFromReport.
 */
using Kernel;
using Kernel.Description;
using Kernel.Data;
using DataModel;
using DataModel;
using System.Windows.Forms;
using CalcLibrary;

namespace DataModel.CalcLists
{
	public abstract class CollectDataFromReports : CustomAICalcList
	{
		public CollectDataFromReports(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : 
			base (aDatamanger, aOwner, aDescriptor)
		{
		}

		protected override void InternalCalculate()
		{
			foreach (MudReport MR in Owner.Owner.MudReports)
				if (MR.DrillingIntervalLink.ObjectID == Owner.ID)
					GetDataFromReport(MR);
		}
		
		protected abstract void GetDataFromReport(MudReport aMudReport);
	}
}
