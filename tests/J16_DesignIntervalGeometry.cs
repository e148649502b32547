using System;
using System.Linq;
using Kernel.Data;
using Xunit;
using static DataModel.Tests.J15_DesignWellSections;

namespace DataModel.Tests
{
	public class J16_DesignIntervalGeometry
	{
		// volume (m3) of a bore of aIDmm mm over aLength m
		static double Bore(double aIDmm, double aLength) { return Math.PI / 4 * Math.Pow(aIDmm / 1000, 2) * aLength; }

		static double[] R(params double[] aValues) { return aValues.Select(v => Math.Round(v, 6)).ToArray(); }

		static double[] Values(DMObject aObject, params string[] aCodes) { return R(aCodes.Select(c => aObject.GetDouble(c, true).Value).ToArray()); }

		[Fact]
		public void IntervalsBelowAConductorGiveTopsAndMudVolumes()
		{
			DataManager dm = TestData.Open("J15_Well.xml");
			DesignInterval di1 = Interval(dm, 0), di2 = Interval(dm, 1), di3 = Interval(dm, 2), di4 = Interval(dm, 3);

			// 444.5 mm below the 60 m conductor (485.7 mm bore) with 20 % washout and 60 m3 of pits
			double oh1 = Bore(444.5, 740), cs1 = Bore(485.7, 60);
			Assert.Equal(R(0, cs1, oh1, oh1 * 0.2, 60 + cs1 + oh1 * 1.2, 740), Values(di1, "TopMD", "CasingVolume", "OpenHoleVolume", "ExcessVolume", "CirculatingVolume", "DilutionInterval"));
			// 311.15 mm below the 339.7 mm casing (315.3 mm bore) set at 800 m
			Assert.Equal(R(800, Bore(315.3, 800), Bore(311.15, 1200), 1200), Values(di2, "TopMD", "CasingVolume", "OpenHoleVolume", "DilutionInterval"));
			// the sidetrack's interval starts at its kick-off; its open hole reaches up to the shoe
			Assert.Equal(R(2500, Bore(215.9, 1200)), Values(di4, "TopMD", "OpenHoleVolume"));

			Assert.Equal(2000.0, di2.GetHoleMD());
			Assert.Equal(0.0, di2.GetCasingTop());
			double d = 312, d2 = 320;
			Assert.Equal(new double?[] { 800, 0 }, new[] { di2.GetLimitingDepthForDiameter(ref d), di2.GetLimitingDepthForDiameter(ref d2) });
			Assert.Equal(new[] { 311.15, 315.3 }, new[] { d, d2 });
			// the interval's own casing (1500 m, then 500 m to the shoe) in the "with casing" construction
			var casing = di2.FinalWithCasingWCDetails.Cast<WCDetail>().Where(w => w.DetailType == 1 && w.sIDm == 220.5);
			Assert.Equal(new[] { 0.0, 1500, 1500, 2000 }, casing.SelectMany(w => new[] { w.sTop, w.sBottom }));

			di3.AddCasingString();
			di3.AddCasingString();
			Assert.Single(di3.Childs("DesignInterval_CasingString"));
			di3.DeleteCasingString();
			Assert.Null(di3.CasingString);
		}

		[Fact]
		public void IntervalsBelowARiserStartAtTheWellheadAndCountTheRiser()
		{
			DataManager dm = TestData.Open("J12.xml");
			DesignInterval di1 = Interval(dm, 0), di2 = Interval(dm, 1);

			// riser 0-110 m, BOP stack 110-120 m (RKB): the section and its first interval start at 120 m
			double riser = Bore(485.7, 110), oh1 = Bore(444.5, 680), cs2 = Bore(315.3, 680);
			Assert.Equal(120.0, di1.WellSection.sTopMD);
			Assert.Equal(R(120, riser, 60 + riser + oh1 * 1.2), Values(di1, "TopMD", "RiserVolume", "CirculatingVolume"));
			Assert.Equal(120.0, di2.GetCasingTop());
			Assert.Equal(R(cs2, 50 + riser + cs2 + Bore(311.15, 700) * 1.1), Values(di2, "CasingVolume", "CirculatingVolume"));

			// fluid types are the products of the group of the chosen fluid base; a new base clears the type
			DMObjectList bases = dm.GetObjects("DM_FluidBaseTypes");
			di1.FluidBase = (FluidBaseType)bases.GetObject(2000);
			Assert.Equal(new[] { 2L }, Ids(di1.GetLink("DesignInterval_FluidType").GetVariants()));
			di1.FluidType = (Product)dm.GetObjects("DM_Products").GetObject(2);
			di1.FluidBase = (FluidBaseType)bases.GetObject(1000);
			Assert.Null(di1.FluidType);
			Assert.Equal(new[] { 1L }, Ids(di1.GetLink("DesignInterval_FluidType").GetVariants()));
		}

		[Fact]
		public void IntervalRulesStopTheGeometryOfLaterIntervals()
		{
			DataManager dm = TestData.Open("J15_Well.xml");
			DesignInterval di1 = Interval(dm, 0), di2 = Interval(dm, 1);
			Assert.Empty(Failing(di1));

			di1.SetValue("Washout", -5.0, true);
			di1.SetValue("SurfacePits", -1.0, true);
			Assert.Contains("Washout must be greater than or equal to 0", di1["ExcessVolume"]);
			Assert.Contains("SurfacePits must be greater than or equal to 0", di1["CirculatingVolume"]);
			// the first interval of the original section must go below the 60 m conductor
			di1.sBottomMD = 60;
			Assert.Equal(new[] { "BR_DesignInterval_SurfacePits_NotLessThanZero", "BR_DesignInterval_Washout_NotLessThanZero", "BR_FirstOriginalDesignInterval_BottomMD_GreaterThanConductorLength" }, Failing(di1));

			// a bit larger than the conductor's bore: this interval has no top, the next no geometry
			di1.sBottomMD = 800;
			HoleSize big = (HoleSize)dm.GetObjects("DM_HoleSizes").New();
			big.sDiameter = 508;
			di1.HoleSize = big;
			Assert.Contains("BR_DesignInterval_HoleSize_LessThanRfsID", Failing(di1));
			Assert.Contains("can not be greater than", di1["TopMD"]);
			Assert.StartsWith("Unable to build the well geometry", di2["TopMD"]);
			Assert.Null(di2.GetHoleMD());
			big.sDiameter = 0;
			Assert.Contains("BR_DesignInterval_HoleSize_GreaterThanZero", Failing(di1));
		}
	}
}
