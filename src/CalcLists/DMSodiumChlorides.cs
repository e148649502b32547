/*
 * Reference list whose items get NaClPW values of 0.5, 1.0 and so on up to 27.
 */
using Kernel;
using Kernel.Description;
using Kernel.Data;
using DataModel;
using CalcLibrary;

namespace DataModel.CalcLists
{
	[RealisationOf("DM_SodiumChlorides")]
	public class DMSodiumChlorides : _BaseRefList
	{
		public DMSodiumChlorides(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : 
			base (aDatamanger, aOwner, aDescriptor)
		{
			// A limit of 27 gives 54 items, the last one at 27.
			maxValue = 27;
		}
		
		protected override string ItemStepProperty
		{
			get
			{
				return "NaClPW";
			}
		}
	}
}
