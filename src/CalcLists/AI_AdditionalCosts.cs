/*
 * For an actual interval, passes every additional charge and quantity from each of the interval's
 * mud reports to AdditionalChargeAmount.Add for this list.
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
	[RealisationOf("AI_AdditionalCosts")]
	public class AI_AdditionalCosts : CollectDataFromReports
	{
		public AI_AdditionalCosts(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : 
			base (aDatamanger, aOwner, aDescriptor)
		{
		}

		protected override void GetDataFromReport(MudReport aMudReport)
		{
			// One Add call is made per charge row, so a charge repeated across reports is passed
			// once per row.
			foreach (AdditionalChargeAmount ACA in aMudReport.AdditionalCosts)
				AdditionalChargeAmount.Add(this, ACA.AdditionalCharge, ACA.Quantity);
		}
	}
}
