using System;
using Kernel.Data;
using Xunit;
using static DataModel.Tests.J23_WellSections;

namespace DataModel.Tests
{
	/// <summary>
	/// J24: the rig-activity log of J23_well.xml: bit run 1 (Original, 50-1200 m), casing run,
	/// bit run 2 (1200-2000 m), cement plug 1450-1600 m, open bit run 3 in the sidetrack ST1 (from 1500 m).
	/// </summary>
	public class J24_RigActivities
	{
		static RigActivity RA(AWD aAWD, int aIndex) { return aAWD.RigActivities[aIndex] as RigActivity; }

		[Fact]
		public void ActivitiesGiveRunAtTimeHoleDepthsBitDataAndNewActivities()
		{
			DataManager dm;
			AWD awd = OpenAWD(out dm);

			Assert.Same(RA(awd, 2), RigActivity.Find(awd.RigActivities, new DateTime(2024, 1, 5, 10, 0, 0)));
			Assert.Null(RigActivity.Find(awd.RigActivities, new DateTime(2024, 1, 3, 3, 0, 0)));
			Assert.Same(RA(awd, 4), RigActivity.Find(awd.RigActivities, new DateTime(2024, 2, 1)));

			// Hole depth when an activity starts: the deepest earlier run, a run of another section
			// only down to the branch point (bit run 2 reached 2000 m, ST1 leaves at 1500 m).
			Assert.Equal(10, RA(awd, 0).sHoleMD);
			Assert.Equal(1200, RA(awd, 1).sHoleMD);
			Assert.Equal(Tvd(6), RA(awd, 1).sHoleTVD.Value, 6);
			Assert.Equal(1500, RA(awd, 4).sHoleMD);

			Bit bit = RA(awd, 0).BitRun.Bit;
			Assert.Equal(3 * Math.PI / 4 * 9.525 * 9.525, bit.sTFA, 6);
			Assert.Equal(1150, bit.GetDouble("Footage", true));
			Assert.Equal(Tvd(6), bit.GetDouble("TVDOut", true).Value, 6);
			Assert.Equal("3x9.525", bit.Nozzles);
			Assert.Null(RA(awd, 4).BitRun.Bit.GetValue("Footage"));
			// no MD in yet: no TVD in and no footage, and no error
			bit.SetValue("MDIn", null);
			Assert.Equal("", bit["TVDIn"] + bit["Footage"]);
			Assert.Null(bit.GetValue("Footage"));
			CementPlugPlacing plug = RA(awd, 3).CementPlug;
			Assert.Equal(Tvd(13.5), plug.GetDouble("TopTVD", true).Value, 6);
			Assert.Equal(Tvd(18), plug.GetDouble("BottomTVD", true).Value, 6);
			Assert.Equal("Run casing", RA(awd, 1).Name);

			// No new activity while the last one is open; nothing is left behind.
			int count = dm.Modifications.Count;
			var e = Assert.Throws<ObjectListCustomException>(() => RigActivity.NewBitRun(dm, awd));
			Assert.Contains("only after the last one has ended", e.Message);
			Assert.Equal(5, awd.RigActivities.Count);
			Assert.Equal(count, dm.Modifications.Count);
			// an open last activity is the normal state while drilling, no failure of the well
			Assert.Equal("", Failing(awd));

			RA(awd, 4).EndDate = new DateTime(2024, 1, 9);
			// the host's Copy of the 18 h casing run starts an hour after the last end
			RigActivity copy = (RigActivity)awd.RigActivities.Copy(RA(awd, 1));
			Assert.Equal(new DateTime(2024, 1, 9, 1, 0, 0), copy.StartDate);
			Assert.Equal(new DateTime(2024, 1, 9, 19, 0, 0), copy.EndDate);
			Assert.Same(copy, awd.RigActivities.Last);
			RigActivity run = RigActivity.NewBitRun(dm, awd);
			Assert.True(run.IsBitRun);
			Assert.NotNull(run.BitRun.Bit);
			Assert.NotNull(run.BitRun.DrillString);
			// Starts now to the second (later than an hour after the previous end).
			Assert.Equal(0, run.StartDate.Millisecond);
			Assert.True(run.StartDate > new DateTime(2024, 1, 9, 1, 0, 0) && run.StartDate <= DateTime.Now);
			// An activity ending later than now pushes the next start to one hour after that end.
			run.EndDate = run.StartDate.AddHours(2);
			RigActivity plug2 = RigActivity.NewCementPlug(dm, awd);
			Assert.True(plug2.IsCementPlug);
			Assert.NotNull(plug2.CementPlug);
			Assert.Equal(run.StartDate.AddHours(3), plug2.StartDate);
		}

		static string Failing(DMObject aObject) { return string.Join("\n", BusinessRuleChecker.GetFailing(aObject)); }

		[Fact]
		public void RulesFlagBitDepthsSizesNozzlesSectionStartPlugAndCementingDate()
		{
			DataManager dm;
			AWD awd = OpenAWD(out dm);
			Assert.Equal("", Failing(RA(awd, 2).BitRun.Bit));

			// The sidetrack may not start below the 2000 m drilled in its parent.
			Assert.Equal("", Failing(RA(awd, 4)));
			WellSection st1 = awd.WellSections[1] as WellSection;
			st1.sTopMD = 2100;
			Assert.Contains("Well section ST1 must not start below", Failing(RA(awd, 4)));
			st1.sTopMD = 1500;
			// A run of the parent with no MD out yet adds no depth: 1500 m lies below run 1's 1200 m.
			RA(awd, 2).BitRun.Bit.SetValue("MDOut", null);
			Assert.Contains("Well section ST1 must not start below", Failing(RA(awd, 4)));

			Bit bit2 = RA(awd, 2).BitRun.Bit;
			bit2.SetValue("MDOut", 1100.0);
			Assert.Contains("BR_Bit_MDOut_NotLessMDIn", Failing(bit2));
			// MD in below what earlier runs of the section drilled (1200 m).
			bit2.SetValue("MDIn", 1300.0);
			Assert.Contains("well section Original: 1200 m", Failing(bit2));

			Bit bit1 = RA(awd, 0).BitRun.Bit;
			bit1.HoleSize = dm.GetObjects("DM_HoleSizes").GetObject(216) as HoleSize;
			Assert.Contains("BR_Bit_HoleSize_NotLessBitSize", Failing(bit1));
			BitNozzle nozzle = bit1.BitNozzles[0] as BitNozzle;
			nozzle.Size = 0;
			Assert.Contains("Nozzle size must be greater than zero", Failing(nozzle));

			// An ended run needs its MD out.
			RA(awd, 4).EndDate = new DateTime(2024, 1, 9);
			Assert.Contains("BR_Bit_MDOut_MandatoryForFinishedRun", Failing(RA(awd, 4).BitRun.Bit));

			CementPlugPlacing plug = RA(awd, 3).CementPlug;
			plug.sBottomMD = 2100;
			Assert.Contains("BR_CPP_Bottom", Failing(plug));

			RunCasing casing = RA(awd, 1).RunCasing;
			Assert.Equal("", Failing(casing));
			casing.CementingStartDate = new DateTime(2024, 1, 4, 2, 0, 0);
			Assert.Contains("BR_RC_CementingDate", Failing(casing));
		}

		[Fact]
		public void TimeRulesRefuseOverlappingAndOpenActivities()
		{
			DataManager dm;
			AWD awd = OpenAWD(out dm);
			RigActivity casing = RA(awd, 1);

			var e = Assert.Throws<ObjectValueCustomException>(() => casing.StartDate = new DateTime(2024, 1, 2));
			Assert.Contains("later than EndDate of the previous one", e.Message);
			e = Assert.Throws<ObjectValueCustomException>(() => casing.StartDate = new DateTime(2024, 1, 4, 1, 0, 0));
			Assert.Contains("StartDate must be earlier than EndDate", e.Message);
			e = Assert.Throws<ObjectValueCustomException>(() => casing.EndDate = new DateTime(2024, 1, 4, 7, 0, 0));
			Assert.Contains("earlier than StartDate of the next one", e.Message);
			e = Assert.Throws<ObjectValueCustomException>(() => casing.EndDate = null);
			Assert.Contains("may be empty only for the last one", e.Message);
		}
	}
}
