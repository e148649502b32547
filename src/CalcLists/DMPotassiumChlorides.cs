/*
 * Reference list whose items get KClPW values of 0.5, 1.0 and so on up to 24.
 */
using Kernel;
using Kernel.Description;
using Kernel.Data;
using DataModel;
using CalcLibrary;

namespace DataModel.CalcLists
{
	[RealisationOf("DM_PotassiumChlorides")]
	public class DMPotassiumChlorides : _BaseRefList
	{
		public DMPotassiumChlorides(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : 
			base (aDatamanger, aOwner, aDescriptor)
		{
			// A limit of 24 gives 48 items, the last one at 24.
			maxValue = 24;
		}
		
		protected override string ItemStepProperty
		{
			get
			{
				return  "KClPW";
			}
		}
	}
}
