/*
 * Checks, on the J07.xml data, how product lines of three owners get their price from the contract
 * entry valid on the owner's date: received products of a mud report, products held in a pit and
 * contingency materials of a cost option. The helpers walk fixed child paths from the first well,
 * and each test reloads the data. The second test also covers choosing a price, undo through the
 * modification log, merging into pit lines, and the error texts that take the place of costs.
 */
using System;
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	public class J09_PricedProductLines
	{
		static DMObject Awd(DataManager dm) { return dm.GetObjects("DM_Wells")[0].Childs("Well_AWD")[0]; }

		static DMObjectList Received(DataManager dm) { return Awd(dm).Childs("AWD_MudReports")[0].Childs("MudReport_RecievedProducts"); }

		static DMObjectList Held(DataManager dm) { return Awd(dm).Childs("AWD_Rig")[0].Childs("Rig_Pits")[0].Childs("Pit_HoldProducts"); }

		static ContingencyMaterial Contingency(DataManager dm)
		{
			// Design side: first well draft, first design interval, first cost option and its
			// first contingency material.
			return (ContingencyMaterial)dm.GetObjects("DM_Wells")[0].Childs("Well_DWD")[0].Childs("DWD_WellDrafts")[0]
				.Childs("WellDraft_DesignIntervals")[0].Childs("DesignInterval_CostOptions")[0].Childs("CostOption_ContingencyMaterials")[0];
		}

		[Fact]
		public void LinesTakeTheContractPriceOfTheirOwnersDate()
		{
			DataManager dm = TestData.Open("J07.xml");
			var received = (ProductAmount)Received(dm)[0];
			DMObjectList held = Held(dm);
			ContingencyMaterial contingency = Contingency(dm);

			// Mud report of 2020-04-15: the entry from 2020-03-01 (120) for 10 packages of 1000 kg at SG 4.2.
			Assert.Equal(120.0, received.GetDouble("Price"));
			// 10 packages at 120 give 1200; the volume is 10 × 1000 kg over a density of 4200
			// kg/m3, about 2.381 m3.
			Assert.Equal(1200.0, received.sCost);
			Assert.Equal(10 * 1000 / 4200.0, ProductAmount.GetVolume(received), 9);
			// The name shown is the price's trade name, not the product's name, Barite.
			Assert.Equal("Barite API", ProductPackagePrice.GetProductName(received));
			// A pit has no price date: the newest entry (150); the line not charged costs nothing.
			Assert.Equal(150.0, held[0].GetDouble("Price"));
			Assert.Equal(4 * 150.0, held[0].GetDouble("Cost"));
			Assert.Equal(0.0, held[1].GetDouble("Cost"));
			// Well program calculated on 2020-01-20: the first entry (100) for a usage of 2.
			Assert.Equal(100.0, contingency.PriceValue);
			Assert.Equal(2 * 100.0, contingency.Cost);
		}

		[Fact]
		public void PriceChoiceUndoMergeAndPriceErrors()
		{
			DataManager dm = TestData.Open("J07.xml");
			ProductAmount barite = (ProductAmount)Received(dm)[0], bentonite = (ProductAmount)Received(dm)[1];
			ProductPrice price = barite.Price;

			// Bentonite has no price for its product and package pair, so it fails
			// Price_Not_Found.
			Assert.Contains(BusinessRuleChecker.GetFailing(bentonite), m => m.StartsWith("Price_Not_Found: The price for a pair of Product 'Bentonite' and ProductPackage"));
			// Marks the log length so every change below can be undone back to this point.
			int mark = dm.Modifications.Count;
			// Choosing a price also sets the line's product and package from it; 5 units at 120
			// give 600.
			bentonite.Price = price;
			Assert.Same(barite.Product, bentonite.Product);
			Assert.Same(barite.Package, bentonite.Package);
			Assert.Equal(5 * 120.0, bentonite.sCost);
			dm.Modifications.UndoTo(mark);
			Assert.Equal("Bentonite", bentonite.Product.Name);
			Assert.Null(bentonite.Price);
			// A new product drops the package and with it the price.
			barite.Product = bentonite.Product;
			Assert.Null(barite.Package);
			// The cost then holds an error text instead of a number.
			Assert.Equal("ProductAmount_ProductPrice is not specified", barite["Cost"]);

			DMObjectList held = Held(dm);
			// Barite with its package merges into the existing pit line (4 + 2 = 6); Bentonite has
			// no such line and is appended as a third line that is not charged.
			ProductAmountEx.AddProductAmount(held, price.Product, price.ProductPackage, true, 2);
			ProductAmountEx.AddProductAmount(held, bentonite.Product, bentonite.Package, false, 1.5);
			Assert.Equal(3, held.Count);
			Assert.Equal(6.0, ((ProductAmountEx)held[0]).sQuantity);
			Assert.Equal(1.5, ((ProductAmountEx)held[2]).sQuantity);
			Assert.False(((ProductAmountEx)held[2]).AddToCost);

			// Cached values follow the data; a negative price and a missing package are reported.
			ContingencyMaterial contingency = Contingency(dm);
			// 200 is a usage of 2 at 100; editing that entry to 110 gives 220 with no explicit
			// refresh.
			Assert.Equal(200.0, contingency.Cost);
			((TDPrice)price.TDPrices[0]).Price = 110;
			Assert.Equal(220.0, contingency.Cost);
			((TDPrice)price.TDPrices[0]).Price = -10;
			// A negative entry price turns Cost into an error text naming the owner list and the
			// price.
			Assert.Equal("The price of CostOption_ContingencyMaterials 'Barite API' should be not less than zero", contingency["Cost"]);
			contingency.Product = bentonite.Product;
			// Bentonite has no package here, so Price becomes an error text, yet a zero usage
			// still costs 0.
			Assert.Equal("For ContingencyMaterial 'Bentonite' not specified ContingencyMaterial_ProductPackage", contingency["Price"]);
			contingency.sUsage = 0;
			Assert.Equal(0.0, contingency.Cost);
		}
	}
}
