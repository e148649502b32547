using System;
using System.Linq;
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	public class J16_DesignIntervalGeometry
	{
		/// <summary>Volume in m3 of a bore of aIDmm millimetres over aLength metres.</summary>
		static double Bore(double aIDmm, double aLength)
		{
			return Math.PI / 4 * Math.Pow(aIDmm / 1000, 2) * aLength;
		}

		static DesignInterval Interval(DataManager aDM, int aIndex)
		{
			return (DesignInterval)J15_DesignWellSections.Draft(aDM).DesignIntervals[aIndex];
		}

		static double Value(DMObject aObject, string aCode)
		{
			return aObject.GetDouble(aCode, true).Value;
		}

		[Fact]
		public void IntervalsBelowAConductorGiveTopsAndMudVolumes()
		{
			DataManager dm = TestData.Open("J15_Well.xml");
			DesignInterval di1 = Interval(dm, 0), di2 = Interval(dm, 1), di3 = Interval(dm, 2), di4 = Interval(dm, 3);

			// 444.5 mm below the 60 m conductor (485.7 mm bore) with 20 % washout and 60 m3 of pits
			double oh1 = Bore(444.5, 740), cs1 = Bore(485.7, 60);
			Assert.Equal(0.0, Value(di1, "TopMD"));
			Assert.Equal(cs1, Value(di1, "CasingVolume"), 9);
			Assert.Equal(oh1, Value(di1, "OpenHoleVolume"), 9);
			Assert.Equal(oh1 * 0.2, Value(di1, "ExcessVolume"), 9);
			Assert.Equal(60 + cs1 + oh1 * 1.2, Value(di1, "CirculatingVolume"), 9);
			Assert.Equal(740.0, Value(di1, "DilutionInterval"));
			// 311.15 mm below the 339.7 mm casing (315.3 mm bore) set at 800 m
			Assert.Equal(800.0, Value(di2, "TopMD"));
			Assert.Equal(Bore(315.3, 800), Value(di2, "CasingVolume"), 9);
			Assert.Equal(Bore(311.15, 1200), Value(di2, "OpenHoleVolume"), 9);
			Assert.Equal(1200.0, Value(di2, "DilutionInterval"));
			Assert.Equal(Bore(220.5, 2000), Value(di3, "CasingVolume"), 9);
			// the sidetrack's interval starts at its kick-off; its open hole reaches up to the shoe
			Assert.Equal(2500.0, Value(di4, "TopMD"));
			Assert.Equal(Bore(215.9, 1200), Value(di4, "OpenHoleVolume"), 9);

			Assert.Equal(2000.0, di2.GetHoleMD());
			Assert.Equal(0.0, di2.GetCasingTop());
			double d = 312;
			Assert.Equal(800.0, di2.GetLimitingDepthForDiameter(ref d));
			Assert.Equal(311.15, d);
			d = 320;
			Assert.Equal(0.0, di2.GetLimitingDepthForDiameter(ref d));
			Assert.Equal(315.3, d);
			// the interval's own casing is in the "with casing" construction only
			// (its two sections laid from the top: 1500 m, then the 500 m up to the shoe)
			var casing = di2.FinalWithCasingWCDetails.Cast<WCDetail>().Where(w => w.DetailType == 1 && w.sIDm == 220.5);
			Assert.Equal(new[] { 0.0, 1500, 1500, 2000 }, casing.SelectMany(w => new[] { w.sTop, w.sBottom }).ToArray());
			Assert.DoesNotContain(di2.FinalWCDetails.Cast<WCDetail>(), w => w.sIDm == 220.5);

			di3.AddCasingString();
			di3.AddCasingString();
			Assert.Single(di3.Childs("DesignInterval_CasingString"));
			di3.DeleteCasingString();
			Assert.Null(di3.CasingString);
		}

		[Fact]
		public void IntervalsBelowARiserStartAtTheWellheadAndCountTheRiser()
		{
			DataManager dm = TestData.Open("J16_Riser.xml");
			DesignInterval di1 = Interval(dm, 0), di2 = Interval(dm, 1);

			// riser 0-110 m, BOP stack 110-120 m (RKB): the section and its first interval start at 120 m
			double riser = Bore(485.7, 110), oh1 = Bore(444.5, 680);
			Assert.Equal(120.0, di1.WellSection.sTopMD);
			Assert.Equal(120.0, Value(di1, "TopMD"));
			Assert.Equal(riser, Value(di1, "RiserVolume"), 9);
			Assert.Equal(60 + riser + oh1 * 1.2, Value(di1, "CirculatingVolume"), 9);
			Assert.Equal(120.0, di2.GetCasingTop());
			Assert.Equal(Bore(315.3, 680), Value(di2, "CasingVolume"), 9);
			Assert.Equal(50 + riser + Bore(315.3, 680) + Bore(311.15, 700) * 1.1, Value(di2, "CirculatingVolume"), 9);

			// fluid types are the products of the group of the chosen fluid base; a new base clears the type
			Product obm = (Product)dm.GetObjects("DM_Products").GetObject(1), wbm = (Product)dm.GetObjects("DM_Products").GetObject(2);
			di1.FluidBase = (FluidBaseType)dm.GetObjects("DM_FluidBaseTypes").GetObject(2000);
			Assert.Equal(new DMObject[] { wbm }, di1.GetLink("DesignInterval_FluidType").GetVariants().Cast<DMObject>().ToArray());
			di1.FluidType = wbm;
			di1.FluidBase = (FluidBaseType)dm.GetObjects("DM_FluidBaseTypes").GetObject(1000);
			Assert.Null(di1.FluidType);
			Assert.Equal(new DMObject[] { obm }, di1.GetLink("DesignInterval_FluidType").GetVariants().Cast<DMObject>().ToArray());
		}

		[Fact]
		public void IntervalRulesStopTheGeometryOfLaterIntervals()
		{
			DataManager dm = TestData.Open("J15_Well.xml");
			DesignInterval di1 = Interval(dm, 0), di2 = Interval(dm, 1);
			Assert.Empty(BusinessRuleChecker.GetFailing(di1));

			di1.SetValue("Washout", -5.0, true);
			di1.SetValue("SurfacePits", -1.0, true);
			Assert.Contains("Washout must be greater than or equal to 0", di1["ExcessVolume"]);
			Assert.Contains("SurfacePits must be greater than or equal to 0", di1["CirculatingVolume"]);
			// the first interval of the original section must go below the 60 m conductor
			di1.sBottomMD = 60;
			Assert.Equal(new[] { "BR_DesignInterval_SurfacePits_NotLessThanZero", "BR_DesignInterval_Washout_NotLessThanZero", "BR_FirstOriginalDesignInterval_BottomMD_GreaterThanConductorLength" },
				BusinessRuleChecker.GetFailing(di1).Select(m => m.Split(':')[0]).OrderBy(c => c).ToArray());

			// a bit larger than the conductor's bore: this interval has no top, the next no geometry
			di1.sBottomMD = 800;
			HoleSize big = (HoleSize)dm.GetObjects("DM_HoleSizes").New();
			big.sDiameter = 508;
			di1.HoleSize = big;
			Assert.Contains(BusinessRuleChecker.GetFailing(di1), m => m.StartsWith("BR_DesignInterval_HoleSize_LessThanRfsID:"));
			Assert.Contains("can not be greater than", di1["TopMD"]);
			Assert.StartsWith("Unable to build the well geometry", di2["TopMD"]);
			Assert.Null(di2.GetHoleMD());
			big.sDiameter = 0;
			Assert.Contains(BusinessRuleChecker.GetFailing(di1), m => m.StartsWith("BR_DesignInterval_HoleSize_GreaterThanZero:"));
		}
	}
}
