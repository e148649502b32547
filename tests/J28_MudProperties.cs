using System;
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	public class J28_MudProperties
	{
		static DMObject Get(DataManager aDM, string aEntity, long aID)
		{
			return J27_Hydraulics.Get(aDM, aEntity, aID);
		}

		static double D(DMObject aObject, string aCode)
		{
			return aObject.GetDouble(aCode, true).Value;
		}

		[Fact]
		public void SolidsAnalysisOfWaterOilAndFormateMuds()
		{
			DataManager dm = TestData.Open("J28.xml");

			// Weighted water-base mud: 1400 kg/m3, 78 % water, 2 % oil, barite 4.2, defaults LGS 2.6 and
			// oil 0.8. Mass balance of brine, oil and solids (the brine SG passes through ppg: 2 decimals).
			DMObject wbm = Get(dm, "MudProperties", 1), sa = Get(dm, "SolidsAnalysisWBM", 1);
			Assert.Equal(20, D(wbm, "SolidsContent"), 9);
			double vs = D(sa, "CorrectedSolids"), sgs = D(sa, "SolidsAvgSG");
			Assert.Equal(140, (100 - 2 - vs) * D(sa, "SaltWaterSG") + 2 * 0.8 + vs * sgs, 2);
			double lgs = vs * (4.2 - sgs) / (4.2 - 2.6);
			Assert.Equal(lgs, D(sa, "LGSVolP"), 6);
			Assert.Equal((vs - lgs) * 42, D(sa, "HGSConc"), 6);
			double bentonite = 1000 * (20 - 10) / 185.445;
			Assert.Equal(bentonite, D(sa, "BentoniteConc"), 6);
			Assert.Equal(lgs - bentonite / 26, D(sa, "DSolidsVolP"), 6);
			Assert.Equal(D(sa, "DSSG"), D(wbm, "DSSG"), 9);

			// Formate mud: the drilled-solids SG is typed on the water-base record.
			Assert.Equal(2.6, D(Get(dm, "MudProperties", 2), "DSSG"), 9);
			double lgsFormate = 100 * (1.3 - 1.25) / (2.6 - 1.25);
			Assert.Equal(lgsFormate, D(Get(dm, "SolidsAnalysisFMW", 1), "LGSCorrected"), 9);
			Assert.Equal(lgsFormate * 26, D(Get(dm, "SolidsAnalysisFMW", 1), "LGSConc"), 9);

			// Oil-base mud: retort 60/20, 4 mL AgNO3 and 2 mL EDTA on 1 mL of mud, Pom 2.5.
			DMObject obm = Get(dm, "SolidsAnalysisOBM", 1);
			double ppb = 0.45359237 / 0.158987294928;
			Assert.Equal(75, D(obm, "OilRatio"), 9);
			Assert.Equal(40000, D(obm, "Salinity"), 9);
			Assert.Equal(1.295 * 2.5 * ppb, D(obm, "ExcessLime"), 9);
			Assert.Equal(0.0009707 * 4000 * 2 * ppb, D(obm, "CaCl2Conc"), 9);
			Assert.Equal(D(obm, "DSSG"), D(Get(dm, "MudProperties", 3), "DSSG"), 9);
		}

		[Fact]
		public void DrilledSolidsSGAnalysisTypeFluidBaseAndGelRule()
		{
			DataManager dm = TestData.Open("J28.xml");

			// A DSSG given on the mud properties of a formate mud is the one the analysis uses.
			MudProperties formate = (MudProperties)Get(dm, "MudProperties", 2);
			formate.DSSG = 2.9;
			Assert.Equal(2.9, D(Get(dm, "MPWaterBase", 2), "DSSG"), 9);
			Assert.Equal(100 * (1.3 - 1.25) / (2.9 - 1.25), D(Get(dm, "SolidsAnalysisFMW", 1), "LGSCorrected"), 9);

			// Choosing another analysis keeps only that analysis record.
			DMObject wb = Get(dm, "MPWaterBase", 1);
			wb.SetValue("SolidsAnalysis", (byte)2);
			Assert.Empty(wb.Childs("WB_SAWeighted"));
			Assert.Single(wb.Childs("WB_SAFormate"));
			Assert.Null(Get(dm, "MudProperties", 1).GetDouble("DSSG", true));

			// Moving the report to the oil-base interval drops its water-base record.
			Get(dm, "MudReport", 2).GetLink("MR_DrillingInterval").Object = Get(dm, "ActualInterval", 2);
			Assert.Empty(formate.Childs("MudProperties_WBDetail"));

			// The 10 s gel must exceed the 3 rpm reading.
			DMObject mp = Get(dm, "MudProperties", 1);
			Assert.Contains("BR_MR_Gel10sec_GreaterThan_MudRheology_R3: 10 sec gel 5 must be greater than the R3 reading 6", BusinessRuleChecker.GetFailing(mp));
			mp.SetValue("GS10sec", 7.0);
			Assert.DoesNotContain(BusinessRuleChecker.GetFailing(mp), m => m.StartsWith("BR_MR_Gel10sec"));
		}
	}
}
