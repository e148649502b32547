using System;
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	public class J08_AdditionalCharges
	{
		static DMObjectList Charges(DataManager dm)
		{
			return dm.GetObjects("DM_Wells")[0].Childs("Well_AWD")[0].Childs("AWD_MudReports")[0].Childs("MudReport_AdditionalCost");
		}

		[Fact]
		public void ChargeLinesArePricedFromTheWellsContractAndMergeByCharge()
		{
			DataManager dm = TestData.Open("J07.xml");
			DMObjectList lines = Charges(dm);
			var engineer = (AdditionalChargeAmount)lines[0];

			// 3 days of the mud engineer at the contract's 800 a day.
			Assert.Equal(800.0, engineer.Price);
			Assert.Equal(2400.0, engineer.Cost);
			Assert.Same(engineer, AdditionalChargeAmount.Add(lines, engineer.AdditionalCharge, 2));
			Assert.Equal(3, lines.Count);
			Assert.Equal(5 * 800.0, engineer.Cost);
		}

		[Fact]
		public void ChargeChoicesPriceLookupAndChargeRules()
		{
			DataManager dm = TestData.Open("J07.xml");
			DMObjectList lines = Charges(dm);
			var well = (Well)dm.GetObjects("DM_Wells")[0];
			var hopper = (AdditionalCharge)dm.GetObjects("DM_AdditionalCharges").GetObject(2);

			// Both priced charges are used by other lines; the hopper has no contract price.
			var open = (AdditionalChargeAmount)lines[2];
			Assert.Empty(open.AdditionalChargeLink.GetVariants());
			lines[1].Delete();
			Assert.Equal("Centrifuge", Assert.Single(open.AdditionalChargeLink.GetVariants()).ToString());

			Assert.Null(well.GetChargePrice(hopper));
			Assert.Equal("The price for 'Mixing hopper' not found", Assert.Throws<ObjectCustomException>(() => well.GetPrice(hopper)).Message);
			// Each charge appears once in a contract's price list.
			DMObject chargePrice = well.Contract.ChargePrices[1];
			Assert.Same(hopper, Assert.Single(chargePrice.GetLink("ChargePrice_AdditionalCharge").GetVariants()));
			Assert.Contains("BR_ChargePrice_Price_GreaterThanZero: The value Price of ChargePrice 'Centrifuge' should be greater than zero", BusinessRuleChecker.GetFailing(chargePrice));

			// A negative quantity fails before the missing charge; a zero quantity costs nothing.
			Assert.Equal("The Quantity of AdditionalChargeAmount_AdditionalCharge '' should be not less than zero", open["Cost"]);
			open.Quantity = 0;
			Assert.Equal(0.0, open.Cost);
			open.AdditionalCharge = (AdditionalCharge)dm.GetObjects("DM_AdditionalCharges").GetObject(1);
			open.Quantity = 2;
			Assert.Equal("The Price of AdditionalChargeAmount_AdditionalCharge 'Centrifuge' should be greater than zero", open["Cost"]);
		}
	}
}
