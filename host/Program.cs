// The start: does what the host framework does at start-up and no more. It creates the
// DataManager from the metadata shipped with DataModel.dll, binds the codes to DataModel.dll's
// classes, loads the reference data and the user's data files, and shows the objects.
//
//   Host.exe [--list CODE]... [--call LIST:ID:Method]... [--import LIST:ID file]... data-file...
//
// --list shows only the named top-level lists; --call runs an action method of the object with
// that ID in that top-level list; --import imports the objects of the file's list LIST into that
// object's child lists, as the host's import does, and prints what matched what.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Kernel.Data;
using Kernel.Data.Exchange;
using Kernel.Description;
using Attribute = Kernel.Description.Attribute;

namespace Host
{
	public static class Program
	{
		/// <summary>The data manager as the host makes it, with the given data files loaded.</summary>
		public static DataManager Open(params string[] aDataFiles)
		{
			var model = typeof(DataModel.DMObjectEx).Assembly;
			string dir = Path.GetDirectoryName(new Uri(model.CodeBase).LocalPath);
			var dm = new DataManager(Path.Combine(dir, "DataModel.Metadata.xml"));
			dm.Bind(model);
			dm.LoadData(Path.Combine(dir, "ReferenceData.xml"));
			foreach (string f in aDataFiles)
				dm.LoadData(f);
			return dm;
		}

		public static int Main(string[] args)
		{
			var lists = new List<string>();
			var calls = new List<string>();
			var imports = new List<string[]>();
			var files = new List<string>();
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--list" && i + 1 < args.Length)
					lists.Add(args[++i]);
				else if (args[i] == "--call" && i + 1 < args.Length)
					calls.Add(args[++i]);
				else if (args[i] == "--import" && i + 2 < args.Length)
					imports.Add(new[] { args[++i], args[++i] });
				else
					files.Add(args[i]);
			}
			DataManager dm;
			try
			{
				dm = Open(files.ToArray());
				foreach (string[] import in imports)
					Import(dm, import[0], import[1]);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("Cannot start: " + e.Message);
				return 1;
			}
			foreach (string call in calls)
				Call(dm, call);
			foreach (RelationShip rs in dm.DataModel.Lists)
				if (lists.Count == 0 || lists.Contains(rs.Code))
					ShowList(dm.GetObjects(rs.Code), rs.Code, "");
			return 0;
		}

		/// <summary>Imports the objects of aFile's list LIST into the child lists of the object aTarget (LIST:ID) names, and prints what matched what.</summary>
		public static Import Import(DataManager aDM, string aTarget, string aFile)
		{
			string[] p = aTarget.Split(':');
			DMObject target = aDM.GetObjects(p[0]).GetObject(long.Parse(p[1]));
			if (target == null)
				throw new KeyNotFoundException("import " + aTarget + ": no such object");
			var import = new Import();
			foreach (DMObject o in Open(aFile).GetObjects(p[0]))
				import.Run(o, target);
			foreach (DMObject o in import.Imported)
			{
				DMObject e = import.GetMatchedObject(o);
				Console.WriteLine("import " + o.Descriptor.Code + " #" + o.ID + " " + o + (e.Status == eObjectStatus.New ? " -> new #" : " -> #") + e.ID + " " + e);
			}
			return import;
		}

		static void Call(DataManager aDM, string aCall)
		{
			string[] p = aCall.Split(':');
			DMObject o = p.Length == 3 ? aDM.GetObjects(p[0]).GetObject(long.Parse(p[1])) : null;
			if (o == null)
			{
				Console.WriteLine("call " + aCall + ": no such object");
				return;
			}
			try
			{
				object r = o.GetType().GetMethod(p[2], Type.EmptyTypes).Invoke(o, null);
				Console.WriteLine("call " + aCall + ": done" + (r == null ? "" : " -> " + r));
			}
			catch (Exception e)
			{
				Console.WriteLine("call " + aCall + ": " + (e.InnerException ?? e).Message);
			}
		}

		static void ShowList(DMObjectList aList, string aCode, string aIndent)
		{
			Console.WriteLine(aIndent + "== " + aCode + " (" + aList.Count + ")");
			var calc = aList as DMCalcObjectList;
			if (calc != null && calc.Exception != null)
				Console.WriteLine(aIndent + "   error: " + (calc.Exception.InnerException ?? calc.Exception).Message);
			foreach (DMObject o in aList)
				ShowObject(o, aIndent + "  ");
		}

		static void ShowObject(DMObject aObject, string aIndent)
		{
			Console.WriteLine(aIndent + aObject.Descriptor.Code + " #" + aObject.ID);
			foreach (Attribute a in aObject.Descriptor.Attributes)
			{
				string error = aObject[a.Code];
				string text;
				if (error != "")
					text = "error: " + error;
				else
				{
					object v = aObject.GetValue(a, false);
					text = v == null ? "(none)" : v is byte[] ? "(" + ((byte[])v).Length + " bytes)" : Format(v);
					// a number is shown in the unit of the object's domain for the attribute, as GetValue converted it
					Kernel.Description.Domain d = v is double || v is int || v is long || v is byte ? aObject.GetDomain(a) : null;
					string mu = d == null ? "" : aObject.DataManager.GetMUAbreviation(d.ID);
					if (mu != "")
						text += " " + mu;
				}
				Console.WriteLine(aIndent + "  " + a.Code + (a.Calculated ? " := " : " = ") + text);
			}
			foreach (RelationShip rs in aObject.Descriptor.AllRelationShips())
			{
				if (rs.IsLink)
				{
					string text;
					try
					{
						DMObject t = aObject.GetLink(rs).Object;
						text = t == null ? "(none)" : t.Descriptor.Code + " #" + t.ID + " " + t;
					}
					catch (Exception e)
					{
						text = "error: " + e.Message;
					}
					Console.WriteLine(aIndent + "  " + rs.Code + " -> " + text);
				}
				else
					ShowList(aObject.Childs(rs.Code), rs.Code, aIndent + "  ");
			}
			foreach (string message in BusinessRuleChecker.GetFailing(aObject))
				Console.WriteLine(aIndent + "  ! " + message);
		}

		static string Format(object v)
		{
			if (v is double)
				return ((double)v).ToString("0.######", System.Globalization.CultureInfo.InvariantCulture);
			return v is IFormattable ? ((IFormattable)v).ToString(null, System.Globalization.CultureInfo.InvariantCulture) : v.ToString();
		}
	}
}
