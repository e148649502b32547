using System;
using Kernel;
using Kernel.Data;

namespace DataModel
{
	[RealisationOf("MAFluidDump")]
	public class MAFluidDump : CustomActionDetail
	{
		#region Values
		public double sVolume { get { return (double) GetDouble("Volume", true); } set { SetValue("Volume", value, true); } }
		public Pit Pit { get { return GetLink("MAFluidDump_Pit").Object as Pit; } set { GetLink("MAFluidDump_Pit").Object = value; } }
		#endregion

		public MAFluidDump(DMObjectList aList) : base(aList) { }

		public override void ApplyToCS(CirculationSystem aSystem)
		{
			// A missing pit or an Active pit status sends the dump to the active system, whose tank
			// levels then need recalculating; any other pit is looked up by name in the system.
			if (Pit == null || Pit.PitStatus.ID == PitStatus.Active)
			{
				aSystem.ActiveSytem.TransfereVolume(sVolume, null, Owner);
				aSystem.RecalculateActiveTanksLevel();
			}
			else
				Pit.Find(aSystem.Pits, Pit.Name).TransfereVolume(sVolume, null, Owner);
		}
		/// <summary>
		/// Dumps count in volume accounting whatever pit they came from.
		/// </summary>
		public override void AddToVolumeAccounting(VolumeAccounting aVolumeAccounting)
		{
			aVolumeAccounting.sMudDumped += sVolume;
		}
		public override string GetName()
		{
			return string.Format("Dump {0} {1} from {2}", GetAsString("Volume"), DataManager.GetMUAbreviation(DMConstants.domain_Volume), (Pit == null) ? "Active System" : Pit.Name);
		}
	}
}
