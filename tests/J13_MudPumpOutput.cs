using System;
using System.Linq;
using Kernel.Data;
using Xunit;
using static DataModel.Tests.J15_DesignWellSections;

namespace DataModel.Tests
{
	public class J13_MudPumpOutput
	{
		// L/stroke: cylinders x (piston area [+ piston less rod area if double acting]) x stroke x efficiency
		static double Displacement(double aLinerMm, double aStrokeCm, double aRodMm, int aCylinders, bool aDouble, double aEffPercent)
		{
			double a = Math.PI / 4 * Math.Pow(aLinerMm / 1000, 2), r = Math.PI / 4 * Math.Pow(aRodMm / 1000, 2);
			return aCylinders * (aDouble ? 2 * a - r : a) * aStrokeCm / 100 * aEffPercent / 100 * 1000;
		}

		[Fact]
		public void PumpModesGiveDisplacementFlowRateAndStandpipePressure()
		{
			DataManager dm = TestData.Open("J13.xml");
			AWD awd = ((Well)dm.GetObjects("DM_Wells").GetObject(1)).AWD;
			Checkpoint cp = (Checkpoint)((MudReport)awd.MudReports.First).Childs("MudReport_Checkpoints").First;
			DMObjectList modes = cp.PumpsModes;

			double v1 = Displacement(152.4, 22.86, 0, 3, false, 95), v2 = Displacement(152.4, 40.64, 63.5, 2, true, 90), v3 = Displacement(127, 22.86, 0, 3, false, 100);
			Assert.Equal(v1, modes[0].GetDouble("VolumePerStroke", true).Value, 9);
			Assert.Equal(v2, modes[1].GetDouble("VolumePerStroke", true).Value, 9);
			Assert.Equal(v1 * 100 / 1000, modes[0].GetDouble("FlowRate", true).Value, 9);
			Assert.Equal(v3 * 80 / 1000, modes[2].GetDouble("FlowRate", true).Value, 9);
			Assert.Equal("2. Duplex 16in", ((PumpMode)modes[1]).Pump.Name);
			// the checkpoint's flow rate and standpipe pressure leave the booster out
			Assert.Equal((v1 * 100 + v2 * 50) / 1000, cp.GetFlowRate(), 9);
			Assert.Equal(39000.0, cp.GetSPPressure());
			Assert.Equal((v1 * 100 + v2 * 50 + v3 * 80) / 1000, PumpMode.GetFR(modes, true), 9);
			Assert.Equal((v1 * 100 + v2 * 50 + v3 * 80) / 230, PumpMode.GetVPS(modes), 9);

			// a new mode offers only the rig's pump that no mode uses; without a model it has no output
			PumpMode pm = (PumpMode)modes.New();
			Assert.Equal(4, pm.GetLink("PumpMode_Pump").GetList().Count);
			Assert.Equal(new long[] { 4 }, Ids(pm.GetLink("PumpMode_Pump").GetVariants()));
			pm.Pump = (Pump)awd.Rig.Pumps[3];
			Assert.Contains("Pump_PumpModel", pm["VolumePerStroke"]);
			pm.sRate = 0;
			Assert.False(pm.Active);

			// model rules: a stroke, and a rod for a double-acting pump
			PumpModel duplex = (PumpModel)dm.GetObjects("DM_PumpModels").GetObject(2), triplex = (PumpModel)dm.GetObjects("DM_PumpModels").GetObject(1);
			Assert.Empty(Failing(duplex).Concat(Failing(triplex)));

			duplex.sRodDiameter = 0;
			triplex.sStrokeLength = 0;
			Assert.Equal(new[] { "BR_PumpModel_RodDiameter_GreaterThanZero" }, Failing(duplex));
			Assert.Equal(new[] { "BR_PumpModel_StrokeLength_GreaterThanZero" }, Failing(triplex));

			// a model without its pump action gives no output
			triplex.GetLink("PumpModel_PumpAction").Object = null;
			Assert.Equal("PumpModel_PumpAction is not specified", modes[0]["VolumePerStroke"]);
		}

		[Fact]
		public void CheckpointVolumesGiveStrokesAndTimeToPumpThem()
		{
			DataManager dm = TestData.Open("J27_J30.xml");
			DMObject hole = J27_Hydraulics.Get(dm, "Checkpoint", 1).Childs("Checkpoint_Volumes").First;
			double volume = hole.GetDouble("Volume", true).Value;
			// triplex, 6 in liner, 12 in stroke, full efficiency: m3 per stroke; the checkpoint's flow rate is 2 m3/min
			double perStroke = 3 * Math.PI / 4 * 0.1524 * 0.1524 * 0.3048;
			Assert.Equal(Math.Ceiling(volume / perStroke), hole.GetDouble("Strokes", true).Value, 6);
			Assert.Equal(TimeSpan.FromSeconds(Math.Ceiling(volume / 2 * 60)), hole.GetValue("FlowTime", true));
		}
	}
}
