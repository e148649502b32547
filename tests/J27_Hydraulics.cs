using System;
using System.Linq;
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	public class J27_Hydraulics
	{
		internal static DMObject Get(DataManager aDM, string aEntity, long aID)
		{
			return aDM.FindObject(aDM.DataModel.GetEntity(aEntity), aID);
		}

		static double D(DMObject aObject, string aCode)
		{
			return aObject.GetDouble(aCode, true).Value;
		}

		/// <summary>Bingham laminar annulus loss (kPa): 4.tw/dh over the length, tw = 1.5.YP + PV.12.v/dh.</summary>
		static double BinghamAnnulusLoss(double aOD, double aID, double aFlow, double aLength)
		{
			double yp = 0.511 * (2 * 40 - 60), pv = (60 - 40) / 1000.0, dh = (aOD - aID) / 1000;
			double v = aFlow / 60 / (Math.PI / 4 * (aOD * aOD - aID * aID) / 1e6);
			return 4 * (1.5 * yp + pv * 12 * v / dh) / dh / 1000 * aLength;
		}

		[Fact]
		public void CheckpointHydraulicsComeFromPumpsMudAndWellConstruction()
		{
			DataManager dm = TestData.Open("J27_J30.xml");
			DMObject cp = Get(dm, "Checkpoint", 1);
			DMObjectList annuli = Get(dm, "WellConstruction", 1).Childs("WC_AnnularSections");

			double flow = 3 * Math.PI / 4 * 0.1524 * 0.1524 * 0.3048 * 120;
			Assert.Equal(flow, D(Get(dm, "PumpMode", 1), "FlowRate"), 9);
			Assert.Equal(2, annuli.Count);
			Assert.Equal("Cased hole - Drill pipe", annuli[0].GetAsString("Name"));
			double cased = BinghamAnnulusLoss(485, 127, flow, 50), open = BinghamAnnulusLoss(215.9, 127, flow, 950);
			Assert.Equal(open, D(annuli[1].Childs("AS_PLData").First, "PressureLoss"), 6);
			Assert.Equal(cased + open, D(cp, "ASPressureLoss"), 6);
			Assert.Equal(1200 + (cased + open) * 1000 / (9.80665 * 1000), D(cp, "BottomECD"), 6);
			Assert.Equal(1200 + cased * 1000 / (9.80665 * 50), D(cp, "ShoeECD"), 6);

			// Hole cleaning in the open hole: 5 mm cuttings of SG 2.6 at 10 m/h.
			DMObject hc = annuli[1].Childs("AS_HCData").First;
			double area = Math.PI / 4 * (0.2159 * 0.2159 - 0.127 * 0.127), slip = D(hc, "SlipVelocity");
			Assert.InRange(slip, 0.1, 100);
			Assert.Equal(100 * (flow / area - slip) / (flow / area), D(hc, "TransportEff"), 6);
			double cuttings = 10.0 / 60 * Math.PI / 4 * 0.2159 * 0.2159;
			Assert.Equal(100 * cuttings / (cuttings + flow * D(hc, "TransportEff") / 100), D(hc, "CuttVolume"), 6);
			// CCI = K.AV.MW / 400000 (K = 511^(1-n).R300, AV ft/min at the checkpoint's flow rate, MW ppg).
			double nCCI = Math.Log(60.0 / 40) / Math.Log(2), ppg = 0.45359237 / 0.003785411784;
			Assert.Equal(Math.Pow(511, 1 - nCCI) * 40 * (2.0 / area / 0.3048) * (1200 / ppg) / 400000, D(hc, "CCI"), 6);

			double jet = 2.0 / 60 / (3 * Math.PI / 4 * 11.1125 * 11.1125 / 1e6);
			double bit = 1200 * jet * jet / (2 * 0.95 * 0.95) / 1000;
			Assert.Equal(jet, D(cp, "NozzlesVelocity"), 6);
			Assert.Equal(bit, D(cp, "BitPressureLoss"), 6);
			Assert.Equal(1200 * 2.0 / 60 * jet, D(cp, "ImpactForce"), 6);
			Assert.Equal(bit * 2 / 60, D(cp, "BitHP"), 6);
			double total = D(cp, "SEPressureLoss") + D(cp, "DSPressureLoss") + cased + open + bit;
			Assert.Equal(total, D(cp, "TotalPressureLoss"), 6);
			Assert.Equal(bit / total * 100, D(cp, "PercentageOnBit"), 9);

			// a section above without pressure-loss data adds no loss to the ECD below it
			annuli[0].Childs("AS_PLData").Clear();
			Assert.Equal("", annuli[1]["ECD"]);
		}

		[Fact]
		public void NozzlesRheologyModelAndPumpsSteerTheHydraulicsBranches()
		{
			DataManager dm = TestData.Open("J27_J30.xml");
			DMObject cp = Get(dm, "Checkpoint", 1), mp = Get(dm, "MudProperties", 1);

			// A bit without nozzles: no bit loss, and the nozzle figures report the zero TFA.
			Get(dm, "BitNozzle", 1).SetValue("Quantity", 0);
			Assert.Equal(0, D(cp, "BitPressureLoss"));
			Assert.Equal("TFA of current run eqaul 0.0", cp["NozzlesVelocity"]);
			Assert.Equal("TFA of current run eqaul 0.0", cp["ImpactForce"]);

			// Power law exposes n and k but no yield stress.
			mp.SetValue("Model", "Power Law");
			DMObjectList parameters = mp.Childs("MP_Parameters");
			Assert.Equal(new[] { "PV", "YP", "LSYP", "n", "k" }, parameters.Cast<DMObject>().Select(p => p.GetAsString("Name")));
			double n = Math.Log(60.0 / 40) / Math.Log(2);
			Assert.Equal(n, D(parameters[3], "RHValue"), 9);
			Assert.Equal(0.511 * 60 / Math.Pow(1.703 * 600, n), D(parameters[4], "RHValue"), 9);

			// A model without a calculation method leaves only the velocity: no loss, ECD = mud weight.
			mp.SetValue("Model", "Casson");
			DMObject annulus = Get(dm, "WellConstruction", 1).Childs("WC_AnnularSections")[1];
			Assert.True(D(annulus.Childs("AS_PLData").First, "Velocity") > 0);
			Assert.Null(annulus.Childs("AS_PLData").First.GetDouble("PressureLoss", true));
			Assert.Equal(0, D(cp, "ASPressureLoss"));
			Assert.Equal(1200, D(cp, "BottomECD"), 9);
		}
	}
}
