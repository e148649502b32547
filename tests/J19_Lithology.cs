using System;
using System.Linq;
using Kernel.Data;
using Xunit;
using static DataModel.Tests.J15_DesignWellSections;

namespace DataModel.Tests
{
	public class J19_Lithology
	{
		static double[] Bottoms(DMObjectList aList) => aList.Cast<LithologyStratigraphy>().Select(l => l.sBottomMD).ToArray();

		[Fact]
		public void LayersChainTheirDepthsAndDescribeTheIntervals()
		{
			DataManager dm = TestData.Open("J15_Well.xml");
			DesignWellSection main = (DesignWellSection)Draft(dm).WellSections[0], st1 = (DesignWellSection)Draft(dm).WellSections[1];
			DesignInterval di1 = Interval(dm, 0);
			LithologyStratigraphy shale = (LithologyStratigraphy)main.LithologyStratigraphyItems[2];

			// each layer starts at the bottom of the one above; TVD from the section's path
			Assert.Equal(1500.0, shale.sTopMD);
			Assert.Equal(Tvd2000 + 800 * Math.Cos(30 * Rad), shale.sBottomTVD, 9);
			var runs = LithologyStratigraphy.GetRockUnion(main.LithologyStratigraphyItems, true);
			Assert.Equal(new[] { "Sandstone 0-1500", "Shale 1500-2800", "Sandstone 2800-3000" }, runs.Select(u => ((Rock)u.Object).Name + " " + u.Top + "-" + u.Bottom));

			Assert.Equal(new[] { "Utsira Upper - Sandstone", "Draupne - Shale" }, Interval(dm, 1).GetFormationsAndLithologiesList());
			Assert.Equal(new[] { "Draupne - Shale, Sandstone" }, Interval(dm, 2).GetFormationsAndLithologiesList());
			Assert.Equal(new long[] { 2000 }, Ids(DesignInterval.FormationFluidsContent(main, 100, 700)));
			Assert.Equal(new long[] { 1000 }, Ids(DesignInterval.FormationFluidsContent(main, 900, 1900)));
			Assert.Empty(DesignInterval.FormationFluidsContent(main, 700, 900));

			// the layers an interval's hole reaches, cut at its depth; a sidetrack takes its parent's down to its kick-off
			Assert.Equal(new[] { 500.0, 800 }, Bottoms(di1.FinalWCLithStratItems));
			Assert.Equal(new[] { 60.0 }, Bottoms(di1.InitialWCLithStratItems));
			Assert.Equal(new[] { 500.0, 1500, 2500 }, Bottoms(st1.WCLithStratItems));

			// new layers: the first 50 m below the section top, the next copies the last one
			LithologyStratigraphy l1 = (LithologyStratigraphy)st1.LithologyStratigraphyItems.New();
			Assert.Equal(2550.0, l1.sBottomMD);
			l1.Rock = (Rock)dm.GetObjects("DM_Rocks").GetObject(2);
			LithologyStratigraphy l2 = (LithologyStratigraphy)st1.LithologyStratigraphyItems.New();
			Assert.Equal(new[] { 2550.0, 2600 }, new[] { l2.sTopMD, l2.sBottomMD });
			Assert.Same(l1.Rock, l2.Rock);

			// formations of the well's state; a new formation clears the member and offers its own
			LithologyStratigraphy upper = (LithologyStratigraphy)main.LithologyStratigraphyItems[1];
			Assert.Equal(new long[] { 1, 2 }, Ids(upper.GetLink("LithologyStratigraphy_Formation").GetVariants()));
			Assert.Equal("Upper", upper.FormationMember.Name);
			upper.Formation = (Formation)dm.GetObjects("DM_Formations").GetObject(2);
			Assert.Null(upper.FormationMember);
			Assert.Equal(new[] { "Hot" }, upper.GetLink("LithologyStratigraphy_FormationMember").GetList().Cast<FormationMember>().Select(m => m.Name));
			main.Well.State = null;
			Assert.Empty(upper.GetLink("LithologyStratigraphy_Formation").GetVariants());
		}
	}
}
