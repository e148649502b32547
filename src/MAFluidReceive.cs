/*
 * Receives a mud of a given type and base and splits it across pits according to Destribution.
 * ApplyToCS fills each pit with the listed product concentrations, fills the remainder with the
 * base, shares the cost by volume, and redirects Active pits to the active system. Received-mud
 * and volume-accounting reports count only distributions to pits not reported as Nonactive;
 * Nonactive pits keep their own hold records instead. Total volume is the sum of the distribution
 * volumes.
 */
using System;
using Kernel;
using Kernel.Data;
using DataModel.Links;

namespace DataModel
{
	[RealisationOf("MAFluidReceive")]
	public class MAFluidReceive : CustomActionDetail, IProductPackagePrice, IProductPackagePair
	{
		public MAFluidReceive(DMObjectList aList) : base(aList) { }

		#region Values
		public double sTotalVolume { get { return (double)GetDouble("TotalVolume", true); } }
		public bool AddToCost { get { return (bool)GetBoolean("AddToCost"); } set { SetValue("AddToCost", value); } }
		public double Cost { get { return (double)GetDouble("Cost", true); } }

		public Product MudType { get { return GetLink("MAFluidReceive_MudType").Object as Product; } set { GetLink("MAFluidReceive_MudType").Object = value; } }
		public ProductPackage MudPackage { get { return GetLink("MAFluidReceive_MudPackage").Object as ProductPackage; } set { GetLink("MAFluidReceive_MudPackage").Object = value; } }
		public Product MudBase { get { return GetLink("MAFluidReceive_MudBase").Object as Product; } set { GetLink("MAFluidReceive_MudBase").Object = value; } }

		public DMObjectList FluidCriteria { get { return Childs("MAFluidReceive_ProductsContent"); } }
		public DMObjectList Destribution { get { return Childs("MAFluidReceive_Destribution"); } }
		#endregion

		/// <summary>
		/// Concentration rows may not use the fluid type groups; every other link falls back to the
		/// base rule.
		/// </summary>
		protected override bool CanBeUsed(DMLink aLink, DMObject aObject)
		{
			if (aLink.Descriptor.Code.Equals("OptionalConcentration_Product"))
				return (aObject as Product).GroupID != DMConstants.pg_OilBaseFluidTypes &&
					(aObject as Product).GroupID != DMConstants.pg_WaterBaseFluidTypes;

			return base.CanBeUsed(aLink, aObject);
		}

		public override void ApplyToCS(CirculationSystem aSystem)
		{
			bool lIsActiveSystem = false;
			ObjectRSNotSpecifiedException.Check(this, "MAFluidReceive_MudBase");
			// Cost is read once, so each pit's share is taken from the same total.
			double lTotalCost = Cost;

			// A zero total skips the distribution entirely, which also keeps the cost share below
			// from dividing by zero.
			if (sTotalVolume > 0)
			{
				foreach (PitVolume lPitDist in Destribution)
				{
					double lConcentrationTotal = 0;
					ObjectRSNotSpecifiedException.Check(lPitDist, "PitVolume_Pit");
					Pit lPit = Pit.Find(aSystem.Pits, lPitDist.Pit.Name);

					// The Active pit status redirects the volume into the active system.
					if (lPit.PitStatus.ID == PitStatus.Active)
					{
						lPit = aSystem.ActiveSytem;
						lIsActiveSystem = true;
					}
					// A Nonactive pit records the received quantity in package units, but only
					// when a package is set.
					if (lPit.PitStatus.ID == PitStatus.Nonactive && MudPackage != null)
						ProductAmountEx.AddProductAmount(lPit.HoldProducts, MudType, MudPackage, AddToCost, MudPackage.GetQuantity(lPitDist.sVolume));

					foreach (OptionalConcentration lMudCriterion in FluidCriteria)
						if (lMudCriterion.Concentration > 0 && lMudCriterion.Product != null)
						{
							// Each criterion adds its volume percent of this pit's volume. For
							// example, 5% and 10% of 40 units give 2 and 4.
							double lCurrentConcentration = lMudCriterion.GetVolumePercents();
							lConcentrationTotal += lCurrentConcentration;
							ProductContent.Add(lPit.Products, lMudCriterion.Product, lCurrentConcentration / 100 * lPitDist.sVolume);
						}
					// Rejects a total of 100% or more, which would leave zero or negative base
					// volume. The criteria have already been added to the pit when this runs.
					if (lConcentrationTotal >= 100)
						throw new ObjectCustomException(this, "Summary concentration of products exceed 100.0%");
					// The base fills the remainder: with 15% listed, 85% of 40 gives 34 units of
					// base.
					ProductContent.Add(lPit.Products, MudBase, (100 - lConcentrationTotal) / 100 * lPitDist.sVolume);
					if (AddToCost)
						lPit.Cost += lPitDist.sVolume / sTotalVolume * lTotalCost;
					if (lPit.PitStatus.ID == PitStatus.Nonactive)
						lPit.HoldVolume.sMudRecieved += lPitDist.sVolume;
				}
				// Levels are recalculated once after all pits, and only if some pit was redirected
				// to the active system.
				if (lIsActiveSystem)
					aSystem.RecalculateActiveTanksLevel();
			}
		}
		public override void AddToReceivedMuds(DMObjectList aRecievedMuds)
		{
			if (MudType != null && MudPackage != null && sTotalVolume > 0)
			{
				double lToFinalVolume = 0;

				foreach (PitVolume lPitDist in Destribution)
				{
					ObjectRSNotSpecifiedException.Check(lPitDist, "PitVolume_Pit");
					// Only volume sent to pits that are not Nonactive is reported, so held mud is
					// left out.
					if (MudAction.GetPitStatus(lPitDist.Pit.Name, Owner).ID != PitStatus.Nonactive)
						lToFinalVolume += lPitDist.sVolume;
				}

				if (lToFinalVolume > 0)
					DailyProductUsage.Add(aRecievedMuds, MudType, MudPackage, AddToCost ? MudPackage.GetQuantity(lToFinalVolume) : 0, AddToCost ? 0 : MudPackage.GetQuantity(lToFinalVolume), 0, 0);
			}
		}
		public override void AddToVolumeAccounting(VolumeAccounting aVolumeAccounting)
		{
			foreach (PitVolume lPitDist in Destribution)
			{
				ObjectRSNotSpecifiedException.Check(lPitDist, "PitVolume_Pit");
				if (MudAction.GetPitStatus(lPitDist.Pit.Name, Owner).ID != PitStatus.Nonactive)
					aVolumeAccounting.sMudRecieved += lPitDist.sVolume;
			}
		}

		public override string GetName()
		{
			return string.Format("Recieve {0} ({1}) of {2}", GetAsString("TotalVolume"), DataManager.GetMUAbreviation(DMConstants.domain_Volume), ProductPackagePrice.GetProductName(this));
		}
		public PriceLink PriceLink { get { return GetLink("MAFluidReceive_MudPrice") as PriceLink; } }
		public DMLink ProductLink { get { return GetLink("MAFluidReceive_MudType"); } }
		public DMLink PackageLink { get { return GetLink("MAFluidReceive_MudPackage"); } }
		/// <summary>
		/// Sum of the Volume values over the distribution rows.
		/// </summary>
		public object GetTotalVolume() { return Destribution.SumDouble("Volume", true); }
		/// <summary>
		/// Zero unless AddToCost is set; otherwise priced from the package quantity that
		/// corresponds to the total volume.
		/// </summary>
		public object GetCost() { return (AddToCost) ? ProductPackagePrice.GetCost(this, ProductPackagePair.GetQuantity(this, sTotalVolume)): 0.0d; }
		public object GetPrice() { return ProductPackagePrice.GetPrice(this); }
		public object GetMudBaseAlias() { ObjectRSNotSpecifiedException.Check(this, "MAFluidReceive_MudBase"); return ProductPriceSource.GetAlias(ProductPriceSource.Find(this), MudBase); }
	}
}
