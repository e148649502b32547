/*
 * Checks business rules evaluated on demand: the entity rule of a ProductSummary, an attribute
 * rule of a Product through each of its call forms, and the relationship rules of a Bit. It also
 * shows how a failing rule stops the replay of the circulation data.
 */
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	public class J36_RulesAndPlumbing
	{
		[Fact]
		public void RulesCheckedOnDemand()
		{
			DataManager dm = TestData.Open("J31.xml");
			MudReport r1 = J31_PitCirculation.Report(dm, 0);

			// entity rule: stock may not go negative (5 m3 water received, 9.8 used)
			(r1.RecievedProducts[1] as ProductAmount).sQuantity = 5;
			// 5 m3 received less 9.8 used leaves -4.8, so the final-stock rule fails; the
			// bentonite row checked next passes without throwing.
			ProductSummary water = ProductPackagePair.Find(r1.Inventory, 20, 21) as ProductSummary;
			Assert.Equal("Final stock of a product must not be negative", Assert.Throws<ObjectValueCustomException>(() => water.CheckBusinesRulles()).Message);
			Assert.Throws<ObjectValueCustomException>(() => water.CheckBusinesRulle("ProductSummary_FinalStock"));
			(ProductPackagePair.Find(r1.Inventory, 10, 11) as ProductSummary).CheckBusinesRulles();

			// attribute rules: every form reports the same failure
			Product gel = dm.GetObjects("DM_Products").GetObject(10) as Product;
			gel.SetValue("SpecificGravity", 0.0);
			string message = "SpecificGravity of product 'Bentonite' should be greater than zero";
			// Passing false returns false instead of throwing; without it the failure throws with
			// the rule's message.
			Assert.False(gel.CheckAttributeBusinesRulles("SpecificGravity", false));
			Assert.Equal(message, Assert.Throws<ObjectValueCustomException>(() => gel.CheckAttributeBusinesRulles("SpecificGravity")).Message);
			string text = "unchanged";
			// The ref form writes the message into text only on failure; on success text keeps its
			// value.
			Assert.False(gel.CheckAttributeBusinesRulles("SpecificGravity", ref text));
			Assert.Equal(message, text);
			// The message form returns the failure text, or an empty string once the value is
			// valid again.
			Assert.Equal(message, gel.GetMsgCheckAttributeBusinesRulles("SpecificGravity"));
			Assert.False(gel.CheckAttributeBusinesRulle("SpecificGravity", "BR_Product_SpecificGravity_GreaterThanZero", false));
			Assert.Equal(message, gel.AttributeBusinesRulleMessage("SpecificGravity", "BR_Product_SpecificGravity_GreaterThanZero"));
			gel.SetValue("SpecificGravity", 2.5);
			Assert.Equal("", gel.GetMsgCheckAttributeBusinesRulles("SpecificGravity"));
			text = "unchanged";
			Assert.True(gel.CheckAttributeBusinesRulles("SpecificGravity", ref text));
			Assert.Equal("unchanged", text);

			// a package of 0 kg stops the replay of the mud actions that use it
			(gel.Packages[0] as ProductPackage).ProductQuantity = 0;
			// ReadData replays the actions; the rule failure is kept in Exception rather than
			// thrown, and the message names the package by its 0 kg.
			DMCalcObjectList circulation = r1.Childs("MudReport_CirculationData") as DMCalcObjectList;
			circulation.ReadData();
			Assert.Equal("QuantityProduct of ProductPackage 'Unknown package (0 kg)' should be greater than zero", circulation.Exception.Message);
		}

		[Fact]
		public void RelationshipRulesOfABit()
		{
			DataManager dm = TestData.Open("J34.xml");
			AWD awd = (dm.GetObjects("DM_Wells")[0] as Well).AWD;
			// The bit of the third rig activity's bit run fails both mandatory link rules as
			// loaded, and the model rule passes once a new bit model is linked.
			Bit bit = (awd.RigActivities[2] as RigActivity).Childs("RigActivity_BitRun")[0].Childs("BitRun_Bit")[0] as Bit;
			Assert.False(bit.CheckRSBusinesRulles("Bit_BitModel", false));
			Assert.Equal("Bit_BitModel is mandatory", Assert.Throws<ObjectValueCustomException>(() => bit.CheckRSBusinesRulles("Bit_BitModel")).Message);
			Assert.False(bit.CheckRSBusinesRulle("Bit_HoleSize", "BR_Bit_HoleSize_Mandatory", false));
			bit.GetLink("Bit_BitModel").Object = dm.GetObjects("DM_BitModels").New();
			Assert.True(bit.CheckRSBusinesRulles("Bit_BitModel"));
		}
	}
}
