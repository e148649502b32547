/*
 * Checks, on the J07.xml data, how a contract's product price is built from dated entries and how
 * priced lines find their contract price and currency. Barite follows a fixed path to the first
 * price of the first contract of organization 2. Each test reloads the data, so no change carries
 * over between them. The first test only reads values: end dates, the price on a date, the actual
 * price and currency captions. The second test changes the actuality date, adds and deletes
 * entries, and sets bad values to raise rules and error messages.
 */
using System;
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	public class J07_ContractPrices
	{
		/// <summary>
		/// Casts the first child of Contract_ProductPrices, so that child must be a ProductPrice in
		/// the fixture.
		/// </summary>
		static ProductPrice Barite(DataManager dm)
		{
			return (ProductPrice)dm.GetObjects("DM_Organizations").GetObject(2).Childs("Organization_Contracts")[0].Childs("Contract_ProductPrices")[0];
		}

		[Fact]
		public void ContractPriceListGivesThePriceOfADateAndCurrencyCaptions()
		{
			DataManager dm = TestData.Open("J07.xml");
			ProductPrice pp = Barite(dm);

			// Entries: undated 100, from 2020-03-01 120, from 2020-06-01 150.
			Assert.Equal(150.0, pp.GetDouble("Price"));
			// Each entry ends the day before the next one starts: 2020-03-01 gives 2020-02-29, a
			// leap day, and 2020-06-01 gives 2020-05-31; the newest entry has no end.
			Assert.Equal(new DateTime(2020, 2, 29), pp.TDPrices[0].GetValue("EndDate"));
			Assert.Equal(new DateTime(2020, 5, 31), pp.TDPrices[1].GetValue("EndDate"));
			Assert.Null(pp.TDPrices[2].GetValue("EndDate"));
			// The undated first entry covers any date before 2020-03-01; 2020-05-31, the end date,
			// still gives 120.
			Assert.Equal(100.0, pp.GetPriceOnDate(new DateTime(2019, 12, 31)));
			Assert.Equal(120.0, pp.GetPriceOnDate(new DateTime(2020, 5, 31)));
			Assert.Equal(150.0, pp.GetPriceOnDate(new DateTime(2020, 6, 1)));
			// The contract is actual on 2020-02-15: the first, undated entry.
			Assert.Equal(100.0, pp.GetDouble("ActualContractPrice"));
			// No change date, since the actual entry is the undated one.
			Assert.Null(pp.GetValue("ActualContractPriceChangeDate"));

			DMObject line = dm.GetObjects("DM_Wells")[0].Childs("Well_AWD")[0].Childs("AWD_MudReports")[0].Childs("MudReport_RecievedProducts")[0];
			Assert.Equal("USD", Currency.GetRelatedCurrencyAbr(line));
			// The caption appends the currency in parentheses, and a per-depth domain adds the
			// length unit after a slash.
			Assert.Equal("Cost (USD)", Currency.GetCaption(line, line.Descriptor.Attributes["Cost"]));
			Assert.Equal("Cost per depth (USD/m)", Currency.GetCaption(line, DMConstants.domain_CostPerDepth, "Cost per depth"));
			// Unit system 2000 turns the per-volume unit into bbl, while a product with no related
			// currency gets the ??? placeholder.
			dm.UnitSystem = (UnitSystem)dm.GetObjects("DM_UnitSystems").GetObject(2000);
			Assert.Equal("USD/bbl", Currency.GetRelatedCurrencyAbr(line, DMConstants.domain_CostPerVolume));
			Assert.Equal("???", Currency.GetRelatedCurrencyAbr(pp.Product));
		}

		[Fact]
		public void ActualityDateNewEntriesDeletionAndPriceRules()
		{
			DataManager dm = TestData.Open("J07.xml");
			ProductPrice pp = Barite(dm);

			// An actuality date of 2020-04-01 picks the entry from 2020-03-01 and reports its
			// start as the change date; clearing the date falls back to the newest entry.
			pp.Contract.ActualityDate = new DateTime(2020, 4, 1);
			Assert.Equal(120.0, pp.GetDouble("ActualContractPrice"));
			Assert.Equal(new DateTime(2020, 3, 1), pp.GetValue("ActualContractPriceChangeDate"));
			pp.Contract.ActualityDate = null;
			Assert.Equal(150.0, pp.GetDouble("ActualContractPrice"));

			// A new entry starts today (the last one started before today).
			TDPrice added = (TDPrice)pp.TDPrices.New();
			Assert.Equal(DateTime.Today, added.StartDate);
			// Deleting the added entry leaves three again; the initial entry cannot be deleted,
			// and the count stays 3.
			added.Delete();
			Assert.Equal(3, pp.TDPrices.Count);
			var initial = Assert.Throws<ObjectCustomException>(() => pp.TDPrices[0].Delete());
			Assert.Equal("You can not delete the initial price of ProductPrice 'Barite API'", initial.Message);
			Assert.Equal(3, pp.TDPrices.Count);

			((TDPrice)pp.TDPrices[2]).Price = -1;
			// A negative newest entry fails its own rule and also the rule on the product price,
			// whose Price came from that entry.
			Assert.Contains("BR_TDPrice_Price_NotLessThanZero: The price should be not less than zero", BusinessRuleChecker.GetFailing(pp.TDPrices[2]));
			Assert.Contains("BR_ProductPrice_Price_NotLessThanZero: The price of ProductPrice 'Barite API' should be not less than zero", BusinessRuleChecker.GetFailing(pp));

			// Prices on offer for a line: those of the contract, less the pairs other lines use.
			var line = (ProductAmount)dm.GetObjects("DM_Wells")[0].Childs("Well_AWD")[0].Childs("AWD_MudReports")[0].Childs("MudReport_RecievedProducts")[1];
			IProductPriceSource source = ProductPriceSource.Find(line);
			Assert.Same(pp.Contract, Contract.GetRelatedContract(line));
			Assert.Equal(new[] { pp }, ProductPriceSource.GetAvailablePrices(line));
			// With null as the current price, nothing is offered, since another line already uses
			// pp; passing pp keeps it.
			Assert.Empty(line.PriceLink.GetAvailablePrices(null));
			Assert.Equal(new[] { pp }, line.PriceLink.GetAvailablePrices(pp));
			// FindAlias gives an empty string for a product with no data in the source, while
			// GetAlias throws for it.
			Assert.Equal("", ProductPriceSource.FindAlias(source, line.Product));
			Assert.Equal("Any data for product 'Bentonite' not found", Assert.Throws<ObjectCustomException>(() => ProductPriceSource.GetAlias(source, line.Product)).Message);

			// Without a trade name the product names the price.
			pp.TradeName = " ";
			// A whitespace-only trade name counts as none.
			Assert.Equal("Barite", pp.GetAsString("Name"));
		}
	}
}
