/*
 * Opens the J20.xml data set and checks how a design interval's P10, P50 and P90 cost options turn
 * hole volumes, received and credited mud, charges, contingency materials and fluid mixing into
 * cost details, and how each option's cost rolls up through the interval and section to the draft.
 * Further tests switch the cost system and turn on manual entry, then show that negative inputs
 * and a removed contract price come out as field errors, calculation error messages and failing
 * business rules rather than exceptions.
 */
using System;
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	/// <summary>J20: cost options (P10/P50/P90) of a design interval, their cost details and the roll-up.</summary>
	public class J20_CostEstimate
	{
		/// <summary>
		/// Returns the first draft of the first well's design data; the mixing and maintenance test
		/// classes reach their objects through it too, so every test here starts from the same
		/// draft.
		/// </summary>
		internal static WellDraft Draft(DataManager aDM)
		{
			Well well = aDM.GetObjects("DM_Wells")[0] as Well;
			return well.DWD.WellDrafts[0] as WellDraft;
		}

		[Fact]
		public void IntervalVolumesAndFluidsGiveOptionCostsThatRollUpToTheDraft()
		{
			WellDraft draft = Draft(TestData.Open("J20.xml"));
			DesignInterval di = draft.DesignIntervals[0] as DesignInterval;
			DesignWellSection section = draft.WellSections[0] as DesignWellSection;
			CostOption p10 = di.CostP10;

			// 30 m conductor (ID 485 mm) over 470 m of 444.5 mm open hole with 10 % washout, 50 m3 in pits
			double circulating = 50 + Math.PI / 4 * 0.485 * 0.485 * 30 + Math.PI / 4 * 0.4445 * 0.4445 * 470 * 1.1;
			// Dilution volume is the 470 m of open hole times a factor of 0.5, giving 235 m3.
			Assert.Equal(470 * 0.5, p10.sDilutionVolume.Value, 6);
			// Total is the 235 m3 of dilution plus 20 m3 plus the circulating volume worked out
			// above.
			Assert.Equal(235 + 20 + circulating, p10.sTotalVolume.Value, 6);
			// Mixed volume is the same total less 30 m3 and 10 m3.
			Assert.Equal(235 + 20 + circulating - 30 - 10, p10.sMixedVolume, 6);

			// 10 m3 of mud received less 4 m3 credited, at 300 a 1 m3 package
			Assert.Equal(3000.0, p10.cdReceivedFluidsCost.Cost, 6);
			Assert.Equal(1200.0, p10.cdCreditFluidsCost.Cost, 6);
			// Received 10 m3 x 300 = 3000, less the credited 4 m3 x 300 = 1200, leaves 1800.
			Assert.Equal(1800.0, p10.Cost, 6);
			// Per depth divides by the 500 m of the interval (30 m conductor plus 470 m hole); per
			// volume divides by the net 6 m3 received (10 - 4).
			Assert.Equal(1800 / 500.0, p10.CostPerDepth, 6);
			Assert.Equal(1800 / 6.0, p10.CostPerVolume, 6);
			// Three charges of 800 each are added on top of the 1800, the 2400 checked again at
			// the end of the last test.
			Assert.Equal(1800 + 3 * 800.0, p10.cdTotalWithAdditionalCost.Cost, 6);
			Assert.Equal(5 * 20.0, p10.CMCost, 6);
			Assert.True(p10.cdTotalCost.IsCalculated);

			foreach (CostOption option in di.CostOptions)
			{
				// CostType 0, 1 and 2 pick the codes P10, P50 and P90 under which the interval,
				// section and draft report the option.
				string code = "P" + new[] { 10, 50, 90 }[option.CostType];
				Assert.True(option.Cost > 0);
				Assert.Equal(option.Cost, di.GetDouble(code, true).Value, 6);
				Assert.Equal(option.Cost, section.GetDouble(code, true).Value, 6);
				Assert.Equal(option.Cost, draft.GetDouble(code, true).Value, 6);
			}
		}

		[Fact]
		public void CostSystemAndManualEntryReshapeTheOptions()
		{
			WellDraft draft = Draft(TestData.Open("J20.xml"));
			DesignInterval di = draft.DesignIntervals[0] as DesignInterval;
			double p50 = di.CostP50.Cost;

			// In the standard system the P10 value disappears, while the draft's P50 still equals
			// the interval's earlier P50 cost.
			draft.SetValue("CostSystem", DMConstants.cs_Standart);
			Assert.Null(di.GetValue("P10"));
			Assert.Equal(p50, draft.GetDouble("P50", true).Value, 6);

			// back to P10/P50/P90: new options come with their seven cost details, typed by list
			draft.SetValue("CostSystem", DMConstants.cs_P105090);
			// The options re-created on switching back carry no inputs, so the draft's P10 rolls
			// up to zero.
			CostOption p10 = di.CostP10;
			Assert.Equal(DMConstants.cdt_TotalCost, p10.cdTotalCost.CostDetailsType);
			Assert.Equal(DMConstants.cdt_FluidMaintenanceCost, p10.cdFluidMaintenanceCost.CostDetailsType);
			Assert.Equal(DMConstants.cdt_TotalWithAdditionalCost, p10.cdTotalWithAdditionalCost.CostDetailsType);
			Assert.Equal(0.0, draft.GetDouble("P10", true).Value);

			// manual entry clears the P50 inputs and costs what is typed in
			draft.ManualCostEntering = true;
			CostOption option = di.CostP50;
			Assert.Null(option.FluidMixing);
			Assert.Empty(option.RecievedFluids);
			option.SetValue("MMixingCost", 1000.0, true);
			option.SetValue("MMaintCost", 500.0, true);
			option.SetValue("MAdditionalCost", 200.0, true);
			option.SetValue("MMixedVolume", 80.0, true);
			option.SetValue("MMaintVolume", 20.0, true);
			Assert.Equal(0.0, option.sTotalVolume.Value);
			Assert.Equal(80.0, option.sMixedVolume);
			// With manual entry the cost is mixing 1000 plus maintenance 500; the 200 additional
			// cost only enters the total with additional cost (1700), and cost per volume divides
			// by 80 + 20 = 100 m3.
			Assert.Equal(1500.0, option.Cost, 6);
			Assert.Equal(1500 / 100.0, option.CostPerVolume, 6);
			Assert.Equal(1700.0, option.cdTotalWithAdditionalCost.Cost, 6);
			Assert.Equal(1500.0, draft.GetDouble("P50", true).Value, 6);
		}

		[Fact]
		public void NegativeInputsAndMissingPricesAreReported()
		{
			DataManager dm = TestData.Open("J20.xml");
			DesignInterval di = Draft(dm).DesignIntervals[0] as DesignInterval;
			CostOption p10 = di.CostP10;

			p10.SetValue("DilutionFactor", -0.5, true);
			Assert.Contains("should be not less than zero", p10["DilutionVolume"]);
			Assert.Contains("should be not less than zero", p10["TotalVolume"]);
			Assert.Contains(BusinessRuleChecker.GetFailing(p10), m => m.StartsWith("BR_CostOption_DilutionFactor_NotLessThanZero:"));

			ContingencyMaterial cm = p10.ContingencyMaterials[0] as ContingencyMaterial;
			cm.sMaxConc = 1;
			Assert.Contains(BusinessRuleChecker.GetFailing(cm), m => m.StartsWith("BR_ContingencyMaterial_MaxConc_NotLessThanMinConc:"));
			cm.sUsage = -1;
			Assert.EndsWith("should be not less than zero", cm["Cost"]);
			// A negative usage makes the material's cost an error, and the option's contingency
			// cost drops to zero.
			Assert.Equal(0.0, p10.CMCost);

			// an unusable second line of the same product adds nothing to the estimate row; the mixing
			// detail names the first line it cannot cost (the base oil, whose share needs the additives)
			FluidMixing mixing = di.CostP50.FluidMixing;
			ProductConcentration bad = mixing.ProductsConcentration.New() as ProductConcentration;
			bad.SetProductPackagePair((mixing.ProductsConcentration[0] as ProductConcentration).Product, (mixing.ProductsConcentration[0] as ProductConcentration).Package);
			bad.sConcentration = -5;
			TotalProductUsage gel = null;
			foreach (TotalProductUsage row in di.CostP50.TotalMaterialEstimate)
				if (row.Product.Name == "Gel")
					gel = row;
			// Gel usage is 100 m3 x 20 kg/m3 over 25 kg packages = 80; the duplicate line with a
			// negative concentration is left out.
			Assert.Equal(100 * 20 / 25.0, gel.sMixUsage, 6);
			Assert.Equal(20.0, gel.GetDouble("MixConc", true).Value, 6);
			Assert.False(di.CostP50.cdMixingMudCost.IsCalculated);
			Assert.StartsWith("Impossible to correctly calculate the Mixing mud cost.\nImpossible to calculate Cost of FluidMixing_BaseOil 'Base oil'.\n",
				di.CostP50.cdMixingMudCost.CalculationErrorMessage);
			Assert.EndsWith("should be not less than zero", di.CostP50.cdMixingMudCost.CalculationErrorMessage);

			// the contract loses the price of the mud: the details that rest on it say why
			Contract contract = (dm.GetObjects("DM_Organizations")[0] as DMObject).Childs("Organization_Contracts")[0] as Contract;
			// Removing this price leaves the received mud without a price, so the failure passes
			// up from received fluids to the total and the total with additional cost.
			contract.ProductPrices.Remove(contract.ProductPrices.GetObject(25));
			Assert.False(p10.cdTotalCost.IsCalculated);
			Assert.StartsWith("Impossible to correctly calculate the Total cost.\nImpossible to correctly calculate the Received fluids cost.\n"
				+ "Impossible to calculate Cost of CostOption_ReceivedFluids 'KCl mud'.\n", p10.cdTotalCost.CalculationErrorMessage);
			Assert.EndsWith("is not found", p10.cdTotalCost.CalculationErrorMessage);
			Assert.Contains(BusinessRuleChecker.GetFailing(p10.cdTotalCost), m => m.StartsWith("BR_CostDetail_Cost_IsTotalCorrectlyCalculated: Impossible"));
			Assert.StartsWith("Impossible to correctly calculate the Total with additional cost.\nImpossible to correctly calculate the Total cost.",
				p10.cdTotalWithAdditionalCost.CalculationErrorMessage);
			// While the total cannot be calculated, the option's Cost has no value at all rather
			// than a partial sum.
			Assert.Null(p10.GetValue("Cost"));
			// charges do not rest on product prices
			Assert.True(p10.cdAdditionalCost.IsCalculated);
			Assert.Equal(2400.0, p10.cdAdditionalCost.Cost, 6);
		}
	}
}
