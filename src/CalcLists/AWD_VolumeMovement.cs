/*
 * Adds the daily volume accounting of every mud report of the AWD owner into the owner's
 * VolumeMovement object.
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
	[RealisationOf("AWD_VolumeMovement")]
	public class AWD_VolumeMovement : CustomAWDCalcList
	{
		public AWD_VolumeMovement(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : 
			base (aDatamanger, aOwner, aDescriptor)
		{
		}
		
		protected override void GetDataFromReport(MudReport aMudReport)
		{
			aMudReport.DailyVolumeAccounting.AddTo(Owner.VolumeMovement);
		}

		protected override void InternalCalculate()
		{
			// Creates the VolumeMovement item before the base walks the reports, so that each
			// report has a target to add into.
			if (Owner.VolumeMovement == null)
				Owner.Childs("AWD_VolumeMovement").New();
			
			base.InternalCalculate();
		}
	}
}
