using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	public class J03_BrineMakeUp
	{
		const double Ppg = 0.45359237 / 0.003785411784;	// kg/m3 per lb/gal
		const double Ppb = 0.45359237 / 0.158987294928;	// kg/m3 per lb/bbl
		const double Bbl = 0.158987294928;				// m3

		static void UseUSUnits(DataManager dm)
		{
			dm.UnitSystem = (UnitSystem)dm.GetObjects("DM_UnitSystems").GetObject(2000);	// ppg, bbl, lb
		}

		[Fact]
		public void SodiumAcetateGivesWaterAndSaltPerUnitOfBrine()
		{
			DataManager dm = TestData.Open("J03.xml");
			DMObject naac = dm.GetObjects("DM_NaAC")[0];	// 1100 kg/m3; 0.9 bbl water and 80 lb salt per bbl

			Assert.Equal(1100 / 998.2, naac.GetDouble("SpecificGravity").Value, 1e-4);
			Assert.Equal(0.9, naac.GetDouble("FreshWater").Value, 1e-12);
			Assert.Equal(80 * Ppb, naac.GetDouble("100NaAcetate").Value, 1e-3);

			UseUSUnits(dm);
			Assert.Equal(0.9, naac.GetDouble("FreshWater").Value, 1e-12);
			Assert.Equal(0.9 * Bbl, naac.GetDouble("FreshWater", true).Value, 1e-12);
			Assert.Equal(80, naac.GetDouble("100NaAcetate").Value, 1e-4);
		}

		[Fact]
		public void OtherCalculatorsBalanceMassAndVolume()
		{
			DataManager dm = TestData.Open("J03.xml");
			DMObject kac = dm.GetObjects("DM_KAC")[0];					// SG 1.3, 40 % by weight
			DMObject liquid = dm.GetObjects("DM_CaCl2Liquid")[0];		// 0.6 bbl of CaCl2 brine per bbl
			DMObject nabr = dm.GetObjects("DM_NaBrLiquid")[0];			// SG 1.24 from fresh water and 12.4 ppg NaBr
			DMObject mix = dm.GetObjects("DM_NaClWithKCl")[0].Childs("NaClWithKCl_Densities")[0];	// 1100 kg/m3, 5 % KCl

			Assert.Equal(55, mix.GetDouble("KCl").Value, 1e-9);		// 5 % of 1100 kg in a m3

			UseUSUnits(dm);
			Assert.Equal(0.6 * 1.3, kac.GetDouble("FreshWater").Value, 1e-12);
			Assert.Equal(0.4 * 1.3 * 8.345 * 42, kac.GetDouble("100KAcetate").Value, 1e-4);	// 40 % of a bbl's weight
			Assert.Equal(0.6, liquid.GetDouble("100Salt").Value, 1e-12);
			Assert.Equal(0.6 * Bbl, liquid.GetDouble("100Salt", true).Value, 1e-12);
			double water = nabr.GetDouble("FreshWater").Value, stock = nabr.GetDouble("NaBr").Value;
			Assert.Equal(1, water + stock, 1e-12);
			Assert.Equal(1240 / Ppg, water * 8.345 + stock * 12.4, 1e-9);
			double brine = 1.1 * 8.345 * 42, kclLb = mix.GetDouble("KCl").Value;
			Assert.Equal(0.05 * 1100 / Ppg * 42, kclLb, 1e-6);
			// fresh water at 8.345 lb/gal, to within 0.25 lb of the 385 lb barrel
			Assert.Equal(brine, mix.GetDouble("FreshWater").Value * 42 * 8.345 + mix.GetDouble("NaCl").Value + kclLb, 0.25);
		}
	}
}
