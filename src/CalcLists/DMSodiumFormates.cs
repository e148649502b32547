/*
 * Reference list whose items get HCOONaPW values of 0.5, 1.0 and so on up to 49.
 */
using Kernel;
using Kernel.Description;
using Kernel.Data;
using DataModel;
using CalcLibrary;

namespace DataModel.CalcLists
{
	[RealisationOf("DM_SodiumFormates")]
	public class DMSodiumFormates : _BaseRefList
	{
		public DMSodiumFormates(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : 
			base (aDatamanger, aOwner, aDescriptor)
		{
			// A limit of 49 gives 98 items, the last one at 49.
			maxValue = 49;
		}
		
		protected override string ItemStepProperty
		{
			get
			{
				return "HCOONaPW";
			}
		}
	}
}
