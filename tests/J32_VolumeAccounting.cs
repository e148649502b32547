using System;
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	/// <summary>Volume balance of the J31.xml reports (report 1 in interval 1, report 2 in interval 2).</summary>
	public class J32_VolumeAccounting
	{
		[Fact]
		public void DailyAndAccumulatedBalances()
		{
			DataManager dm = TestData.Open("J31.xml");
			MudReport r1 = J31_PitCirculation.Report(dm, 0), r2 = J31_PitCirculation.Report(dm, 1);

			// report 1: 70 received, 0.4 chemicals, losses 3.04 + 2; the 10 m3 mixed in the holding pit wait
			VolumeAccounting va = r1.DailyVolumeAccounting;
			Assert.Equal(0, va.sInitialVolume);
			Assert.Equal(70, va.sMudRecieved, 9);
			Assert.Equal(0.4, va.sChemicalsAdded, 9);
			Assert.Equal(0, va.sMudMixed);
			Assert.Equal(3.04, va.sShakerLosses, 9);
			Assert.Equal(5.04, va.sTotalLoss, 9);
			Assert.Equal(65.36, (double)va.GetFinalVolume(), 9);
			Assert.Equal(r1.CirculationSystem.sTotalCirculationVolume, (double)va.GetFinalVolume(), 9);
			Assert.Equal(10, Pit.Find(r1.CirculationSystem.Pits, "H1").HoldVolume.sMudMixed, 9);

			// report 2 opens with report 1's final volume; the released holding-pit mix counts now
			va = r2.DailyVolumeAccounting;
			Assert.Equal(65.36, va.sInitialVolume, 9);
			Assert.Equal(10, va.sMudMixed, 9);
			Assert.Equal(9.8, va.sWaterAddedMixing, 9);
			Assert.Equal(9.8 + 3, va.sWaterAddedMixingDilution, 9);
			Assert.Equal(3, va.sWaterAdded, 9);
			Assert.Equal(1, va.sGain, 9);
			Assert.Equal(5, va.sMudReturned, 9);
			Assert.Equal(1, va.sPitCleaning, 9);
			Assert.Equal(10 + 3, va.sTotalAdded, 9);
			Assert.Equal(13 + 65.36 + 1, va.sTotalHandled, 9);
			Assert.Equal(4 + 5 + 1 + 1, va.sTotalLoss, 9);
			Assert.Equal(2, va.sLosses, 9);
			Assert.Equal(68.36, (double)va.GetFinalVolume(), 9);
			Assert.Equal(r2.CirculationSystem.sTotalCirculationVolume, (double)va.GetFinalVolume(), 9);

			// accumulated per interval: report 2 alone, opening with report 1's final volume
			va = r2.AccumulatedVolumeAccounting;
			Assert.Equal(65.36, va.sInitialVolume, 9);
			Assert.Equal(0, va.sMudRecieved);
			Assert.Equal(68.36, (double)va.GetFinalVolume(), 9);
			// both reports in interval 1: movements add up from an opening of 0
			r2.DrillingInterval = r1.DrillingInterval;
			va = r2.AccumulatedVolumeAccounting;
			Assert.Equal(0, va.sInitialVolume);
			Assert.Equal(70, va.sMudRecieved, 9);
			Assert.Equal(10, va.sMudMixed, 9);
			Assert.Equal(5.04 + 11, va.sTotalLoss, 9);
			Assert.Equal(68.36, (double)va.GetFinalVolume(), 9);
		}
	}
}
