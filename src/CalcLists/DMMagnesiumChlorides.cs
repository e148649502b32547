/*
 * Reference list whose items get MgChl2PW values of 0.5, 1.0 and so on up to 39.
 */
using Kernel;
using Kernel.Description;
using Kernel.Data;
using DataModel;
using CalcLibrary;

namespace DataModel.CalcLists
{
	[RealisationOf("DM_MagnesiumChlorides")]
	public class DMMagnesiumChlorides : _BaseRefList
	{
		public DMMagnesiumChlorides(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : 
			base (aDatamanger, aOwner, aDescriptor)
		{
			// A limit of 39 gives 78 items, the last one at 39.
			maxValue = 39;
		}
		
		protected override string ItemStepProperty
		{
			get
			{
				return "MgChl2PW";
			}
		}
	}
}
