/*
 * Gathers received mud lines from each of an actual interval's mud reports. For each line it
 * passes the product, package, combined paid and free quantities, and price to ProductUsage.Add.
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
	[RealisationOf("AI_ReceivedMuds")]
	public class AI_ReceivedMuds : CollectDataFromReports
	{
		public AI_ReceivedMuds(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : 
			base (aDatamanger, aOwner, aDescriptor)
		{
		}

		protected override void GetDataFromReport(MudReport aMudReport)
		{
			// The paid quantity is DailyWithCost plus FromNAWithCost, and the free quantity is
			// summed the same way. For example, 3 and 2 give 5.
			foreach (DailyProductUsage PF in aMudReport.RecievedMuds)
				ProductUsage.Add(
					this, 
					PF.Product, 
					PF.Package, 
					PF.DailyWithCost + PF.FromNAWithCost, 
					PF.DailyFree + PF.FromNAFree,
					(double)PF.GetPrice());
		}
	}
}
