using System;
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	/// <summary>J21: new-mud mixing (the P50 option of J20.xml): 100 m3 of 80/20 oil mud at 1400 kg/m3 with
	/// 30 kg/m3 LGS (SG 2.6) and 20 kg/m3 gel (SG 2.5), weighted with barite (SG 4.2).</summary>
	public class J21_FluidMixing
	{
		static FluidMixing Mixing(DataManager aDM)
		{
			return (J20_CostEstimate.Draft(aDM).DesignIntervals[0] as DesignInterval).CostP50.FluidMixing;
		}

		[Fact]
		public void DesiredDensitySplitsTheVolumeByMassBalance()
		{
			FluidMixing fm = Mixing(TestData.Open("J20.xml"));

			// solids by volume; oil+water V from 1400*100 = 840*V + 30*100 + 20*100 + 4200*(100 - V - solids)
			double solids = 100 * 30 / 2600.0 + 100 * 20 / 2500.0;
			double ow = (4200 * (100 - solids) + 5000 - 140000) / (4200 - 840.0);
			double barite = 100 - ow - solids;
			Assert.Equal(100 * 30 / 2600.0, fm.GetDouble("LGSVolume", true).Value, 9);
			Assert.Equal(0.8 * ow, fm.BaseOilFluid.GetDouble("Volume", true).Value, 6);
			Assert.Equal(0.8 * ow / 100, fm.BaseOilFluid.GetDouble("TotalConcentration", true).Value, 9);
			Assert.Equal(0.2 * ow, fm.BaseWaterFluid.GetDouble("Volume", true).Value, 6);
			Assert.Equal(4200 * barite, fm.WeightingMaterial.GetDouble("Weight", true).Value, 4);
			Assert.Equal(42 * barite, fm.WeightingMaterial.GetDouble("Concentration", true).Value, 6);

			// the parts weigh what 100 m3 at 1400 kg/m3 weighs
			double mass = fm.BaseOilFluid.GetDouble("Weight", true).Value + fm.BaseWaterFluid.GetDouble("Weight", true).Value
				+ fm.WeightingMaterial.GetDouble("Weight", true).Value + 3000 + 2000;
			Assert.Equal(140000, mass, 4);

			// packages and cost: 1 m3 of oil at 500, 1 m3 of water at 2, 50 kg barite at 10, 25 kg gel at 20
			Assert.Equal(4200 * barite / 50, fm.WeightingMaterial.Quantity.Value, 4);
			Assert.Equal(80.0, (fm.ProductsConcentration[0] as ProductConcentration).Quantity.Value, 9);
			double cost = 500 * 0.8 * ow + 2 * 0.2 * ow + 10 * 4200 * barite / 50 + 20 * 80;
			CostOption option = fm.Owner as CostOption;
			Assert.Equal(cost, option.cdMixingMudCost.Cost, 4);
			Assert.Equal(cost / 100, option.cdMixingMudCost.sCostPerVolume.Value, 6);
			Assert.Equal(1600.0, fm.GetDouble("ProductsConcCost", true).Value, 9);
		}

		[Fact]
		public void FinalDensityModeOilRatioAndProductFiltersAreApplied()
		{
			FluidMixing fm = Mixing(TestData.Open("J20.xml"));
			Product barite = fm.WeightingMaterial.Product;
			Product oil = fm.BaseOilFluid.Product;

			// the base-fluid slots and the additive list take only their product groups
			Assert.False(fm.BaseOilFluid.ProductLink.CanBeUsed(barite));
			Assert.True(fm.WeightingMaterial.ProductLink.CanBeUsed(barite));
			Assert.False((fm.ProductsConcentration[0] as ProductConcentration).ProductLink.CanBeUsed(oil));
			Assert.Throws<ObjectCustomException>(() => fm.BaseWaterFluid.Product = barite);

			// final-density mode drops the weighting material: oil and water fill what solids leave
			fm.MixingType = MixingType.FinalDensity;
			Assert.Null(fm.WeightingMaterial);
			double ow = 100 - 100 * 30 / 2600.0 - 100 * 20 / 2500.0;
			Assert.Equal((0.8 * ow * 800 + 0.2 * ow * 1000 + 3000 + 2000) / 100, fm.sFinalDensity.Value, 6);

			// the mixed volume of the cost option when no external volume is used
			fm.UseExternalVolume = false;
			Assert.Equal((fm.Owner as CostOption).sMixedVolume, fm.sVolume, 9);

			fm.sOilRatio = 120;
			Assert.EndsWith("should be in the range [0..100]", fm["FinalDensity"]);
			Assert.Contains(BusinessRuleChecker.GetFailing(fm), m => m.StartsWith("BR_FluidMixing_OilRatio_Bounds_0_100:"));

			// a water mud needs no base oil; an oil share does
			fm.Childs("FluidMixing_BaseOil").Clear();
			fm.sOilRatio = 0;
			Assert.Equal("", fm["FinalDensity"]);
			fm.sOilRatio = 50;
			Assert.Equal("FluidMixing_BaseOil is not specified", fm["FinalDensity"]);

			// a new mixing starts with one weighting-material row
			CostOption option = fm.Owner as CostOption;
			option.DeleteFluidMixing();
			option.AddFluidMixing();
			Assert.Single(option.FluidMixing.Childs("FluidMixing_WeightingMaterial"));
		}
	}
}
