/*
 * Ties an entry to an SCEUnit and a stored ActivityTime. It reaches the MudReport through its
 * owner, and the AWD through that report. Find picks an entry out of a list by the unit's ID.
 */
namespace DataModel
{
	using System;
	using System.Collections;

	using Kernel.Data;
	
	[Kernel.RealisationOf("ActivitySCU")]
	public class ActivitySCU: DMObject
	{
		public ActivitySCU(DMObjectList aList) : base(aList) {}
		
		public SCEUnit SCEUnit
		{
			get { return GetLink("ActivitySCU_SCEUnit").Object as SCEUnit; }
			set { GetLink("ActivitySCU_SCEUnit").Object = value; }
		}
		
		public AWD AWD
		{
			get 
			{
				MudReport mudReport = MudReport;
				// Null whenever the owner is not a MudReport.
				return mudReport == null ? null : mudReport.AWD;
			}
		}
		
		public MudReport MudReport 
		{
			get { return Owner as MudReport; }
		}
		
		public TimeSpan ActivityTime 
		{ 
			get { return (TimeSpan)GetValue("ActivityTime"); }
			set { SetValue("ActivityTime", value); }
		}
		
		public string Description 
		{ 
			get { return GetAsString("Description"); }
		}
		
		public override string ToString()
		{
			return SCEUnit == null ? "" : SCEUnit.Name;
		}
		
		/// <summary>
		/// Compares the stored link ID, so no linked object is loaded. Returns null for a null unit
		/// or when nothing matches; if several entries share the unit, the first in list order
		/// wins.
		/// </summary>
		public static ActivitySCU Find(IList aActivityList, SCEUnit aUnit)
		{
			if (aUnit == null)
				return null;
			
			foreach (ActivitySCU it in aActivityList)
			{
				if (it.GetLink("ActivitySCU_SCEUnit").ObjectID == aUnit.ID)
					return it;
			}
			
			return null;
		}
	}
}
