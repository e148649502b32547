using System;
using System.Linq;
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	/// <summary>
	/// J26: the well construction of a checkpoint, rebuilt from the rig activities of J23_well.xml
	/// as they stood at its time: 20" conductor 0-50 m, 12 1/4" hole to 1200 m, 9 5/8" casing
	/// (ID 222.4 mm) to 1190 m cemented from 01-03 18:00, 8 1/2" hole below; 5" drill pipe and
	/// 150 m of 8" collars; washout 10 % on the open hole of the current size.
	/// </summary>
	public class J26_WellConstruction
	{
		/// <summary>Volume (m3) of a bore of aD mm (less a pipe of aOD mm) over aL m.</summary>
		static double Cyl(double aD, double aL, double aOD = 0) { return Math.PI / 4 * (aD * aD - aOD * aOD) / 1e6 * aL; }

		static AWD OpenAWD(out DataManager aDM)
		{
			aDM = TestData.Open("J23_well.xml");
			return (aDM.GetObjects("DM_Wells")[0] as Well).AWD;
		}

		static MudReport MR(AWD aAWD, int aIndex) { return aAWD.MudReports[aIndex] as MudReport; }

		static double[] Values(DMObjectList aList, string aCode) { return aList.Cast<DMObject>().Select(o => o.GetDouble(aCode, true).Value).ToArray(); }

		[Fact]
		public void ReportTimeGeometryAndVolumesOfThe8HalfInchHole()
		{
			DataManager dm;
			AWD awd = OpenAWD(out dm);
			WellConstruction wc = MR(awd, 4).DataAtReportTime.WellConstruction;

			Assert.Equal(new double[] { 1190, 1200, 1700 }, Values(wc.HoleSections, "Bottom"));
			Assert.Equal(new double[] { 222.4, 311.15, 215.9 }, Values(wc.HoleSections, "Diameter"));
			Assert.Equal(new double[] { 1, 2, 0 }, Values(wc.HoleSections, "HSType"));
			Assert.Equal(new[] { "Cased hole", "Open hole below casing", "Open hole" }, wc.HoleSections.Cast<DMObject>().Select(o => o.GetAsString("Name")));
			Assert.Equal(1700, wc.sDepth);
			Assert.Equal(1190, wc.sShoeDepth);
			Assert.Equal(1000 + 1000 / (Math.PI / 6) * Math.Sin(21 * Math.PI / 180), wc.GetDouble("DepthTVD", true).Value, 6);
			double hole = Cyl(222.4, 1190) + Cyl(311.15, 10) + Cyl(215.9, 500) * 1.1;
			Assert.Equal(hole, wc.sHoleVolume, 6);

			// The string of bit run 2 hangs to the bit at 1700 m.
			Assert.Equal(new double[] { 1550, 1700 }, Values(wc.PipeSections, "Bottom"));
			Assert.Equal(1700, wc.sBitPosition);
			double capacity = Cyl(108.6, 1550) + Cyl(71.4, 150);
			Assert.Equal(capacity, wc.sDSCapacity, 6);
			Assert.Equal(hole - Cyl(127, 1550, 108.6) - Cyl(203.2, 150, 71.4), wc.sHoleVolumeWithPipe, 6);

			Assert.Equal(new double[] { 1190, 1200, 1550, 1700 }, Values(wc.AnnularSections, "Bottom"));
			Assert.Equal(new double[] { 127, 127, 127, 203.2 }, Values(wc.AnnularSections, "IDm"));
			double annulus = Cyl(222.4, 1190, 127) + Cyl(311.15, 10, 127)
				+ Cyl(215.9, 350, 127) + Cyl(215.9, 150, 203.2) + Cyl(215.9, 500) * 0.1;
			Assert.Equal(annulus, wc.sAnnularVolume, 6);
			double surface = Cyl(101.6, 20) + Cyl(76.2, 15) + Cyl(57.2, 2) + Cyl(82.6, 12);
			Assert.Equal(surface + capacity + annulus, wc.sCirculationVolume, 6);
			Assert.Equal(new double[] { 10, 1000 }, Values(wc.Profile, "MD"));
			VolumeData belowBit = MR(awd, 4).DataAtReportTime.Childs("Checkpoint_Volumes").Cast<VolumeData>().Single(v => v.Name == "Below Bit");
			Assert.Equal(0, belowBit.sVolume, 6);
		}

		[Fact]
		public void GeometryFollowsTheCheckpointTime()
		{
			DataManager dm;
			AWD awd = OpenAWD(out dm);

			// 01-05 10:00 in bit run 2: hole as deep as that checkpoint, 1500 m.
			WellConstruction wc = (MR(awd, 4).Checkpoints[0] as Checkpoint).WellConstruction;
			Assert.Equal(new double[] { 1190, 1200, 1500 }, Values(wc.HoleSections, "Bottom"));
			Assert.Equal(1500, wc.sBitPosition);
			// A current bit without nozzles has no flow area to give a nozzle velocity.
			(awd.RigActivities[2] as RigActivity).BitRun.Bit.BitNozzles.Clear();
			Assert.Contains("TFA of current run", MR(awd, 4).Checkpoints[0]["NozzlesVelocity"]);

			// 01-03 12:00, casing being run (cementing starts 18:00): open 12 1/4" hole below the
			// conductor, the casing hangs to the checkpoint's bit depth, 1000 m.
			wc = (MR(awd, 3).Checkpoints[0] as Checkpoint).WellConstruction;
			Assert.Equal(new double[] { 50, 1200 }, Values(wc.HoleSections, "Bottom"));
			Assert.Equal(new double[] { 485.8, 311.15 }, Values(wc.HoleSections, "Diameter"));
			PipesSection casing = wc.PipeSections.Cast<PipesSection>().Single();
			Assert.Equal(244.48, casing.sODm);
			Assert.Equal(1000, casing.sBottom);
			Assert.Equal(new double[] { 50, 1000 }, Values(wc.AnnularSections, "Bottom"));

			// The sidetrack's report: the 8 1/2" bit drilled out the plug (1450-1600 m) down to the
			// kick-off at 1500 m; the profile has the parent's stations above it (not its 2000 m one).
			wc = MR(awd, 5).DataAtReportTime.WellConstruction;
			Assert.Equal(new double[] { 1190, 1200, 1800 }, Values(wc.HoleSections, "Bottom"));
			Assert.Contains(wc.Details.Cast<WCDetail>(), d => d.DetailType == 6 && d.sTop == 1450 && d.sBottom == 1500);
			Assert.Equal(new double[] { 10, 1000, 1500, 1800 }, Values(wc.Profile, "MD"));
			// Bit run 2 underreamed to 12 1/4": the 8 1/2" bit that drilled out the plug sets the bore from 1450 m.
			(awd.RigActivities[2] as RigActivity).BitRun.Bit.HoleSize = dm.GetObjects("DM_HoleSizes").GetObject(311) as HoleSize;
			Assert.Equal(new double[] { 1190, 1450, 1800 }, Values(wc.HoleSections, "Bottom"));
			Assert.Equal(new double[] { 222.4, 311.15, 215.9 }, Values(wc.HoleSections, "Diameter"));
			Assert.Equal(Cyl(222.4, 1190) + Cyl(311.15, 260) + Cyl(215.9, 350) * 1.1, wc.sHoleVolume, 6);

			// Casing cemented to bottom: the cement reaches the hole depth, 1200 m.
			(awd.RigActivities[1] as RigActivity).RunCasing.CasingString.CementToBottom = true;
			Assert.Contains(wc.Details.Cast<WCDetail>(), d => d.DetailType == 6 && d.sTop == 0 && d.sBottom == 1200);

			// A riser rig (its first section takes a riser pipe): a riser down to RKB instead of the conductor.
			awd.Rig.RigType = dm.GetObjects("DM_RigTypes").GetObject(2) as RigType;
			awd.Rig.RigFirstSection.Pipe = dm.GetObjects("DM_Pipes").GetObject(5) as Pipe;
			Assert.Contains(wc.Details.Cast<WCDetail>(), d => d.DetailType == 4 && d.sTop == 0 && d.sBottom == 10 && d.sIDm == 495.3);
			Assert.DoesNotContain(wc.Details.Cast<WCDetail>(), d => d.sODm == 508 && d.DetailType != 4);

			// A checkpoint may not be later than the report time.
			Checkpoint late = MR(awd, 4).Checkpoints[0] as Checkpoint;
			late.Time = new TimeSpan(23, 59, 59);
			Assert.Empty(late.WellConstruction.HoleSections);
			Assert.Contains("Time must be early then Mud report close time", (late.WellConstruction.HoleSections as DMCalcObjectList).Error);
		}
	}
}
