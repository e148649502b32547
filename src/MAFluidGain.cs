/*
 * Applies a fluid gain by adding its volume to the active system as a water or oil influx product.
 * The same volume is added to the gain total in volume accounting.
 */
using Kernel;
using Kernel.Data;

namespace DataModel
{
	[RealisationOf("MAFluidGain")]
	public class MAFluidGain : CustomActionDetail
	{
		public MAFluidGain(DMObjectList aList) : base(aList) { }
		#region Values
		public double sVolume { get { return (double)GetDouble("Volume", true); } set { SetValue("Volume", value, true); } }
		public byte GainType { get { return (byte)GetByte("GainType", true); } set { SetValue("GainType", value); } }
		#endregion

		/// <summary>
		/// IDs of the influx products looked up in DM_Products. GainType 0 selects water and any
		/// other value selects oil.
		/// </summary>
		public const long InfluxOil = 2013;
		public const long InfluxWater = 2014;

		public override void ApplyToCS(CirculationSystem aSystem)
		{
			base.ApplyToCS(aSystem);
			if (GainType == 0)
				ProductContent.Add(aSystem.ActiveSytem.Products, DataManager.GetObjects("DM_Products").GetObject(InfluxWater) as Product, sVolume);
			else
					ProductContent.Add(aSystem.ActiveSytem.Products, DataManager.GetObjects("DM_Products").GetObject(InfluxOil) as Product, sVolume);
			// Tank levels are recalculated after the contents change, so they include the added
			// volume.
			aSystem.RecalculateActiveTanksLevel();
		}
		public override void AddToVolumeAccounting(VolumeAccounting aVolumeAccounting)
		{
			aVolumeAccounting.sGain += sVolume;
		}
		public override string GetName()
		{
			return string.Format("Gain {0} ({1}) of {2}", GetAsString("Volume"), DataManager.GetMUAbreviation(DMConstants.domain_Volume), GetAsString("GainType"));
		}
	}
}
