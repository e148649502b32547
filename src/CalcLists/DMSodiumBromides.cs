/*
 * Reference list whose items get NaBrPW values of 0.5, 1.0 and so on up to 47.
 */
using Kernel;
using Kernel.Description;
using Kernel.Data;
using DataModel;
using CalcLibrary;

namespace DataModel.CalcLists
{
	[RealisationOf("DM_SodiumBromides")]
	public class DMSodiumBromides : _BaseRefList
	{
		public DMSodiumBromides(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : 
			base (aDatamanger, aOwner, aDescriptor)
		{
			// A limit of 47 gives 94 items, the last one at 47.
			maxValue = 47;
		}
		
		protected override string ItemStepProperty
		{
			get
			{
				return "NaBrPW";
			}
		}
	}
}
