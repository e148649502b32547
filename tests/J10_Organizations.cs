/*
 * Checks, on the J10.xml data, organization roles, the countries where those roles hold, and pick
 * lists filtered by role. Org fetches an organization by ID; IDs 1, 3, 4, 5 and 6 are used as the
 * operator, the representative office, the contractor, the manufacturer and the supplier.
 */
using System;
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	public class J10_Organizations
	{
		static Organization Org(DataManager dm, long aID) { return (Organization)Organization.Objects(dm).GetObject(aID); }

		[Fact]
		public void RolesCountriesAndOfficeWells()
		{
			DataManager dm = TestData.Open("J10.xml");
			Organization fjord = Org(dm, 1), office = Org(dm, 3), drilling = Org(dm, 4), maker = Org(dm, 5), supplier = Org(dm, 6);
			Country norway = (Country)Country.Objects(dm).GetObject(1), denmark = (Country)Country.Objects(dm).GetObject(2);

			Assert.True(fjord.IsOperator && office.IsRepresentativeOffice && drilling.IsContractor && maker.IsManufacturer && supplier.IsSupplier);
			Assert.False(fjord.IsContractor || office.IsOperator || supplier.IsService);
			Assert.True(fjord.HasRoleInCountry(DMConstants.id_ot_Operator, norway));
			Assert.False(fjord.HasRoleInCountry(DMConstants.id_ot_Operator, denmark));
			// A null country gives false, even for a role the supplier has.
			Assert.False(supplier.HasRoleInCountry(DMConstants.id_ot_Supplier, null));
			Assert.Equal(new[] { "W-1" }, office.Wells.ConvertAll(w => w.Name));
			Assert.Empty(fjord.Wells);
			// Norway lists the office as its only representative office; Denmark lists none.
			Assert.Equal(new[] { office }, norway.RepresentativeOffices);
			Assert.Empty(denmark.RepresentativeOffices);
			Assert.Equal("Supplier", supplier.ToString());
		}

		[Fact]
		public void RoleFilteredChoicesStaffAndContacts()
		{
			DataManager dm = TestData.Open("J10.xml");
			Organization fjord = Org(dm, 1), office = Org(dm, 3), maker = Org(dm, 5);

			// The operator of a contract must be an operator in the office's country.
			Assert.Same(fjord, Assert.Single(office.Contracts[0].GetLink("Contract_Operator").GetVariants()));
			// Only the manufacturer is offered as a pump model's maker.
			Assert.Same(maker, Assert.Single(dm.GetObjects("DM_PumpModels")[0].GetLink("PumpModel_Manufacturer").GetVariants()));
			DMObject bitModel = dm.GetObjects("DM_BitModels").New();
			// Setting a link to an organization without the needed role throws; the manufacturer
			// is accepted.
			Assert.Throws<ObjectCustomException>(() => bitModel.GetLink("BitModel_Manufacturer").Object = fjord);
			bitModel.GetLink("BitModel_Manufacturer").Object = maker;
		}
	}
}
