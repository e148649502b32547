/*
 * Defines a charge with a read-write Name and Unit stored as attributes, and returns the data
 * manager's DM_AdditionalCharges list of all charge definitions.
 */
namespace DataModel
{
	using Kernel.Data;
	
	[Kernel.RealisationOf("AdditionalCharge")]
	public class AdditionalCharge: DMObject
	{
		public AdditionalCharge(DMObjectList aList) : base(aList) {}
		
		public string Name
		{
			get { return base.GetAsString("Name"); }
			set { base.SetValue("Name", value); }
		}
		
		public string Unit
		{
			get { return base.GetAsString("Unit"); }
			set { base.SetValue("Unit", value); }
		}
		
		public static DMObjectList Objects(DataManager dm) { return dm.GetObjects("DM_AdditionalCharges"); }
	}
}
