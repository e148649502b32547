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
			return Host.Program.Open(Array.ConvertAll(aFiles, File));
		}

		/// <summary>The path of a data file of tests/data.</summary>
		public static string File(string aName)
		{
			return Path.Combine(Path.GetDirectoryName(new Uri(typeof(TestData).Assembly.CodeBase).LocalPath), "data", aName);
		}
	}
}
