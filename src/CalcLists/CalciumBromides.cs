/*
 * Reference list whose items get CaBr2PW values in steps of 0.5. Using the base default limit of
 * 54, it holds 108 items.
 */
using Kernel;
using Kernel.Description;
using Kernel.Data;
using DataModel;
using CalcLibrary;

namespace DataModel.CalcLists
{
	[RealisationOf("DM_CalciumBromides")]
	public class CalciumBromides : _BaseRefList
	{
		public CalciumBromides(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : 
			base (aDatamanger, aOwner, aDescriptor)
		{
		}
		
		protected override string ItemStepProperty
		{
			get
			{
				return "CaBr2PW";
			}
		}
	}
}
