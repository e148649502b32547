/*
 * Checks the well header in J10.xml: changing one link clears the links that depend on it, and
 * each pick list is filtered by the links already chosen. Get reads an object by list name and ID.
 * Choices turns a link's variants into their display strings, in the order the link gives them.
 */
using System;
using System.Linq;
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	public class J11_WellHeader
	{
		static DMObject Get(DataManager dm, string aList, long aID) { return dm.GetObjects(aList).GetObject(aID); }

		static string[] Choices(DMObject aOwner, string aLink)
		{
			return aOwner.GetLink(aLink).GetVariants().Cast<DMObject>().Select(o => o.ToString()).ToArray();
		}

		[Fact]
		public void ChangingAHeaderLinkClearsTheLinksThatDependOnIt()
		{
			DataManager dm = TestData.Open("J10.xml");
			var well = (Well)Get(dm, "DM_Wells", 1);

			well.State = (State)((Country)Get(dm, "DM_Countries", 1)).States[1];
			// A new state clears the concession; a new oil field then clears the location.
			Assert.Null(well.Concession);
			well.Concession = (Concession)Get(dm, "DM_Concessions", 2);
			well.OilField = (OilField)Get(dm, "DM_OilFields", 2);
			Assert.Null(well.Location);
			well.Operator = null;
			// Removing the operator clears the contract.
			Assert.Null(well.Contract);

			// Country 2 clears state, contractor and office, and organization 1 is refused as
			// operator.
			well.Country = (Country)Get(dm, "DM_Countries", 2);
			Assert.True(well.State == null && well.Contractor == null && well.RepresentativeOffice == null);
			Assert.Throws<ObjectCustomException>(() => well.Operator = (Organization)Get(dm, "DM_Organizations", 1));
			well.Operator = (Organization)Get(dm, "DM_Organizations", 2);
		}

		[Fact]
		public void PickListsFollowTheChosenCountryConcessionFieldOperatorAndOffice()
		{
			DataManager dm = TestData.Open("J10.xml");
			var well = (Well)Get(dm, "DM_Wells", 1);

			Assert.Equal(new[] { "Rogaland", "Hordaland" }, Choices(well, "Well_State"));
			Assert.Equal(new[] { "Alpha" }, Choices(well, "Well_OilField"));
			Assert.Equal(new[] { "Alpha-A" }, Choices(well, "Well_Location"));
			Assert.Equal(new[] { "Fjord Oil" }, Choices(well, "Well_Operator"));
			Assert.Equal(new[] { "Rig Drilling" }, Choices(well, "Well_Contractor"));
			Assert.Equal(new[] { "C-1" }, Choices(well, "Well_Contract"));
			Assert.Equal(new[] { "Stavanger base" }, Choices(well, "Well_Warehouse"));
			// Without an office, no contract or warehouse is offered.
			well.RepresentativeOffice = null;
			Assert.Empty(Choices(well, "Well_Contract"));
			Assert.Empty(Choices(well, "Well_Warehouse"));

			var concession = (Concession)Get(dm, "DM_Concessions", 1);
			// A concession moved to country 2 loses its state and offers Jutland; a formation with
			// no country loses its state and offers none.
			concession.Country = (Country)Get(dm, "DM_Countries", 2);
			Assert.Null(concession.State);
			Assert.Equal(new[] { "Jutland" }, Choices(concession, "Concession_State"));
			var formation = (Formation)Get(dm, "DM_Formations", 1);
			formation.Country = null;
			Assert.Null(formation.State);
			Assert.Empty(Choices(formation, "Formation_State"));
		}
	}
}
