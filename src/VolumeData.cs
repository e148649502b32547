/*
 * Holds a named volume and converts it into pump strokes and flow time, using the owning
 * Checkpoint's pump modes and flow rate.
 */
using System;
using System.ComponentModel;
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel
{
	/// <summary>
	/// Description of VolumeData.
	/// </summary>
	[RealisationOf("VolumeData")]
	public class VolumeData : DMObject
	{
		#region Construção

		public VolumeData(DMObjectList aList) : base(aList){}
		
		#endregion
		
		public object GetStrokes()
		{
			double vps = PumpMode.GetVPS((Owner as Checkpoint).PumpsModes);
			if(vps == 0D) return null;
			// Rounds up volume over vps/1000, e.g. 5 over 20/1000 gives 250 strokes; zero vps
			// gives null.
			return Math.Ceiling(sVolume / (vps / 1000));
		}
		
		public object GetFlowTime()
		{
			// Seconds = volume ÷ rate × 60, rounded up, e.g. 10 over 2 gives 300 s. The owner must
			// be a Checkpoint, or the as-cast yields null and the access throws.
			if((Owner as Checkpoint).sFlowRate == 0) return TimeSpan.Zero;
			else return TimeSpan.FromSeconds(Math.Ceiling(this.sVolume / (Owner as Checkpoint).sFlowRate * 60.0d));
		}
		
		public double sVolume
		{
			get {return GetDouble("Volume").Value;}
			set {SetValue("Volume", value, true);}
		}
		
		#region Nome
		public string Name
		{
			get {return GetAsString("Name");}
			set {SetValue("Name", value);}
		}
		#endregion
	}
}
