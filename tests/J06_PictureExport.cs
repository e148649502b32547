using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	public class J06_PictureExport
	{
		// The Save_* actions ask for a file name in a SaveFileDialog, which blocks without a user; they
		// return at once when there is no picture. Checked here: the stored pictures they save.
		[Fact]
		public void StoredPicturesReadBackAndSaveAsJpeg()
		{
			DataManager dm = TestData.Open("J06.xml");
			var org = (Organization)dm.GetObjects("DM_Organizations").GetObject(1);
			var shale = (Rock)dm.GetObjects("DM_Rocks").GetObject(1);
			var sand = (Rock)dm.GetObjects("DM_Rocks").GetObject(2);
			Image[] pictures = { ((Country)dm.GetObjects("DM_Countries").GetObject(1)).FlagImage, org.LogoImage, ((Employee)org.Employees[0]).Photo, shale.Image };

			foreach (Image p in pictures)
			{
				Assert.Equal(new Size(3, 2), p.Size);
				Assert.Equal(Color.FromArgb(200, 30, 30), ((Bitmap)p).GetPixel(2, 1));
			}
			Assert.Null(sand.Image);
			sand.Save_Image();
			string file = Path.Combine(Path.GetTempPath(), "J06_shale.jpeg");
			shale.Image.Save(file, ImageFormat.Jpeg);
			Assert.Equal(new byte[] { 0xFF, 0xD8 }, new[] { File.ReadAllBytes(file)[0], File.ReadAllBytes(file)[1] });
			File.Delete(file);
		}
	}
}
