/*
 * Wraps a stored Activity record with a read-write Name, and returns the data manager's
 * DM_Activities list of all such records.
 */
namespace DataModel
{
	using Kernel.Data;
	
	[Kernel.RealisationOf("Activity")]
	public class Activity: DMObject
	{
		public Activity(DMObjectList aList) : base(aList) {}
		
		public string Name
		{
			get { return base.GetAsString("Name"); }
			set { base.SetValue("Name", value); }
		}
		
		public static DMObjectList Objects(DataManager dm) { return dm.GetObjects("DM_Activities"); }
	}
}
