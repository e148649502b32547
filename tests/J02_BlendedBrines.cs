/*
 * Tests the blended-brine calculators on the J02.xml data: the blend fractions and the salt
 * weights per unit volume. The checks run first in the data's starting unit system and then after
 * switching to the US system (object 2000). The Ppg and Ppb factors turn the fixture's field units
 * into kg/m3: 1 lb/gal is about 119.83 kg/m3 and 1 lb/bbl about 2.853 kg/m3.
 */
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	public class J02_BlendedBrines
	{
		const double Ppg = 0.45359237 / 0.003785411784;	// kg/m3 per lb/gal
		const double Ppb = 0.45359237 / 0.158987294928;	// kg/m3 per lb/bbl

		[Fact]
		public void BlendSplitsAndSaltWeightsPerUnitVolumeInSourceAndUSUnits()
		{
			DataManager dm = TestData.Open("J02.xml");
			// The Salt2 fraction here is (17.15 - 15.1) / (19.2 - 15.1) = 2.05 / 4.1 = 0.5.
			DMObject zn = dm.GetObjects("DM_ZnBrSb")[0];			// 17.15 ppg: half way between 15.1 and 19.2
			DMObject cacl = dm.GetObjects("DM_CaBrMixedCaCl")[0];	// 120 lb/bbl of salt
			DMObject cabr = dm.GetObjects("DM_CaBrCaCl")[0];		// 95 lb/bbl of CaCl2
			// The Salt2 fraction here is (12.9 - 11.6) / (14.2 - 11.6) = 1.3 / 2.6 = 0.5.
			DMObject row = dm.GetObjects("DM_CaBrMixed")[12];		// 11.7 + 12 x 0.1 = 12.9 ppg, half way 11.6-14.2

			Assert.Equal(17.15 * Ppg, zn.GetDouble("Density").Value, 1e-6);
			Assert.Equal(0.5, zn.GetDouble("Salt2").Value, 1e-9);
			Assert.Equal(120 * Ppb, cacl.GetDouble("Salt2Weight").Value, 1e-3);
			Assert.Equal(95 * Ppb, cabr.GetDouble("CaCl2Weight").Value, 1e-3);
			Assert.Equal(26, dm.GetObjects("DM_CaBrMixed").Count);
			Assert.Equal(0.5, row.GetDouble("Salt2").Value, 1e-9);
			Assert.Equal(1.0, row.GetDouble("Salt1").Value + row.GetDouble("Salt2").Value, 1e-12);

			// From here, GetDouble without the flag gives values in lb/bbl, so 120 * Ppb kg/m3
			// reads back as 120. With true it gives the source value: Salt2 still shows 0.5, but
			// its source value is 0.5 * 0.158987294928.
			dm.UnitSystem = (UnitSystem)dm.GetObjects("DM_UnitSystems").GetObject(2000);	// ppg, bbl, lb
			Assert.Equal(0.5, zn.GetDouble("Salt2").Value, 1e-9);
			Assert.Equal(0.5 * 0.158987294928, zn.GetDouble("Salt2", true).Value, 1e-9);
			Assert.Equal(120, cacl.GetDouble("Salt2Weight").Value, 1e-4);
			Assert.Equal(95, cabr.GetDouble("CaCl2Weight").Value, 1e-4);
			// Setting the volume to zero must bring the calculated weight to exactly zero.
			cabr.SetValue("CaCl2Volume", 0.0);
			Assert.Equal(0.0, cabr.GetDouble("CaCl2Weight").Value);
		}
	}
}
