/*
 * Mixes products and base fluids into a pit, or into the active system when no pit is set.
 * ApplyToCS adds each line with a non-zero quantity to the target's contents and cost, and a
 * Nonactive target also records the lines in its hold lists and hold volume. The product cost and
 * volume accounting methods report only when the pit is missing or MudAction.GetPitStatus does not
 * return Nonactive; inventory is always reported. CanBeUsed limits Fluids to oil and water base
 * fluids and keeps those groups and the fluid type groups out of Products.
 */
using System;
using System.Collections.Generic;
using Kernel;
using Kernel.Data;

namespace DataModel
{
	[RealisationOf("MAFluidPreparation")]
	public class MAFluidPreparation : CustomActionDetail
	{
		#region Values
		public double sTotalVolume { get { return (double)GetDouble("TotalVolume", true); } }
		public byte PreparationType { get { return (byte)GetByte("PreparationType", true); } set { SetValue("PreparationType", value); } }

		public DMObjectList Products { get { return Childs("MAFluidPreparation_Products"); } }
		public DMObjectList Fluids { get { return Childs("MAFluidPreparation_Fluids"); } }
		public Pit Pit { get { return GetLink("MAFluidPreparation_Pit").Object as Pit; } set { GetLink("MAFluidPreparation_Pit").Object = value; } }
		#endregion

		public MAFluidPreparation(DMObjectList aList) : base(aList) { }

		public object GetTotalVolume()
		{
			return FPComponent.GetVolume(Products) + FPComponent.GetVolume(Fluids);
		}
		public override void ApplyToCS(CirculationSystem aSystem)
		{
			// A linked pit is looked up by name in aSystem.Pits, so the object that gets changed
			// is the one found in that list.
			Pit lPit = (Pit == null) ? aSystem.ActiveSytem : Pit.Find(aSystem.Pits, Pit.Name);
			// The Nonactive pit status marks a holding pit, which also records products and volumes in its
			// own hold lists.
			bool lWithHolding = lPit.PitStatus.ID == PitStatus.Nonactive;

			foreach (FPComponent lProductLine in Products)
				if (lProductLine.sQuantity != 0)
				{
					// Lines with zero quantity are skipped; any other line must have its product
					// link set, or an exception is raised.
					ObjectRSNotSpecifiedException.Check(lProductLine.ProductLink);

					// AddToConc and AddToCost are independent, so a line can change the contents,
					// the cost, both or neither.
					if (lProductLine.AddToConc)
						ProductContent.Add(lPit.Products, lProductLine.Product, ProductAmount.GetVolume(lProductLine));
					if (lProductLine.AddToCost)
						lPit.Cost += (double) lProductLine.GetCost();
					if (lWithHolding)
						ProductAmountEx.AddProductAmount(lPit.HoldProducts, lProductLine.Product, lProductLine.Package, lProductLine.AddToCost, lProductLine.sQuantity);
				}
			// Fluid lines receive the same handling as product lines.
			foreach (FPComponent lProductLine in Fluids)
				if (lProductLine.sQuantity != 0)
				{
					ObjectRSNotSpecifiedException.Check(lProductLine.ProductLink);

					if (lProductLine.AddToConc)
						ProductContent.Add(lPit.Products, lProductLine.Product, ProductAmount.GetVolume(lProductLine));
					if (lProductLine.AddToCost)
						lPit.Cost += (double) lProductLine.GetCost();
					if (lWithHolding)
						ProductAmountEx.AddProductAmount(lPit.HoldProducts, lProductLine.Product, lProductLine.Package, lProductLine.AddToCost, lProductLine.sQuantity);
				}
			if (lWithHolding)
				InternalAddToVolumeAccounting(lPit.HoldVolume);
			// Only the active system has its tank levels recalculated.
			if (lPit == aSystem.ActiveSytem)
				aSystem.RecalculateActiveTanksLevel();
		}

		/// <summary>
		/// PreparationType selects the accounting. Type 0 counts the whole volume as mud mixed,
		/// plus water and chemicals added while mixing. Type 2 counts oil and water fluids as
		/// added. Any other value counts only chemicals added.
		/// </summary>
		private void InternalAddToVolumeAccounting(VolumeAccounting aVolumeAccounting) {
			if (PreparationType == 0)
			{
				aVolumeAccounting.sMudMixed += sTotalVolume;
				foreach (FPComponent lProductLine in Fluids)
					if (lProductLine.AddToConc && lProductLine.Product != null && lProductLine.Product.ProductsGroup.ID == DMConstants.pg_BaseFluidsWater)
					{
						aVolumeAccounting.sWaterAddedMixing += ProductAmount.GetVolume(lProductLine);
						// Water added while mixing also feeds the combined mixing and dilution
						// total, as water added under type 2 does.
						aVolumeAccounting.sWaterAddedMixingDilution += ProductAmount.GetVolume(lProductLine);
					}
				foreach (FPComponent lProductLine in Products)
					if (lProductLine.AddToConc && lProductLine.Product != null)
					{
						aVolumeAccounting.sChemicalsAddedMixing += ProductAmount.GetVolume(lProductLine);
						aVolumeAccounting.sChemicalsAddedTotal += ProductAmount.GetVolume(lProductLine);
					}
			} else if (PreparationType == 2)
			{
				foreach (FPComponent lProductLine in Fluids)
					if (lProductLine.AddToConc && lProductLine.Product != null)
					{
						if (lProductLine.Product.ProductsGroup.ID == DMConstants.pg_BaseFluidsOil)
							aVolumeAccounting.sOilAdded += ProductAmount.GetVolume(lProductLine);
						if (lProductLine.Product.ProductsGroup.ID == DMConstants.pg_BaseFluidsWater)
						{
							aVolumeAccounting.sWaterAdded += ProductAmount.GetVolume(lProductLine);
							aVolumeAccounting.sWaterAddedMixingDilution += ProductAmount.GetVolume(lProductLine);
						}
					}
			} else
				foreach (FPComponent lProductLine in Products)
					if (lProductLine.AddToConc && lProductLine.Product != null)
					{
						aVolumeAccounting.sChemicalsAdded += ProductAmount.GetVolume(lProductLine);
						aVolumeAccounting.sChemicalsAddedTotal += ProductAmount.GetVolume(lProductLine);
					}
		}

		/// <summary>
		/// Each line with a positive quantity and a product adds its quantity to the Used count of
		/// the inventory line for its product and package. The inventory line is created the first
		/// time that pair appears.
		/// </summary>
		public override void AddToInventory(DMObjectList aInventory)
		{
			foreach (FPComponent lProductLine in Products)
				if (lProductLine.sQuantity > 0 && lProductLine.Product != null)
				{
					ProductSummary lInventoryLine = ProductPackagePair.Find(aInventory, lProductLine.Product.ID, lProductLine.Package.ID) as ProductSummary;
					if (lInventoryLine == null)
					{
						lInventoryLine = aInventory.New() as ProductSummary;
						lInventoryLine.SetProductPackagePair(lProductLine.Product, lProductLine.Package);
					}
					lInventoryLine.Used += lProductLine.sQuantity;
				}
			foreach (ProductAmount lProductLine in Fluids)
				if (lProductLine.sQuantity > 0 && lProductLine.Product != null)
				{
					ProductSummary lInventoryLine = ProductPackagePair.Find(aInventory, lProductLine.Product.ID, lProductLine.Package.ID) as ProductSummary;
					if (lInventoryLine == null)
					{
						lInventoryLine = aInventory.New() as ProductSummary;
						lInventoryLine.SetProductPackagePair(lProductLine.Product, lProductLine.Package);
					}
					lInventoryLine.Used += lProductLine.sQuantity;
				}
		}
		public override void AddToProductsCost(DMObjectList aProductsCost)
		{
			// Pits reported as Nonactive contribute nothing to product cost.
			if (Pit == null || MudAction.GetPitStatus(Pit.Name, Owner).ID != PitStatus.Nonactive)
			{
				foreach (FPComponent lProductLine in Products)
					if (lProductLine.sQuantity > 0 && lProductLine.Product != null)
						DailyProductUsage.Add(aProductsCost, lProductLine.Product, lProductLine.Package, lProductLine.AddToCost ? lProductLine.sQuantity : 0d, lProductLine.AddToCost ? 0d : lProductLine.sQuantity, 0, 0);

				foreach (FPComponent lProductLine in Fluids)
					if  (lProductLine.sQuantity > 0 && lProductLine.Product != null)
						DailyProductUsage.Add(aProductsCost, lProductLine.Product, lProductLine.Package, lProductLine.AddToCost ? lProductLine.sQuantity : 0d, lProductLine.AddToCost ? 0d : lProductLine.sQuantity, 0, 0);
			}
		}
		public override void AddToVolumeAccounting(VolumeAccounting aVolumeAccounting)
		{
			if (Pit == null || MudAction.GetPitStatus(Pit.Name, Owner).ID != PitStatus.Nonactive)
			 InternalAddToVolumeAccounting(aVolumeAccounting);
		}
		protected override bool CanBeUsed(DMLink aLink, DMObject aObject)
		{
			// Only FPComponent_Product links are restricted, depending on which list owns the
			// component. Every other link accepts any object.
			if (aLink.Descriptor.Code.Equals("FPComponent_Product") && aLink.Owner.List.Descriptor.Code.Equals("MAFluidPreparation_Fluids"))
				return (aObject as Product).ProductsGroup.ID == DMConstants.pg_BaseFluidsOil ||
					(aObject as Product).ProductsGroup.ID == DMConstants.pg_BaseFluidsWater;
			else if (aLink.Descriptor.Code.Equals("FPComponent_Product") && aLink.Owner.List.Descriptor.Code.Equals("MAFluidPreparation_Products"))
				return (aObject as Product).ProductsGroup.ID != DMConstants.pg_BaseFluidsOil &&
					(aObject as Product).ProductsGroup.ID != DMConstants.pg_BaseFluidsWater &&
					(aObject as Product).ProductsGroup.ID != DMConstants.pg_OilBaseFluidTypes &&
					(aObject as Product).ProductsGroup.ID != DMConstants.pg_WaterBaseFluidTypes;

			return true;
		}

		public override string GetName()
		{
			return string.Format("{0} {1} ({2}) to {3}", GetAsString("PreparationType"), GetAsString("TotalVolume"), DataManager.GetMUAbreviation(DMConstants.domain_Volume), (Pit == null) ? "Active System" : Pit.Name);
		}
	}
}
