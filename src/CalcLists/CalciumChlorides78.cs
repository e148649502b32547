/*
 * Reference list whose items get CaChl2PW values of 0.5, 1.0 and so on up to 40.
 */
using Kernel;
using Kernel.Description;
using Kernel.Data;
using DataModel;
using CalcLibrary;

namespace DataModel.CalcLists
{
	[RealisationOf("DM_CalciumChlorides78")]
	public class CalciumChlorides78 : _BaseRefList
	{
		public CalciumChlorides78(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : 
			base (aDatamanger, aOwner, aDescriptor)
		{
			// A limit of 40 gives 80 items, the last one at 40.
			maxValue = 40;
		}
		
		protected override string ItemStepProperty
		{
			get
			{
				return "CaChl2PW";
			}
		}
	}
}
