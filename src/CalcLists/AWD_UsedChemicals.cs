/*
 * Gathers used chemical lines from every mud report of the AWD owner. For each line it passes the
 * product, package, combined paid and free quantities, and price to ProductUsage.Add.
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
	[RealisationOf("AWD_UsedChemicals")]
	public class AWD_UsedChemicals : CustomAWDCalcList
	{
		public AWD_UsedChemicals(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : 
			base (aDatamanger, aOwner, aDescriptor)
		{
		}

		protected override void GetDataFromReport(MudReport aMudReport)
		{
			// The paid quantity is DailyWithCost plus FromNAWithCost, the free quantity is
			// DailyFree plus FromNAFree, and the price is cast to double.
			foreach (DailyProductUsage PF in aMudReport.UsedChemicals)
				ProductUsage.Add(this, PF.Product, PF.Package, PF.DailyWithCost + PF.FromNAWithCost, PF.DailyFree + PF.FromNAFree, (double)PF.GetPrice());
		}
	}
}
