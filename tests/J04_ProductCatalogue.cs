/*
 * Tests products and their packages on the J04.xml data. The first test checks density from
 * specific gravity, package names and weights, and volume and count conversions. The second checks
 * which variants and objects links accept, and how bad input surfaces: some as message strings
 * read through the indexer, some as thrown exceptions.
 */
using System.Linq;
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	public class J04_ProductCatalogue
	{
		[Fact]
		public void PackagesConvertBetweenWeightVolumeAndCount()
		{
			DataManager dm = TestData.Open("J04.xml");
			var barite = (Product)dm.GetObjects("DM_Products").GetObject(1);	// SG 4.2, dry
			var lube = (Product)dm.GetObjects("DM_Products").GetObject(2);		// SG 0.9, liquid
			var sack = (ProductPackage)barite.Packages[0];						// 25 kg
			var bulk = (ProductPackage)barite.Packages[1];						// 1 t, package type None
			var drum = (ProductPackage)lube.Packages[0];						// 200 L

			Assert.True(barite.IsDry && lube.IsLiquid);
			// SG 4.2 gives 4.2 * 1000 = 4200 kg/m3.
			Assert.Equal(4200, barite.GetDouble("Density").Value, 1e-9);
			Assert.Equal("Sack (25 kg)", sack.Name);
			Assert.Equal("t", bulk.Name);
			Assert.Equal("Drum (200 L)", drum.Name);
			Assert.Equal(1000, bulk.GetDouble("Weight").Value, 1e-9);
			// A 200 L drum is 0.2 m3, and 0.2 * 900 kg/m3 = 180 kg.
			Assert.Equal(0.2 * 900, drum.GetDouble("Weight").Value, 1e-9);
			// 25 kg / 4200 kg/m3 is about 0.00595 m3 per sack, so 1 m3 holds 168 sacks and 1 m3 of
			// lubricant fills 1 / 0.2 = 5 drums.
			Assert.Equal(25 / 4200.0, sack.GetVolume(), 1e-12);
			Assert.Equal(4200 / 25.0, sack.GetQuantity(1), 1e-9);		// sacks in 1 m3 of barite
			Assert.Equal(5, drum.GetQuantity(1), 1e-9);
			// 8400 kg / 4200 kg/m3 = 2 m3.
			Assert.Equal(2, Product.GetVolume(barite, 8400), 1e-12);
		}

		[Fact]
		public void RulesAndLinksGuardProductsAndPackages()
		{
			DataManager dm = TestData.Open("J04.xml");
			var barite = (Product)dm.GetObjects("DM_Products").GetObject(1);
			var lube = (Product)dm.GetObjects("DM_Products").GetObject(2);
			var sack = (ProductPackage)barite.Packages[0];
			DMObject maker = dm.GetObjects("DM_Organizations").GetObject(1);

			// A dry product's package offers three quantity units, while the liquid's package
			// offers five.
			Assert.Equal(new long[] { 100000, 101000, 102000 }, sack.GetLink("ProductPackage_QuantityMU").GetVariants().Cast<DMObject>().Select(u => u.ID));
			Assert.Equal(5, lube.Packages[0].GetLink("ProductPackage_QuantityMU").GetVariants().Count);
			Assert.True(barite.GetLink("Product_Manufacturer").CanBeUsed(maker));
			// The same organization is accepted as manufacturer but refused as supplier.
			Assert.False(barite.GetLink("Product_Supplier").CanBeUsed(maker));

			var loose = (ProductPackage)barite.Packages.New();
			loose.ProductQuantity = 10;
			// With no quantity unit set, reading Weight gives the error text as the value instead
			// of throwing.
			Assert.Equal("ProductPackage_QuantityMU is not specified", loose["Weight"]);
			sack.ProductQuantity = 0;
			Assert.NotEqual("", sack["Weight"]);
			// xUnit's Assert.Throws needs this exact type, not a subclass. The package's name
			// follows its quantity, so it now reads 'Sack (0 kg)'.
			var e = Assert.Throws<ObjectValueCustomException>(() => sack.GetVolume());
			Assert.Equal("QuantityProduct of ProductPackage 'Sack (0 kg)' should be greater than zero", e.Message);
			lube.SpecificGravity = 0;
			Assert.Equal("SpecificGravity of product 'Lubricant' should be greater than zero", lube["Density"]);
			Assert.Throws<ObjectCustomException>(() => barite.ProductType = (ProductType)dm.GetObjects("DM_ProductTypes").GetObject(2000));
			// The refused change of product type leaves barite dry.
			Assert.True(barite.IsDry);
		}
	}
}
