using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	public class J06_PictureExport
	{
		// The Save_* actions ask for a file name in a SaveFileDialog, which blocks without a user; they
		// return at once when there is no picture.
		[Fact]
		public void SaveReturnsAtOnceWithoutAPicture()
		{
			DataManager dm = TestData.Open("J06.xml");
			var sand = (Rock)dm.GetObjects("DM_Rocks").GetObject(2);
			Assert.Null(sand.Image);
			sand.Save_Image();
		}
	}
}
