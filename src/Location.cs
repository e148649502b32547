/*
 * Represents a named location linked to an oil field, with static helpers that reach the
 * DataManager's DM_Locations list to enumerate locations or append a new one.
 */
using System;
using Kernel;
using Kernel.Data;

namespace DataModel
{
	[RealisationOf("Location")]
	public class Location : DMObject
	{
		public Location(DMObjectList aList) : base(aList) { }
		public string Name { get { return GetAsString("Name"); } set { SetValue("Name", value); } }

		public OilField OilField { get { return GetLink("Location_OilField").Object as OilField; } set { GetLink("Location_OilField").Object = value; } }

		public static Location New(DataManager dm)
		{
			return Objects(dm).New() as Location;
		}

		public static DMObjectList Objects(DataManager dm)
		{
			return dm.GetObjects("DM_Locations");
		}
	}
}
