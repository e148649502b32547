using System;
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	/// <summary>Well-level totals over both reports of J31.xml (hole 10 -> 800 m, 2 days).</summary>
	public class J35_WellSummary
	{
		[Fact]
		public void TotalsAndRatiosOfTheWell()
		{
			DataManager dm = TestData.Open("J31.xml");
			Well well = dm.GetObjects("DM_Wells")[0] as Well;
			AWD awd = well.AWD;
			Assert.Equal(new DateTime(2020, 1, 2, 23, 59, 59), well.GetEndDate());
			Assert.Equal(TimeSpan.FromDays(2), awd.TotalDuration);
			Assert.Equal(TimeSpan.FromHours(10 + 8), awd.DrillingDuration);
			Assert.Equal(790, awd.LengthDrilled, 9);
			// chemicals 800 + 425.6, received 7000, returned 500, charges 2 x 300 + 2 x 150
			double products = 800 + 425.6 + 7000 - 500, total = products + 900;
			Assert.Equal(products, (double)awd.GetProductsCost(), 9);
			Assert.Equal(total, (double)awd.GetTotalCost(), 9);
			Assert.Equal(products / 2, (double)awd.GetCostPerDays(), 9);
			// added volume: 70.4 on day 1, 13 on day 2
			Assert.Equal(70.4 + 13, awd.VolumeMovement.sTotalAdded, 9);
			Assert.Equal(products / 83.4, (double)awd.GetCostPerVolume(), 9);
			Assert.Equal(total / 790, (double)awd.GetTotalCostPerDepth(), 9);
			Assert.Equal((5.04 + 2) / 790, (double)awd.GetDilutionFactor(), 9);
			Assert.Equal(600, awd.MudEngineersCost, 9);
			Assert.Equal(300, awd.EquipmentCost, 9);
			// the same product, package and price over both days is one row
			ProductUsage gel = ProductUsage.Find(awd.UsedChemicals, 11, 20);
			Assert.Equal(40 + 20, gel.WithCost, 9);
			Assert.Equal(1200, gel.Cost, 9);
			Assert.Equal(2, awd.AdditionalCosts.Count);

			// a report whose hole got shallower makes the drilled length fail
			J31_PitCirculation.Report(dm, 1).DataAtReportTime.sHoleDepth = 400;
			Assert.Equal("Length Drilled must be greater than 0.0", awd["LengthDrilled"]);
			Assert.Equal("Length Drilled must be greater than 0.0", awd["CostPerDepth"]);
			// nothing drilled at all: no dilution factor, zero cost per depth
			J31_PitCirculation.Report(dm, 0).DataAtReportTime.sHoleDepth = 10;
			J31_PitCirculation.Report(dm, 1).DataAtReportTime.sHoleDepth = 10;
			Assert.Equal(0, awd.LengthDrilled);
			Assert.Null(awd.GetDilutionFactor());
			Assert.Equal(0.0, awd.GetCostPerDepth());
		}
	}
}
