using System;
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	public class BrineTablesTests
	{
		[Fact]
		public void CalciumChloride82TableHas80RowsComputedByTheRowClass()
		{
			DataManager dm = Host.Program.Open();
			DMObjectList table = dm.GetObjects("DM_CalciumChlorides82");

			Assert.Equal(80, table.Count);
			DMObject row = table[79];
			Assert.Equal(40.0, row.GetDouble("CaChl2PW", true));
			// handbook: 40 wt% CaCl2 brine is 1.3957 g/cm3 at 20 degC, water 0.9982 g/cm3
			double sg = row.GetDouble("SpGravity", true).Value;
			Assert.InRange(sg, 1.3957 / 0.9982 - 0.003, 1.3957 / 0.9982 + 0.003);
			Assert.Equal(sg * 998.2, row.GetDouble("Density", true).Value, 0.1);
			// 40 % of the brine's weight is salt, in mg/L; 82 % flake holds 0.82 of its weight as salt
			double salt = sg * 1000 * 0.40 * 1000;
			Assert.Equal(salt, row.GetDouble("CaChl2Conc", true).Value, 1e-3);
			Assert.Equal(salt / 0.82, row.GetDouble("CaChl2H2O", true).Value, 1e-3);
			Assert.Equal("", row["LbsSaltWater"]);
		}
	}
}
