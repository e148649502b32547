using System;
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	public class J30_Killsheet
	{
		const double Psi = 6.894757293168, Ft = 0.3048, Ppg = 0.45359237 / 0.003785411784;

		static double D(DMObject aObject, string aCode)
		{
			return aObject.GetDouble(aCode, true).Value;
		}

		[Fact]
		public void KillsheetFromCheckpointGeometryAndShutInData()
		{
			DataManager dm = TestData.Open("J27_J30.xml");
			DMObject ks = J27_Hydraulics.Get(dm, "Killsheet", 1);

			// 1000 m vertical hole, shoe (conductor) at 50 m, 1200 kg/m3 mud; SIDP 3000, SICP 3700, SCRP 2000 kPa.
			double kmw = (3000 / Psi / (1000 / Ft) / 0.052 + 1200 / Ppg) * Ppg;
			double mmw = (300 / Psi / (50 / Ft) / 0.052 + 1300 / Ppg) * Ppg;
			Assert.Equal(kmw, D(ks, "KMW"), 6);
			Assert.Equal(mmw, D(ks, "MMW"), 6);
			Assert.Equal(5000, D(ks, "ICP"), 9);
			Assert.Equal(2000 * kmw / 1200, D(ks, "FCP"), 6);
			Assert.Equal((mmw - 1200) / Ppg * 0.052 * (50 / Ft) * Psi, D(ks, "MAASP"), 6);

			// String 108.6 mm bore; open-hole annulus 215.9 x 127 over 950 m; cased 485 x 127 over 50 m.
			double ds = Math.PI / 4 * 0.1086 * 0.1086 * 1000;
			double oh = Math.PI / 4 * (0.2159 * 0.2159 - 0.127 * 0.127) * 950;
			double ch = Math.PI / 4 * (0.485 * 0.485 - 0.127 * 0.127) * 50;
			Assert.Equal(ch + oh + ds, D(ks, "TotalVolume"), 6);
			Assert.Equal(556, ks.GetInt32("SurfaceToBitStks", true));
			Assert.Equal((int)Math.Ceiling(oh / 0.01668), ks.GetInt32("BitToShoeStks", true));
			Assert.Equal((int)Math.Ceiling((ch + oh + ds) / 0.01668), ks.GetInt32("KillWellStks", true));
			Assert.Equal(new TimeSpan(0, 18, 32), ks.GetValue("SurfaceToBitTime", true));

			// A 2 m3 gain stands in the open-hole annulus; its gradient marks a gas influx (1-4 ppg).
			double height = 2 * 950 / oh;
			Assert.Equal(height, D(ks, "InfluxHeight"), 6);
			Assert.Equal((1200 / Ppg - 700 / Psi / (0.052 * height / Ft)) * Ppg, D(ks, "InfluxWeight"), 6);
			Assert.Equal((byte)1, ks.GetValue("InfluxType", true));

			// Schedules in steps of 200 strokes to the bit.
			DMObjectList dpp = ks.Childs("Killsheet_DPPRecords"), he = ks.Childs("Killsheet_HERecords");
			Assert.Equal(4, dpp.Count);
			Assert.Equal(556, D(dpp[3], "Strokes"));
			double fcp = 2000 * kmw / 1200;
			Assert.Equal(5000 - (5000 - fcp) / 556 * 200, D(dpp[1], "CirculatingPressure"), 6);
			Assert.Equal(new DateTime(2024, 1, 2, 6, 6, 40), dpp[1].GetValue("TimePoint", true));
			Assert.Equal(new DateTime(2024, 1, 2, 6, 0, 0), he[0].GetValue("TimePoint", true));
			double md = 200 * 0.01668 / ds * 1000;
			Assert.Equal(md, D(he[1], "MD"), 6);
			Assert.Equal(3000 * (1 - md / 1000) + 2000 + (fcp - 2000) * md / 1000, D(he[1], "CirculatingPressure"), 6);
			he[1].SetValue("Strokes", null);
			Assert.EndsWith("Strokes is not specified", he[1]["MD"]);
		}

		[Fact]
		public void KillsheetRulesAndItsPlaceOnTheCheckpoint()
		{
			DataManager dm = TestData.Open("J27_J30.xml");
			Checkpoint cp = (Checkpoint)J27_Hydraulics.Get(dm, "Checkpoint", 1);
			Killsheet ks = cp.Killsheet;

			// The stroke step may not pass the strokes to the bit; the schedules are then not built.
			ks.SetValue("StrokeIncrement", 600);
			Assert.Contains("BR_Killsheet_StrokeIncrement_NotGreaterThanSurfaceToBitStrokes: StrokeIncrement should be not greater than SurfaceToBitStks",
				BusinessRuleChecker.GetFailing(ks));
			Assert.Empty(ks.Childs("Killsheet_DPPRecords"));
			Assert.NotNull(((DMCalcObjectList)ks.Childs("Killsheet_DPPRecords")).Exception);

			// No slow circulating rate: the rule fails and no time can be given.
			ks.SetValue("SCR", 0.0, true);
			Assert.Contains(BusinessRuleChecker.GetFailing(ks), m => m.StartsWith("BR_Killsheet_SCR_GreaterThanZero"));
			Assert.NotEqual("", ks["SurfaceToBitTime"]);

			cp.RemoveKillsheet();
			Assert.Null(cp.Killsheet);
			cp.AddKillsheet();
			cp.AddKillsheet();
			Assert.Single(cp.Childs("Checkpoint_Killsheet"));
		}
	}
}
