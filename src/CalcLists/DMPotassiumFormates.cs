/*
 * Reference list whose items get HCOOKPW values of 0.5, 1.0 and so on up to 74.
 */
using Kernel;
using Kernel.Description;
using Kernel.Data;
using DataModel;
using CalcLibrary;

namespace DataModel.CalcLists
{
	[RealisationOf("DM_PotassiumFormates")]
	public class DMPotassiumFormates : _BaseRefList
	{
		public DMPotassiumFormates(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : 
			base (aDatamanger, aOwner, aDescriptor)
		{
			// A limit of 74 gives 148 items, the last one at 74.
			maxValue = 74;
		}
		
		protected override string ItemStepProperty
		{
			get
			{
				return "HCOOKPW";
			}
		}
	}
}
