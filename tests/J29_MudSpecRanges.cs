using System.Collections.Generic;
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	public class J29_MudSpecRanges
	{
		static DMObject Get(DataManager aDM, string aEntity, long aID)
		{
			return J27_Hydraulics.Get(aDM, aEntity, aID);
		}

		static List<string> Failing(DataManager aDM, string aEntity, long aID)
		{
			return BusinessRuleChecker.GetFailing(Get(aDM, aEntity, aID));
		}

		[Fact]
		public void MeasuredPropertiesAreCheckedAgainstDesignOrProgramRanges()
		{
			DataManager dm = TestData.Open("J29.xml");

			// Interval 1 has the design ranges: mud weight 1100-1200 and PV up to 25; the mud has 1250 and 30.
			List<string> mp1 = Failing(dm, "MudProperties", 1);
			Assert.Contains("BR_MP_InDesignRange (MudWeight): Value must be 1100 - 1200 kg/m3", mp1);
			Assert.Contains("BR_MP_InDesignRange (MudRheology #1): Value must be <= 25 mPa.s", mp1);
			List<string> ai1 = Failing(dm, "ActualInterval", 1);
			Assert.Contains(ai1, m => m.StartsWith("BR_AI_InDesignRange") && m.EndsWith("Value must be 1100 - 1200 kg/m3"));
			Assert.Contains(ai1, m => m.StartsWith("BR_AI_InDesignRange") && m.EndsWith("Value must be <= 25 mPa.s"));

			// Interval 2 has program ranges, which replace the design list: mud weight 1100-1300, no PV.
			Assert.DoesNotContain(Failing(dm, "MudProperties", 2), m => m.StartsWith("BR_MP_InDesignRange"));
			Assert.DoesNotContain(Failing(dm, "ActualInterval", 2), m => m.Contains("kg/m3") || m.Contains("mPa.s"));
		}

		[Fact]
		public void RangeBoundsOrderAndAttributeChange()
		{
			DataManager dm = TestData.Open("J29.xml");

			// Bounds are inclusive.
			Get(dm, "MudProperties", 1).SetValue("MudWeight", 1200.0, true);
			Assert.DoesNotContain(Failing(dm, "MudProperties", 1), m => m.StartsWith("BR_MP_InDesignRange (MudWeight)"));

			Assert.Contains("BR_MudAttributeRange_UpperBound_NotLessThanLowerBound: UpperBound of Funnel viscosity should be not less than LowerBound",
				Failing(dm, "MudAttributeRange", 4));

			// Another attribute keeps the numbers shown in the user's units: 1100-1200 kg/m3 shown in ppg become cP.
			dm.UnitSystem = dm.GetObjects("DM_UnitSystems").GetObject(2000) as UnitSystem;
			DMObject range = Get(dm, "MudAttributeRange", 1);
			range.GetLink("MudAttributeRange_MudAttribute").Object = Get(dm, "MudAttribute", 22000);
			double ppg = 0.45359237 / 0.003785411784;
			Assert.Equal(1100 / ppg, range.GetDouble("LowerBound", true).Value, 9);
			Assert.Equal(1200 / ppg, range.GetDouble("UpperBound", true).Value, 9);
		}
	}
}
