/*
 * Checks interval summaries, where each ActualInterval derives depths, durations, costs, ratios,
 * usage rows and mud property ranges from its reports. The first test reads them for J31.xml, then
 * sets report 2's hole depth to 500 to see the depth ratios follow. The second reads a casing link
 * and attribute ranges over two reports of J34.xml.
 */
using System;
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	/// <summary>Interval 1 holds report 1 (hole 10 -> 500 m), interval 2 report 2 (500 -> 800 m) of J31.xml.</summary>
	public class J34_IntervalSummary
	{
		/// <summary>
		/// Reaches an interval by index in the first well's AWD.
		/// </summary>
		static ActualInterval Interval(DataManager aDM, int aIndex)
		{
			return (aDM.GetObjects("DM_Wells")[0] as Well).AWD.Intervals[aIndex] as ActualInterval;
		}

		[Fact]
		public void TotalsAndRatiosOfIntervals()
		{
			DataManager dm = TestData.Open("J31.xml");
			ActualInterval i1 = Interval(dm, 0), i2 = Interval(dm, 1);
			Assert.Equal(10.0, i1.GetTopMD());
			Assert.Equal(490.0, i1.GetProgress());
			Assert.Equal(new DateTime(2020, 1, 1), i1.StartDate);
			Assert.Equal(new DateTime(2020, 1, 1, 23, 59, 59), i1.EndDate);
			Assert.Equal(TimeSpan.FromDays(1), i1.TotalDuration);
			Assert.Equal(TimeSpan.FromHours(10), i1.DrillingDuration);
			Assert.Equal(8100, i1.TotalCost, 9);
			// Products cost 7800 (800 chemicals + 7000 received, without the 300 charge that
			// TotalCost includes) is divided by the 70.4 m3 added here and by the 490 m drilled
			// below.
			Assert.Equal(7800 / 70.4, i1.CostPerVolume, 9);
			Assert.Equal(7800 / 490.0, i1.CostPerDepth, 9);
			// 5.04 m3 lost over the 490 m drilled.
			Assert.Equal(5.04 / 490, (double)i1.GetDilutionFactor(), 9);
			Assert.Equal(300, i1.MudEngineersCost, 9);

			// interval 2: opened with 65.36 m3, 13 added; costs 425.6 used - 500 returned + 600 charges
			Assert.Equal(500.0, i2.GetTopMD());
			Assert.Equal(300.0, i2.GetProgress());
			Assert.Equal(425.6, (double)i2.GetChemicalsCost(), 9);
			Assert.Equal(-74.4, i2.ProductsCost, 9);
			// The divisor adds the 65.36 m3 the interval opened with to the 13 added; interval 1
			// opened at 0, so its divisor was the added volume alone.
			Assert.Equal(-74.4 / (65.36 + 13), i2.CostPerVolume, 9);
			Assert.Equal(2 / 300.0, (double)i2.GetDilutionFactor(), 9);
			Assert.Equal(300, i2.EquipmentCost, 9);
			ProductUsage water = ProductUsage.Find(i2.UsedChemicals, 21, 2);
			Assert.Equal(12.8, water.Total, 9);
			Assert.Equal(25.6, water.Cost, 9);
			Assert.Equal(2, ((AdditionalChargeAmount)i2.AdditionalCosts[1]).Quantity, 9);

			// per day: only reports of that date and interval
			Product gel = dm.GetObjects("DM_Products").GetObject(10) as Product;
			ProductPackage sack = gel.Packages[0] as ProductPackage;
			AdditionalCharge centrifuge = dm.GetObjects("DM_AdditionalCharges").GetObject(5000) as AdditionalCharge;
			// The quantity is filtered by product, package, price (20 per sack) and date; a
			// different date or price gives null, not 0.
			Assert.Equal(20, i2.GetUsedProductQuantity(gel, sack, 20, new DateTime(2020, 1, 2)));
			Assert.Null(i2.GetUsedProductQuantity(gel, sack, 20, new DateTime(2020, 1, 1)));
			Assert.Null(i2.GetUsedProductQuantity(gel, sack, 25, new DateTime(2020, 1, 2)));
			Assert.Equal(2, i2.GetAdditionalChargesQuantity(centrifuge, new DateTime(2020, 1, 2)));

			// nothing drilled in the last interval: total cost per bottom depth, no dilution factor
			(J31_PitCirculation.Report(dm, 1).DataAtReportTime).sHoleDepth = 500;
			// At 500 m progress is 0: cost per depth becomes 0, total cost per depth divides 525.6
			// by the 500 m bottom depth, and the dilution factor is null instead of a division by
			// zero.
			Assert.Equal(0.0, i2.GetProgress());
			Assert.Equal(0, i2.CostPerDepth);
			Assert.Equal(525.6 / 500, i2.TotalCostPerDepth, 9);
			Assert.Null(i2.GetDilutionFactor());
		}

		[Fact]
		public void CasingAndMudPropertyRangesOfAnInterval()
		{
			// J34.xml: one interval over two reports (Jan 1-2); casing runs start Jan 1, 2 and 3
			DataManager dm = TestData.Open("J34.xml");
			ActualInterval ai = Interval(dm, 0);
			Assert.IsType<CasingString>(ai.GetLink("AI_CasingString").Object);
			Assert.Equal(12, ai.GetLink("AI_CasingString").ObjectID);
			// mud weight 1200 and 1150, PV = R600 - R300 = 15 and 20, solids 100 - water 90 / 86
			DMObjectList ranges = ai.Childs("AI_MudProperties");
			DMObjectList attributes = dm.GetObjects("DM_MudAttributes");
			Func<long, MudAttributeRange> row = id => MudAttributeRange.Find(ranges, attributes.GetObject(id) as MudAttribute);
			// A range spans an attribute's lowest and highest value over the two reports, e.g.
			// 1150 to 1200; a computed attribute is ranged on its computed values.
			Assert.Equal(1150, row(1000).sLowerBound);
			Assert.Equal(1200, row(1000).sUpperBound);
			Assert.Equal(15, row(22000).sLowerBound.Value, 9);
			Assert.Equal(20, row(22000).sUpperBound.Value, 9);
			Assert.Equal(10, row(21000).sLowerBound.Value, 9);
			Assert.Equal(14, row(21000).sUpperBound.Value, 9);
			Assert.Null(row(6000).sLowerBound);
		}
	}
}
