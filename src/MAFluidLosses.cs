/*
 * Records fluid losses by category and applies them to the circulation system. Pit-cleaning volume
 * is taken only from water base-fluid products, in proportion to each one's volume. The rest of
 * the total is removed from the active system through a volume transfer. Each category is also
 * added to its own counter in volume accounting.
 */
using System.Collections.Generic;
using Kernel;
using Kernel.Data;
using System.Linq;

namespace DataModel
{
	[RealisationOf("MAFluidLosses")]
	public class MAFluidLosses : CustomActionDetail
	{
		#region Values
		public double sOilInCuttings { get { return (double)GetDouble("OilInCuttings", true); } set { SetValue("OilInCuttings", value, true); } }
		public double sSeepage { get { return (double)GetDouble("Seepage", true); } set { SetValue("Seepage", value, true); } }
		public double sShakers { get { return (double)GetDouble("Shakers", true); } set { SetValue("Shakers", value, true); } }
		public double sCentrifuge { get { return (double)GetDouble("Centrifuge", true); } set { SetValue("Centrifuge", value, true); } }
		public double sSpills { get { return (double)GetDouble("Spills", true); } set { SetValue("Spills", value, true); } }
		public double sPitCleaning { get { return (double)GetDouble("PitCleaning", true); } set { SetValue("PitCleaning", value, true); } }
		public double sSCE { get { return (double)GetDouble("SCE", true); } set { SetValue("SCE", value, true); } }
		public double sTripping { get { return (double)GetDouble("Tripping", true); } set { SetValue("Tripping", value, true); } }
		public double sLeftInHole { get { return (double)GetDouble("LeftInHole", true); } set { SetValue("LeftInHole", value, true); } }
		public double sFormation { get { return (double)GetDouble("Formation", true); } set { SetValue("Formation", value, true); } }
		public double sOthers { get { return (double)GetDouble("Others", true); } set { SetValue("Others", value, true); } }

		/// <summary>
		/// Read from the stored Total value; GetTotal sums all eleven categories.
		/// </summary>
		public double sTotal { get { return (double)GetDouble("Total", true); } }
		#endregion

		public MAFluidLosses(DMObjectList aList) : base(aList) { }

		public object GetTotal()
		{
			return sOilInCuttings + sSeepage + sShakers + sCentrifuge + sSpills + sPitCleaning + sSCE + sTripping + sLeftInHole + sFormation + sOthers;
		}
		public override void ApplyToCS(CirculationSystem aSystem)
		{
			// Pit cleaning is handled separately because it removes water only and leaves the
			// other products unchanged.
			if (sPitCleaning > 0)
			{
				List<ProductContent> lWatersPC = new List<ProductContent>();
				foreach (ProductContent lProductContent in aSystem.ActiveSytem.Products)
					if (lProductContent.Product.ProductsGroup.ID == DMConstants.pg_BaseFluidsWater)
						lWatersPC.Add(lProductContent);

				double lWaterVolumeSum = lWatersPC.Sum(pc => pc.sVolume);
				// If the water volume is smaller than the pit-cleaning amount, an exception is
				// thrown before any content is changed.
				if (lWaterVolumeSum < sPitCleaning)
					throw new ObjectCustomException(Owner, "Evaporation exceeds the total amount of water");
				foreach (ProductContent lProductContent in lWatersPC)
					lProductContent.sVolume -= lProductContent.sVolume * sPitCleaning / lWaterVolumeSum;
			}
			// Pit cleaning is left out here because it was already taken from the water contents
			// above. A total of 100 that includes 20 of cleaning transfers 80.
			aSystem.ActiveSytem.TransfereVolume(sTotal - sPitCleaning, null, Owner);
			aSystem.RecalculateActiveTanksLevel();
		}
		public override void AddToVolumeAccounting(VolumeAccounting aVolumeAccounting)
		{
			aVolumeAccounting.sShakerLosses += sShakers;
			aVolumeAccounting.sSCELosses += sSCE;
			aVolumeAccounting.sTripLosses += sTripping;
			aVolumeAccounting.sOilInCuttings += sOilInCuttings;
			aVolumeAccounting.sLossesInHole += sLeftInHole;
			aVolumeAccounting.sSeepage += sSeepage;
			aVolumeAccounting.sCentrifuge += sCentrifuge;
			aVolumeAccounting.sSpills += sSpills;
			aVolumeAccounting.sPitCleaning += sPitCleaning;
			aVolumeAccounting.sFormationLosses += sFormation;
			aVolumeAccounting.sOtherLosses += sOthers;
		}
		public override string GetName()
		{
			return string.Format("Losses {0} ({1})", GetAsString("Total"), DataManager.GetMUAbreviation(DMConstants.domain_Volume));
		}
	}
}
