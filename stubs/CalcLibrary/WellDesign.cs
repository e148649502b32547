// Part of the small working replacement of the missing CalcLibrary engineering library
// (stand-in, written from its callers in src/).
// Well-construction geometry. Details are the elements in the order they were added (hole runs,
// casing/riser/BOP sections, cement); FillIntervals replays them per depth slice and gives the
// bore from the top down: the innermost conduit (casing, riser, BOP) where there is one,
// otherwise the drilled hole. Cement fills the bore until a later run drills it out or a conduit
// is set through it; the intervals stop at the first cemented or empty depth. Depths in m,
// diameters in mm (as the callers store them). Where cement filled a hole, the runs after it set
// the hole size (a sidetrack's smaller bit through a plug in a larger hole).
using System;
using System.Collections;
using System.Collections.Generic;

namespace CalcLibrary.WellDesign
{
	/// <summary>
	/// Kind of a detail or interval; stored by the data model as a byte (hole-section and
	/// annular-section types): 0 open hole (washout applies), 4 riser (booster flow applies).
	/// </summary>
	public enum WCDetailType : byte
	{
		OpenHole = 0,
		Casing = 1,
		OpenHoleBelowCasing = 2,
		Pipe = 3,
		Riser = 4,
		BOP = 5,
		Cement = 6,
	}

	/// <summary>One element or interval: depths Top..Bottom, outer and inner diameters, a caller tag.</summary>
	public class WCDetail
	{
		public double Top;
		public double Bottom;
		public double OD;
		public double ID;
		public object Tag;
		public WCDetailType DetailType;

		public WCDetail(double top, double bottom, double od, double id, object tag, WCDetailType type)
		{
			Top = top;
			Bottom = bottom;
			OD = od;
			ID = id;
			Tag = tag;
			DetailType = type;
		}
	}

	public class WellConstruction
	{
		/// <summary>The elements added, in order.</summary>
		public List<WCDetail> Details { get; } = new List<WCDetail>();

		/// <summary>Resulting bore intervals from the top down (built by FillIntervals).</summary>
		public List<WCDetail> Intervals { get; } = new List<WCDetail>();

		void Add(double top, double bottom, double od, double id, object tag, WCDetailType type)
		{
			if (bottom > top)
				Details.Add(new WCDetail(top, bottom, od, id, tag, type));
		}

		/// <summary>A hole drilled (or passed through) by a bit of the given diameter.</summary>
		public void AddRun(double top, double bottom, double diameter, object tag = null)
		{
			Add(top, bottom, diameter, diameter, tag, WCDetailType.OpenHole);
		}

		public void AddCasingSection(double top, double bottom, double od, double id, object tag = null)
		{
			Add(top, bottom, od, id, tag, WCDetailType.Casing);
		}

		public void AddRiser(double top, double bottom, double od, double id, object tag = null)
		{
			Add(top, bottom, od, id, tag, WCDetailType.Riser);
		}

		public void AddBOPStack(double top, double bottom, double od, double id, object tag = null)
		{
			Add(top, bottom, od, id, tag, WCDetailType.BOP);
		}

		/// <summary>Cement filling the bore between the depths.</summary>
		public void AddCement(double top, double bottom)
		{
			Add(top, bottom, 0, 0, null, WCDetailType.Cement);
		}

		/// <summary>Rebuilds Intervals from Details.</summary>
		public void FillIntervals()
		{
			Intervals.Clear();
			var depths = new List<double>();
			foreach (WCDetail d in Details)
			{
				depths.Add(d.Top);
				depths.Add(d.Bottom);
			}
			depths.Sort();
			for (int i = 0; i + 1 < depths.Count; i++)
			{
				double top = depths[i], bottom = depths[i + 1];
				if (bottom - top < 1e-9)
					continue;
				WCDetail hole = null, conduit = null;
				bool cemented = false;
				foreach (WCDetail d in Details)
				{
					if (d.Top > top || d.Bottom < bottom)
						continue;
					switch (d.DetailType)
					{
						case WCDetailType.Cement:
							cemented = true;
							hole = null;
							break;
						case WCDetailType.OpenHole:
						case WCDetailType.OpenHoleBelowCasing:
							cemented = false;
							if (hole == null || d.ID > hole.ID)
								hole = d;
							break;
						default:
							cemented = false;
							if (conduit == null || d.ID < conduit.ID)
								conduit = d;
							break;
					}
				}
				WCDetail bore = conduit ?? hole;
				if (cemented || bore == null || bore.ID <= 0)
				{
					if (Intervals.Count > 0) break;
					continue;
				}
				WCDetailType type = conduit != null ? conduit.DetailType : WCDetailType.OpenHole;
				Intervals.Add(new WCDetail(top, bottom, bore.OD, bore.ID, bore.Tag, type));
			}
			// Open hole of the deepest hole size (up to the first conduit or size change going
			// up) is the current open hole; open hole above it was left by earlier runs.
			bool current = true;
			double size = -1;
			for (int i = Intervals.Count - 1; i >= 0; i--)
			{
				WCDetail s = Intervals[i];
				if (s.DetailType != WCDetailType.OpenHole)
					current = false;
				else if (current && (size < 0 || s.ID == size))
					size = s.ID;
				else
				{
					current = false;
					s.DetailType = WCDetailType.OpenHoleBelowCasing;
				}
			}
			Merge(Intervals);
		}

		/// <summary>Bottom of the deepest interval reachable from the top (0 when there is none).</summary>
		public double GetDepth()
		{
			FillIntervals();
			return Intervals.Count > 0 ? Intervals[Intervals.Count - 1].Bottom : 0;
		}

		/// <summary>
		/// Annular intervals between hole sections (WCDetail, bore = ID) and pipe sections (WCDetail,
		/// outer diameter = OD), from the top of the first hole section down to the deepest pipe.
		/// Each result has OD = hole bore, ID = pipe OD (0 where no pipe) and the hole section's type.
		/// </summary>
		public static List<WCDetail> BuildAnnulars(ArrayList holeSections, ArrayList pipesSections)
		{
			var result = new List<WCDetail>();
			var holes = new List<WCDetail>();
			var pipes = new List<WCDetail>();
			foreach (object o in holeSections) if (o is WCDetail) holes.Add((WCDetail)o);
			foreach (object o in pipesSections) if (o is WCDetail) pipes.Add((WCDetail)o);
			if (holes.Count == 0 || pipes.Count == 0)
				return result;
			holes.Sort((a, b) => a.Top.CompareTo(b.Top));
			double start = holes[0].Top, end = double.MinValue;
			foreach (WCDetail p in pipes) end = Math.Max(end, p.Bottom);
			var depths = new List<double> { start };
			foreach (WCDetail d in holes) { depths.Add(d.Top); depths.Add(d.Bottom); }
			foreach (WCDetail d in pipes) { depths.Add(d.Top); depths.Add(d.Bottom); }
			depths.Sort();
			for (int i = 0; i + 1 < depths.Count; i++)
			{
				double top = Math.Max(depths[i], start), bottom = Math.Min(depths[i + 1], end);
				if (bottom - top < 1e-9)
					continue;
				WCDetail hole = holes.Find(h => h.Top <= top && h.Bottom >= bottom);
				if (hole == null)
					break;
				WCDetail pipe = pipes.Find(p => p.Top <= top && p.Bottom >= bottom);
				result.Add(new WCDetail(top, bottom, hole.ID, pipe != null ? pipe.OD : 0, hole.Tag, hole.DetailType));
			}
			Merge(result);
			return result;
		}

		/// <summary>Joins neighbours with the same type, diameters and tag.</summary>
		static void Merge(List<WCDetail> list)
		{
			for (int i = list.Count - 1; i > 0; i--)
			{
				WCDetail a = list[i - 1], b = list[i];
				if (a.DetailType == b.DetailType && a.OD == b.OD && a.ID == b.ID && Equals(a.Tag, b.Tag) && Math.Abs(a.Bottom - b.Top) < 1e-9)
				{
					a.Bottom = b.Bottom;
					list.RemoveAt(i);
				}
			}
		}
	}
}
