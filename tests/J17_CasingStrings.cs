using System;
using System.Linq;
using Kernel.Data;
using Xunit;
using static DataModel.Tests.J15_DesignWellSections;

namespace DataModel.Tests
{
	public class J17_CasingStrings
	{
		static double Disk(double aMm) => Math.PI / 4 * Math.Pow(aMm / 1000, 2);

		[Fact]
		public void CasingStringsAreLaidFromTheirTopToTheShoe()
		{
			DataManager dm = TestData.Open("J15_Well.xml");
			DesignInterval di2 = Interval(dm, 1);
			CasingString cs = di2.CasingString;
			PipesSection s1 = (PipesSection)cs.PipesSections[0], s2 = (PipesSection)cs.PipesSections[1];

			// a casing hangs from surface below a conductor: sections of 1500 m and 500 m of 244.5/220.5 mm
			Assert.Equal(new[] { 0, 244.5, 244.5, 2000, 2000 }, new[] { cs.sMDTop, cs.sODm, cs.GetDouble("MaxOD", true).Value, cs.sLength, cs.sMDShoe });
			Assert.Equal(di2.sBottomTVD, cs.GetDouble("TVDShoe", true).Value, 9);
			Assert.Equal(2000.0, cs.sMaxColumnLength);
			Assert.Equal(new[] { 1500.0, 2000 }, new[] { s2.sTop, s2.sBottom });
			Assert.Equal("2.9 5/8", s2.Name);
			Assert.Equal(Disk(244.5) * 500, s2.GetDouble("Volume", true).Value, 9);
			Assert.Equal(Disk(220.5) * 500, s2.sCapacity.Value, 9);
			Assert.Equal((Disk(244.5) - Disk(220.5)) * 1500, s1.GetDouble("Displacement", true).Value, 9);
			Assert.Equal(new long[] { 1, 2, 3 }, Ids(s1.GetLink("PipesSection_Pipe").GetVariants()));

			// a liner keeps its own top and may reach from there to the bottom of the hole
			CasingString liner = Interval(TestData.Open("J12.xml"), 1).CasingString;
			Assert.Equal(new[] { 700.0, 1500, 800 }, new[] { liner.sMDTop, liner.sMDShoe, liner.sMaxColumnLength.Value });
		}

		[Fact]
		public void CasingRulesCheckShoeTopAndSections()
		{
			DataManager dm = TestData.Open("J15_Well.xml");
			DesignInterval di2 = Interval(dm, 1), di3 = Interval(dm, 2);
			CasingString cs = di2.CasingString;
			Assert.Empty(Failing(cs));

			// a shoe below the hole
			((PipesSection)cs.PipesSections[1]).sLength = 600;
			Assert.Equal(new[] { "BR_CasingString_ShoeMD_CanBeAchieved", "BR_CasingString_ShoeMD_NotGreaterThanHoleDepth" }, Failing(cs));
			((PipesSection)cs.PipesSections[1]).sLength = 500;

			// 339.7 mm cannot pass the 220.5 mm bore of the casing above; 508 mm not even the conductor
			di3.AddCasingString();
			di3.CasingString.SetValue("CasingType", DMConstants.cst_Casing);
			PipesSection ps = (PipesSection)di3.CasingString.PipesSections.New();
			ps.sLength = 1000;
			Assert.Equal(new[] { "BR_PipesSection_IsUsedInColumn" }, Failing(ps));
			Assert.Equal("Not specified sections of casing string", di3.CasingString["ODm"]);
			ps.Pipe = (Pipe)dm.GetObjects("DM_Pipes").GetObject(2);
			Assert.Equal("", ps["Name"]);
			Assert.Equal(new[] { "BR_CasingString_ShoeMD_CanBeAchieved" }, Failing(di3.CasingString));
			ps.Pipe = (Pipe)dm.GetObjects("DM_Pipes").GetObject(1);
			// (with an OD that fails its own rules the shoe is not checked against the bore)
			Assert.Equal(new[] { "BR_CasingString_ODm_LessThanRfsID" }, Failing(di3.CasingString));
			ps.sLength = 0;
			Assert.Contains("BR_DesignInterval_CasingString_PipesSection_Length_GreaterThanZero (PipesSection #" + ps.ID + ")", Failing(di3));
			Assert.Contains("BR_CasingString_Length_GreaterThanZero", Failing(di3.CasingString));

			// a liner must hang below the BOP stack (riser 0-110 m, BOP stack 110-120 m)
			CasingString liner = Interval(TestData.Open("J12.xml"), 1).CasingString;
			Assert.Empty(Failing(liner));
			liner.sMDTop = 115;
			Assert.StartsWith("BR_LinerCasingString_TopMD_NotLessThanBopStackBottom: Liner must be installed below the BOP stack", Assert.Single(BusinessRuleChecker.GetFailing(liner)));
			liner.sMDTop = 120;
			Assert.Empty(Failing(liner));
		}
	}
}
