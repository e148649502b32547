/*
 * Reference list of CaBrMixed items. Recalculate answers true only while the list is empty.
 */
using Kernel;
using Kernel.Description;
using Kernel.Data;
using DataModel;
using CalcLibrary;

namespace DataModel.CalcLists
{
	[RealisationOf("DM_CaBrMixed")]
	public class DM_CaBrMixed : DMCalcObjectList
	{
		public DM_CaBrMixed(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : 
			base (aDatamanger, aOwner, aDescriptor)
		{
		}

		protected override bool Recalculate()
		{
			return Count == 0;
		}
		
		protected override void InternalCalculate()
		{
			// Each step of 0.1 from 11.7 to 14.2 is divided by 8.33 to give the specific gravity.
			// For example, 12.0 gives about 1.44.
			for (double ii = 11.7; ii <= 14.2; ii += 0.1)
				(New() as CaBrMixed).sSpecificGravity = ii / 8.33;
		}
	}
}
