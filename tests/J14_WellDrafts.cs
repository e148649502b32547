using System;
using System.Linq;
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	public class J14_WellDrafts
	{
		[Fact]
		public void OneDraftIsActiveAndTheActualDataFollowsIt()
		{
			DataManager dm = TestData.Open("J14.xml");
			Well well = (Well)dm.GetObjects("DM_Wells").GetObject(1);
			WellDraft a = (WellDraft)well.DWD.WellDrafts[0], b = (WellDraft)well.DWD.WellDrafts[1];

			Assert.Same(b, well.DWD.ActiveDraft);
			// no sections cost nothing; without a contract the currency is unknown
			Assert.Equal("Plan B     Cost = 0 (???) at " + new DateTime(2024, 4, 1).ToShortDateString() + "     Active program", b.Description);
			Assert.Same(b, well.AWD.ProgramData);
			a.Active = true;
			Assert.False(b.Active);
			Assert.Same(a, WellDraft.FindActive(well.DWD.WellDrafts));
			Assert.Same(a, well.AWD.GetLink("AWD_WellDraft").Object);
			a.Active = false;
			Assert.Null(well.DWD.ActiveDraft);
			Assert.Null(well.AWD.ProgramData);
			// a new draft starts inactive, standard and costed automatically
			WellDraft c = (WellDraft)well.DWD.WellDrafts.New();
			Assert.Null(WellDraft.FindActive(well.DWD.WellDrafts));
			// without a cost system a new interval cannot be filled, and none is left behind
			c.SetValue("CostSystem", null);
			Assert.Throws<InvalidOperationException>(() => c.DesignIntervals.New());
			Assert.Empty(c.DesignIntervals);
			c.SetValue("CostSystem", DMConstants.cs_Standart);
			DesignInterval di = (DesignInterval)c.DesignIntervals.New();
			Assert.Equal(0, ((CostOption)Assert.Single(di.CostOptions)).GetDouble("Cost"));

			// the calculation date keeps the day only
			a.CalculationDate = new DateTime(2024, 5, 6, 14, 30, 0);
			Assert.Equal(new DateTime(2024, 5, 6), a.CalculationDate);
			Assert.Equal(new DateTime(2024, 5, 6), a.PriceDate);
		}

		[Fact]
		public void CostSystemSetsTheCostOptionsOfTheDraftsIntervals()
		{
			DataManager dm = TestData.Open("J14.xml");
			WellDraft a = (WellDraft)((Well)dm.GetObjects("DM_Wells").GetObject(1)).DWD.WellDrafts[0];
			DesignInterval di = (DesignInterval)a.DesignIntervals[0];
			CostOption p50 = di.CostP50;

			a.SetValue("CostSystem", DMConstants.cs_P105090);
			Assert.True(a.IsExpandedSystemCosts);
			Assert.Equal(new[] { CostOptionType.P50, CostOptionType.P10, CostOptionType.P90 }, di.CostOptions.Cast<CostOption>().Select(o => o.CostOptionType).ToArray());
			Assert.Same(p50, di.CostP50);

			a.SetValue("CostSystem", DMConstants.cs_Standart);
			Assert.Equal(CostSystemType.Standart, a.CostSystemType);
			Assert.Same(p50, Assert.Single(di.CostOptions));
			// a new interval of a standard draft starts with its single P50 option
			DesignInterval di2 = (DesignInterval)a.DesignIntervals.New();
			Assert.Equal(CostOptionType.P50, ((CostOption)di2.CostOptions.First).CostOptionType);
			Assert.Single(di2.CostOptions);
		}
	}
}
