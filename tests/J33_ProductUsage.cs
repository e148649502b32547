using System;
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	/// <summary>Stock and daily usage of the J31.xml reports: bentonite (10, sack 11, 20/sack),
	/// drill water (20, m3 21, 2/m3), KCl mud (30, m3 31, 100/m3); report 1 receives 100 sacks and 20 m3.</summary>
	public class J33_ProductUsage
	{
		static T Row<T>(DMObjectList aList, long aProduct, long aPackage) where T : DMObject
		{
			return ProductPackagePair.Find(aList, aProduct, aPackage) as T;
		}

		[Fact]
		public void InventoryUsageAndCostsOfReports()
		{
			DataManager dm = TestData.Open("J31.xml");
			MudReport r1 = J31_PitCirculation.Report(dm, 0), r2 = J31_PitCirculation.Report(dm, 1);

			// 40 sacks into the active system and 20 into the holding pit leave the store; 20 are held
			ProductSummary gel = Row<ProductSummary>(r1.Inventory, 10, 11);
			Assert.Equal(100, gel.Recieved, 9);
			Assert.Equal(60, gel.Used, 9);
			Assert.Equal(20, gel.Holded, 9);
			Assert.Equal(40, gel.Stock, 9);
			Assert.Equal(40 * 20, (double)gel.GetStockCost(), 9);
			Assert.Equal(60 * 20, gel.UsedCost.Value, 9);
			Assert.Equal(40 * 25, (double)gel.GetStockWeight(), 9);
			Assert.Equal(20 - 9.8, Row<ProductSummary>(r1.Inventory, 20, 21).Stock, 9);
			// report 2 starts from report 1's stock
			Assert.Equal(40, Row<ProductSummary>(r2.Inventory, 10, 11).Initial, 9);
			ProductSummary water = Row<ProductSummary>(r2.Inventory, 20, 21);
			Assert.Equal(10.2, water.Initial, 9);
			Assert.Equal(7.2, water.Stock, 9);

			// daily usage: the holding-pit mix is charged when the pit is released (from non-active)
			Assert.Single(r1.UsedChemicals);
			DailyProductUsage used = Row<DailyProductUsage>(r1.UsedChemicals, 10, 11);
			Assert.Equal(40, used.DailyWithCost, 9);
			Assert.Equal(800, used.Cost.Value, 9);
			used = Row<DailyProductUsage>(r2.UsedChemicals, 10, 11);
			Assert.Equal(0, used.DailyWithCost);
			Assert.Equal(20, used.FromNAWithCost, 9);
			Assert.Equal(400, used.Cost.Value, 9);
			used = Row<DailyProductUsage>(r2.UsedChemicals, 20, 21);
			Assert.Equal(3 + 9.8, (double)used.GetTotal(), 9);
			Assert.Equal(12.8 * 2, used.Cost.Value, 9);
			Assert.Equal(7000, Row<DailyProductUsage>(r1.RecievedMuds, 30, 31).Cost.Value, 9);
			Assert.Equal(500, Row<DailyProductUsage>(r2.ReturnedMuds, 30, 31).Cost.Value, 9);

			// report costs: chemicals + received - returned, charges (mud engineer 300/day, centrifuge 150/day)
			Assert.Equal(800 + 7000, r1.ChemicalsCost, 9);
			Assert.Equal(8100, r1.TotalCost, 9);
			Assert.Equal(400 + 25.6 - 500, r2.ChemicalsCost, 9);
			Assert.Equal(300 + 2 * 150, r2.AdditionalCost, 9);
			Assert.Equal(7800 - 74.4, (double)r2.GetCumChemicalsCost(), 9);
			Assert.Equal(8100 + 525.6, r2.CumTotalCost, 9);
		}

		[Fact]
		public void FreeUsageAndNegativeStock()
		{
			DataManager dm = TestData.Open("J31.xml");
			MudReport r1 = J31_PitCirculation.Report(dm, 0), r2 = J31_PitCirculation.Report(dm, 1);
			// uncharged lines are counted free and cost nothing
			((J31_PitCirculation.Detail(dm, 0, 1) as MAFluidPreparation).Products[0] as FPComponent).AddToCost = false;
			(J31_PitCirculation.Detail(dm, 0, 0) as MAFluidReceive).AddToCost = false;
			DailyProductUsage used = Row<DailyProductUsage>(r1.UsedChemicals, 10, 11);
			Assert.Equal(40, used.DailyFree, 9);
			Assert.Equal(0, used.Cost.Value, 9);
			Assert.Equal(70, Row<DailyProductUsage>(r1.RecievedMuds, 30, 31).DailyFree, 9);

			// 5 m3 of water received but 9.8 used: the stock rule fails and report 2 opens negative
			(r1.RecievedProducts[1] as ProductAmount).sQuantity = 5;
			ProductSummary water = Row<ProductSummary>(r1.Inventory, 20, 21);
			Assert.Equal(5 - 9.8, water.Stock, 9);
			Assert.Equal(5 - 9.8, Row<ProductSummary>(r2.Inventory, 20, 21).Initial, 9);
		}
	}
}
