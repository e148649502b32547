using System.Text;
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	public class J05_ProductBulletin
	{
		// Load_Bulletin needs an OpenFileDialog and Show_Bulletin a viewer (a MessageBox on failure):
		// both block without a user, so only the stored file they work on is checked.
		[Fact]
		public void BulletinIsTheStoredFile()
		{
			DataManager dm = TestData.Open("J05.xml");
			var withFile = (Product)dm.GetObjects("DM_Products").GetObject(1);
			var without = (Product)dm.GetObjects("DM_Products").GetObject(2);

			Assert.Equal("%PDF-1.4\n%%EOF\n", Encoding.ASCII.GetString(withFile.Bulletin.Content));
			Assert.Null(without.Bulletin.Content);
		}
	}
}
