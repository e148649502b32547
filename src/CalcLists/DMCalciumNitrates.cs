/*
 * Reference list whose items get CaNOPW values of 0.5, 1.0 and so on up to 61.
 */
using Kernel;
using Kernel.Description;
using Kernel.Data;
using DataModel;
using CalcLibrary;

namespace DataModel.CalcLists
{
	[RealisationOf("DM_CalciumNitrates")]
	public class DMCalciumNitrates : _BaseRefList
	{
		public DMCalciumNitrates(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : 
			base (aDatamanger, aOwner, aDescriptor)
		{
			// A limit of 61 gives 122 items, the last one at 61.
			maxValue = 61;
		}
		
		protected override string ItemStepProperty
		{
			get
			{
				return "CaNOPW";
			}
		}
	}
}
