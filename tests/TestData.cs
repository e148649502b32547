using System;
using System.IO;
using Kernel.Data;

namespace DataModel.Tests
{
	/// <summary>Opens data files of tests/data through the host's own start.</summary>
	static class TestData
	{
		public static DataManager Open(params string[] aFiles)
		{
			string dir = Path.Combine(Path.GetDirectoryName(new Uri(typeof(TestData).Assembly.CodeBase).LocalPath), "data");
			return Host.Program.Open(Array.ConvertAll(aFiles, f => Path.Combine(dir, f)));
		}
	}
}
