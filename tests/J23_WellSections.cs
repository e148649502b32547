using System;
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	/// <summary>
	/// J23: as-drilled well sections. The well (J23_well.xml) is vertical to 1000 m, then builds
	/// 30 deg per 1000 m in one plane; the sidetrack ST1 leaves it at 1500 m (15 deg) and builds on
	/// at the same rate. Expected TVDs are circular-arc values: 1000 + R (sin b - sin a), R = 1000/(pi/6).
	/// </summary>
	public class J23_WellSections
	{
		internal static readonly double R = 1000 / (Math.PI / 6);
		internal static double Tvd(double aDeg) { return 1000 + R * Math.Sin(aDeg * Math.PI / 180); }

		internal static AWD OpenAWD(out DataManager aDM)
		{
			aDM = TestData.Open("J23_well.xml");
			return (aDM.GetObjects("DM_Wells")[0] as Well).AWD;
		}

		[Fact]
		public void SectionDepthsFollowSurveysBitRunsAndParentSection()
		{
			DataManager dm;
			AWD awd = OpenAWD(out dm);
			WellSection original = awd.WellSections[0] as WellSection;
			WellSection st1 = awd.WellSections[1] as WellSection;

			// Original: top forced to 0 on a conductor rig, bottom = deepest MD out of its finished runs.
			Assert.Equal(0, original.sTopMD);
			Assert.Equal(2000, original.sBottomMD);
			Assert.Equal(Tvd(30), original.sBottomTVD.Value, 6);
			Assert.Equal(Tvd(15), original.GetTVD(1500, true), 6);

			// ST1: top TVD from the parent, bottom from its open run (report-time depth 1800 of report 6).
			Assert.Equal(Tvd(15), st1.sTopTVD, 6);
			Assert.Equal(1800, st1.sBottomMD);
			double tvd1800 = Tvd(15) + R * (Math.Sin(24 * Math.PI / 180) - Math.Sin(15 * Math.PI / 180));
			Assert.Equal(tvd1800, st1.sBottomTVD.Value, 6);
			Assert.Equal(tvd1800, (st1.Deviations[1] as Deviation).GetDouble("TVD", true).Value, 6);
			// Above its top a sidetrack is its parent.
			Assert.Equal(Tvd(6), st1.GetTVD(1200, true), 6);

			Assert.Equal(1500, WellSection.GetBranchPoint(original, st1));
			Assert.Equal(1800, WellSection.GetBranchPoint(st1, st1));
			Assert.Single(st1.MudReports);
			Assert.Single(st1.Intervals);
			Assert.Equal(2, original.Intervals.Count);
			Assert.Equal(5, original.MudReports.Count);
		}

		[Fact]
		public void OriginalTopOnRiserRigAndMissingMDOutOfFinishedRun()
		{
			DataManager dm;
			AWD awd = OpenAWD(out dm);
			WellSection original = awd.WellSections[0] as WellSection;

			// A riser rig starts the original hole at RKB.
			awd.Rig.RigType = dm.GetObjects("DM_RigTypes").GetObject(2) as RigType;
			Assert.Equal(10, original.sTopMD);

			// A finished bit run without MD out makes the bottom fail with that reason.
			(awd.RigActivities[2] as RigActivity).BitRun.Bit.SetValue("MDOut", null);
			Assert.Contains("MDOut", original["BottomMD"]);

			// A new well gets its actual data with the "Original" section.
			Well well = dm.GetObjects("DM_Wells").New() as Well;
			Assert.Equal("Original", (well.AWD.WellSections[0] as WellSection).Name);
			Assert.Single(well.AWD.WellSections);
		}
	}
}
