/*
 * Reference list whose items get K2CO3PW values of 0.5, 1.0 and so on up to 50.
 */
using Kernel;
using Kernel.Description;
using Kernel.Data;
using DataModel;
using CalcLibrary;

namespace DataModel.CalcLists
{
	[RealisationOf("DM_PotassiumCarbonates")]
	public class DMPotassiumCarbonates : _BaseRefList
	{
		public DMPotassiumCarbonates(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : 
			base (aDatamanger, aOwner, aDescriptor)
		{
			// A limit of 50 gives 100 items, the last one at 50.
			maxValue = 50;
		}
		
		protected override string ItemStepProperty
		{
			get
			{
				return "K2CO3PW";
			}
		}
	}
}
