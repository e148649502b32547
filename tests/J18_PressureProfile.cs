using System;
using System.Linq;
using Kernel.Data;
using Xunit;
using static DataModel.Tests.J15_DesignWellSections;

namespace DataModel.Tests
{
	public class J18_PressureProfile
	{
		// kPa of an equivalent density (kg/m3) over a head (m)
		static double Hydrostatic(double aEMW, double aHead) => aEMW * 9.8 * aHead / 1000;

		[Fact]
		public void PorePressureBelowTheAirGapAndItsRangeOverAnInterval()
		{
			DataManager dm = TestData.Open("J12.xml");
			DWD dwd = ((Well)dm.GetObjects("DM_Wells").GetObject(1)).DWD;
			DesignInterval di1 = (DesignInterval)dwd.ActiveDraft.DesignIntervals[0];

			// RKB 120 m over 95 m of water: 25 m of air gap carry no pressure
			Assert.Equal(Hydrostatic(1030, 95), ((PressureGradient)dwd.PoreGradients[0]).sPressure, 9);
			Assert.Equal(Hydrostatic(1230, 1095) / 1120, ((PressureGradient)dwd.PoreGradients[1]).sGradient, 9);
			Assert.Equal(1130.0, PressureGradient.EMW(dwd.PoreGradients, 620).Value, 9);
			Assert.Equal(Hydrostatic(1130, 595), PressureGradient.Pressure(dwd.PoreGradients, 620).Value, 9);
			Assert.Equal(Hydrostatic(1130, 595) / 620, PressureGradient.Gradient(dwd.PoreGradients, 620).Value, 9);
			Assert.Equal(1030.0, PressureGradient.EMW(dwd.PoreGradients, 50));
			Assert.Null(PressureGradient.Pressure(dwd.PoreGradients, 1200));

			// interval 120-800 m (vertical): lowest at its top, highest at its bottom
			double min = Hydrostatic(1030, 95), max = Hydrostatic(1030 + 200 * 0.68, 775);
			Assert.Equal(min, di1.GetMinPorePressure().Value, 9);
			Assert.Equal(max, di1.GetMaxPorePressure().Value, 9);
			Assert.Equal(String.Format("{0} to {1} kPa EMW", di1.GetMinPorePressure(), di1.GetMaxPorePressure()), di1.PorePressureExpected);

			// new rows: the first at RKB, the next copies the last one and goes 50 m deeper
			PressureGradient f = (PressureGradient)dwd.FractureGradients.New();
			Assert.Equal(120.0, f.sTVD);
			PressureGradient p = (PressureGradient)dwd.PoreGradients.New();
			Assert.Equal(new[] { 1150.0, 1230 }, new[] { p.sTVD, p.sEqDensity });
		}

		[Fact]
		public void FractureGradientRangeFollowsTheTvdOfTheInterval()
		{
			DataManager dm = TestData.Open("J15_Well.xml");
			DesignInterval di2 = Interval(dm, 1);

			// land rig: gradient = EMW x g; EMW from 1400 (10 m) to 1900 (3000 m) at the interval's TVDs
			double top = 1400 + 500 * (800 - 10) / 2990.0, bottom = 1400 + 500 * (di2.sBottomTVD - 10) / 2990.0;
			Assert.Equal(top * 9.8 / 1000, di2.GetMinFractureGradient().Value, 9);
			Assert.Equal(bottom * 9.8 / 1000, di2.GetMaxFractureGradient().Value, 9);
			Assert.EndsWith(" kPa/m EMW", di2.FractureGradientExpected);
			// pore points end at 2500 m TVD: inside the deepest interval the last point bounds the range
			Assert.Equal(Hydrostatic(1200, 2500), Interval(dm, 2).GetMaxPorePressure().Value, 9);
		}
	}
}
