// Stand-in for the Kernel host framework (not available): the value of a file attribute. The
// file's bytes are the attribute's stored value; opening writes them to a temporary file and
// hands it to the system's viewer (the desktop's opener, xdg-open, on Linux).
using System.Diagnostics;
using System.IO;
using Kernel.Description;

namespace Kernel.Data
{
	public class FileData
	{
		readonly DMObject fOwner;
		readonly Attribute fAttribute;

		internal FileData(DMObject aOwner, Attribute aAttribute, byte[] aContent)
		{
			fOwner = aOwner;
			fAttribute = aAttribute;
			Content = aContent;
		}

		public byte[] Content { get; }

		public void UploadFile(string aPath)
		{
			fOwner.SetValue(fAttribute.Code, File.ReadAllBytes(aPath), true);
		}

		public void OpenFile()
		{
			if (Content == null)
				throw new FileNotFoundException(fAttribute.Name + " holds no file");
			string path = Path.Combine(Path.GetTempPath(), fOwner.Descriptor.Code + "_" + fOwner.ID + "_" + fAttribute.Code + ".pdf");
			File.WriteAllBytes(path, Content);
			if (System.Environment.OSVersion.Platform != System.PlatformID.Unix)
			{
				Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
				return;
			}
			// Mono's shell execute refuses a file that is not a program: the desktop's opener opens it
			try
			{
				Process.Start(new ProcessStartInfo("xdg-open", "\"" + path + "\"") { UseShellExecute = false });
			}
			catch (System.ComponentModel.Win32Exception)
			{
				throw new FileNotFoundException("No program to open " + path + " is installed (xdg-open was not found)");
			}
		}

		public override string ToString() { return Content == null ? "(no file)" : "(" + Content.Length + " bytes)"; }
	}
}
