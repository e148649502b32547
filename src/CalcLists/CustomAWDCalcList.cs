/*
 * Base list owned by an AWD. InternalCalculate passes every mud report of the owner, unfiltered
 * and in list order, to GetDataFromReport.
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
	public abstract class CustomAWDCalcList : DMCalcObjectList
	{
		public CustomAWDCalcList(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : 
			base (aDatamanger, aOwner, aDescriptor)
		{
		}
		
		/// <summary>
		/// Null if the owner is not an AWD.
		/// </summary>
		public AWD Owner
		{
			get
			{
				return base.Owner as AWD;
			}
		}

		protected override void InternalCalculate()
		{
			foreach (MudReport MR in Owner.MudReports)
				GetDataFromReport(MR);
		}
		
		protected abstract void GetDataFromReport(MudReport aMudReport);
	}
}
