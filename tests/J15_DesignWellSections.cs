using System;
using System.Linq;
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	public class J15_DesignWellSections
	{
		internal static readonly double Rad = Math.PI / 180;
		// minimum curvature over the build 1000-2000 m from 0 to 30 deg (same azimuth): dMD/2 (cos I1 + cos I2) RF
		internal static readonly double Tvd2000 = 1000 + 1000 / 2.0 * (1 + Math.Cos(30 * Rad)) * (2 / (30 * Rad) * Math.Tan(15 * Rad));
		static readonly double Tvd2500 = Tvd2000 + 500 * Math.Cos(30 * Rad);

		internal static WellDraft Draft(DataManager aDM) => ((Well)aDM.GetObjects("DM_Wells").GetObject(1)).DWD.ActiveDraft;

		internal static DesignInterval Interval(DataManager aDM, int aIndex) => (DesignInterval)Draft(aDM).DesignIntervals[aIndex];

		/// <summary>Codes of the rules the object fails, sorted.</summary>
		internal static string[] Failing(DMObject aObject) => BusinessRuleChecker.GetFailing(aObject).Select(m => m.Split(':')[0]).OrderBy(c => c).ToArray();

		internal static long[] Ids(System.Collections.IEnumerable aList) => aList.Cast<DMObject>().Select(o => o.ID).ToArray();

		[Fact]
		public void SectionsGiveTvdFromTheirSurveysAndTheirParents()
		{
			DataManager dm = TestData.Open("J15_Well.xml");
			DesignWellSection main = (DesignWellSection)Draft(dm).WellSections[0], st1 = (DesignWellSection)Draft(dm).WellSections[1];

			Assert.Equal(0.0, main.sTopMD);
			Assert.Equal(Tvd2000 + 1000 * Math.Cos(30 * Rad), main.sBottomTVD.Value, 6);
			Assert.Equal(Tvd2000, main.Deviations[1].GetDouble("TVD", true).Value, 6);
			// the sidetrack starts on the main bore's path and goes on at its own 45 deg
			Assert.Equal(Tvd2500, st1.sTopTVD.Value, 6);
			Assert.Equal(Tvd2500 + 700 * Math.Cos(45 * Rad), st1.sBottomTVD.Value, 6);

			Assert.Equal(2500.0, DesignWellSection.GetBranchPoint(main, st1));
			Assert.Equal(3200.0, DesignWellSection.GetBranchPoint(st1, st1));
			DesignWellSection other = (DesignWellSection)Draft(dm).WellSections.New();
			Assert.Equal(0.0, DesignWellSection.GetBranchPoint(st1, other));

			var casings = main.GetCasingDesign();
			Assert.Equal(new[] { 0.0, 800.0 }, casings.Select(c => c.TopMD.Value));
			Assert.Equal(new[] { 444.5, 311.15 }, casings.Select(c => c.HoleSize));

			// a new survey row copies the last one and moves to the next 50 m step
			Deviation d = (Deviation)main.Deviations.New();
			Assert.Equal(new[] { 2050.0, 30.0, 90.0 }, new[] { d.sMD, d.sAngle, d.sAzimuth });
			Assert.Equal(0.0, ((Deviation)other.Deviations.New()).sMD);
		}

		[Fact]
		public void SectionRulesCheckDepthsAgainstParentConductorAndSurveys()
		{
			DataManager dm = TestData.Open("J15_Well.xml");
			DesignWellSection main = (DesignWellSection)Draft(dm).WellSections[0], st1 = (DesignWellSection)Draft(dm).WellSections[1];
			Assert.Empty(Failing(main));
			Assert.Empty(Failing(st1));

			// the sidetrack must leave below the 60 m conductor (RKB is 10 m)
			st1.sTopMD = 50;
			Assert.Equal(new[] { "BR_SidetrackDesignWellSection_TopMD_GreaterThanConductorLength" }, Failing(st1));
			st1.sBottomMD = 40;
			Assert.Equal(new[] { "BR_DesignWellSection_BottomMD_GreaterThanTopMD", "BR_SidetrackDesignWellSection_TopMD_GreaterThanConductorLength", "Interval_Top_Bottom" }, Failing(st1));
			// its survey at 2500 m now lies below the section
			Assert.Equal(new[] { "DepthPoint_Inside_Interval" }, Failing(st1.Deviations[0]));

			DesignWellSection st2 = (DesignWellSection)Draft(dm).WellSections.New();
			st2.ParentWellSection = main;
			st2.sTopMD = 0;
			st2.sBottomMD = 900;
			// a child starting at its parent's top fails only the strict rule, one above it both
			Assert.Equal(new[] { "BR_DesignWellSection_TopMD_GreaterThanParentTopMD" }, Failing(st2).Where(c => !c.StartsWith("BR_Sidetrack")));
			st2.ParentWellSection = st1;
			Assert.Equal(new[] { "BR_DesignWellSection_TopMD_GreaterThanParentTopMD", "Top_Child_Interval" }, Failing(st2));
		}
	}
}
