using System;
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	/// <summary>J22: fluid maintenance (the P90 option of J20.xml): 200 m3 of 1200 kg/m3 mud diluted with
	/// 10 m3 of water, treated with 5 kg/m3 gel (SG 2.5) and weighted up to 1300 kg/m3 with barite (SG 4.2).</summary>
	public class J22_FluidMaintenance
	{
		static FluidMaintenance Maintenance(DataManager aDM)
		{
			return (J20_CostEstimate.Draft(aDM).DesignIntervals[0] as DesignInterval).CostP90.FluidMaintenance;
		}

		[Fact]
		public void WeightUpGivesFinalVolumeAndBariteByMassBalance()
		{
			FluidMaintenance fm = Maintenance(TestData.Open("J20.xml"));

			// V = 200 + 10 + V*5/2500 + B and 1300*V = 200*1200 + 10*1000 + 5*V + 4200*B
			double v = (200 * 1200 + 10 * 1000 - 4200 * 210) / (1300 - 5 - 4200 * (1 - 5 / 2500.0));
			double bariteMass = 4200 * (v * (1 - 5 / 2500.0) - 210);
			Assert.Equal(v, fm.sFinalVolume.Value, 6);
			Assert.Equal(bariteMass / v, fm.WeightingMaterial.GetDouble("Concentration", true).Value, 6);
			// 200 m3 treated with 1000 kg of gel
			Assert.Equal((200 * 1200 + 1000 + 10 * 1000 + bariteMass) / v, fm.sFinalDensity.Value, 6);
			Assert.Equal(10 / v, (fm.DilutionProducts[0] as ProductVolume).sConcentration.Value, 9);

			// 10 m3 of water at 2 a m3; 200 m3 treated at 5 kg/m3 = 40 sacks of 25 kg at 20
			Assert.Equal(20.0, fm.GetDouble("DelutionCost", true).Value, 9);
			Assert.Equal(800.0, fm.GetDouble("TreatmentCost", true).Value, 9);
			CostOption option = fm.Owner as CostOption;
			double cost = fm.WeightingMaterial.Cost.Value + 20 + 800;
			Assert.Equal(cost, option.cdFluidMaintenanceCost.Cost, 6);
			Assert.Equal(cost / v, option.cdFluidMaintenanceCost.sCostPerVolume.Value, 6);
			Assert.Equal(cost / 150, option.CostPerVolume, 6);
		}

		[Fact]
		public void FinalDensityModeAndInvalidInputsAreReported()
		{
			FluidMaintenance fm = Maintenance(TestData.Open("J20.xml"));
			CostOption option = fm.Owner as CostOption;

			fm.sAppliedVolume = 300;
			Assert.Contains(BusinessRuleChecker.GetFailing(fm), m => m.StartsWith("BR_FluidMaintenance_AppliedVolume_LessThanFinalVolume:"));
			Assert.Contains(BusinessRuleChecker.GetFailing(option), m => m.StartsWith("BR_CostOption_CostPerVolume_IsCorrectlyCalculated: Impossible to calculate CostPerVolume.")
				&& m.EndsWith("should be not greater than FinalVolume"));
			fm.sAppliedVolume = 150;

			fm.WeightingMaterial.Product = null;
			Assert.Equal("UsedProduct_Product is not specified", fm["FinalVolume"]);

			// final-density mode: no weighting material, dilution only
			fm.MaintenanceType = MaintenanceType.FinalDensity;
			Assert.Null(fm.WeightingMaterial);
			ProductConcentration gel = fm.TreatmentProducts[0] as ProductConcentration;
			gel.sConcentration = 0;
			Assert.Equal(210.0, fm.sFinalVolume.Value, 9);
			Assert.Equal((200 * 1200 + 10 * 1000) / 210.0, fm.sFinalDensity.Value, 6);

			gel.sConcentration = 2500;
			Assert.Equal("Total contents of treatment products more than 100% of volume", fm["FinalVolume"]);

			gel.sConcentration = 5;
			(fm.DilutionProducts[0] as ProductVolume).sVolume = -1;
			Assert.EndsWith("'Water' should be not less than zero", fm["FinalVolume"]);
			fm.sInitialVolume = -1;
			Assert.EndsWith("should be not less than zero", fm["FinalVolume"]);

			// a new maintenance starts with one weighting-material row
			option.DeleteFluidMaintenance();
			option.AddFluidMaintenance();
			Assert.Single(option.FluidMaintenance.Childs("FluidMaintenance_WeightingMaterial"));
		}
	}
}
