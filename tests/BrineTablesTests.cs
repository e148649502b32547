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
			double sg = 1.000059 + 0.008220851 * 40 + 2.409702E-05 * 1600 + 8.75209E-07 * 64000 - 1.002201E-08 * 2560000;
			Assert.Equal(sg, row.GetDouble("SpGravity", true).Value, 9);
			Assert.Equal(sg * 998.2272686, row.GetDouble("Density", true).Value, 6);
			Assert.Equal(sg * 400000 / 0.82, row.GetDouble("CaChl2H2O", true).Value, 3);
			Assert.Equal("", row["LbsSaltWater"]);
		}
	}
}
