// Part of the small working replacement of the missing CalcLibrary engineering library
// (stand-in, written from its callers in src/).
// Directional survey by the minimum-curvature method. Stations are ISurvey objects (measured
// depth in m, inclination and azimuth in degrees) in any order. Above the first station and
// below the last one the well is taken as straight along that station's direction; with no
// station at all it is vertical.
using System;
using System.Collections;
using System.Collections.Generic;

namespace CalcLibrary.WellSurvey
{
	/// <summary>A survey station: measured depth, inclination (Angle) and azimuth, in degrees.</summary>
	public interface ISurvey
	{
		double Depth { get; }
		double Angle { get; set; }
		double Azimuth { get; set; }
	}

	public class Survey : ISurvey
	{
		public double Depth { get; set; }
		public double Angle { get; set; }
		public double Azimuth { get; set; }
	}

	public static class Calculator
	{
		const double Rad = Math.PI / 180;

		/// <summary>TVD difference between measured depths topMD and topMD + depth (both m).</summary>
		public static double VerticalDisplacement(IList surveys, double topMD, double depth)
		{
			List<ISurvey> st = Stations(surveys);
			return Tvd(st, topMD + depth) - Tvd(st, topMD);
		}

		/// <summary>Sets Angle and Azimuth of s to the values on the well path at s.Depth.</summary>
		public static void CalcIntermediatePoint(IList surveys, Survey s)
		{
			List<ISurvey> st = Stations(surveys);
			double[] t = Direction(st, s.Depth);
			s.Angle = Math.Acos(Math.Max(-1, Math.Min(1, t[2]))) / Rad;
			double az = Math.Atan2(t[1], t[0]) / Rad;
			s.Azimuth = s.Angle < 1e-9 && st.Count > 0 ? Nearest(st, s.Depth).Azimuth : (az < 0 ? az + 360 : az);
		}

		static List<ISurvey> Stations(IList surveys)
		{
			var list = new List<ISurvey>();
			if (surveys != null)
				foreach (object o in surveys)
					if (o is ISurvey)
						list.Add((ISurvey)o);
			list.Sort((a, b) => a.Depth.CompareTo(b.Depth));
			return list;
		}

		static ISurvey Nearest(List<ISurvey> st, double md)
		{
			int i = 0;
			while (i < st.Count - 1 && st[i + 1].Depth <= md) i++;
			return st[i];
		}

		/// <summary>Unit tangent (north, east, down) for inclination and azimuth in degrees.</summary>
		static double[] Unit(double inc, double az)
		{
			return new[] { Math.Sin(inc * Rad) * Math.Cos(az * Rad), Math.Sin(inc * Rad) * Math.Sin(az * Rad), Math.Cos(inc * Rad) };
		}

		static double Dogleg(double[] a, double[] b)
		{
			return Math.Acos(Math.Max(-1, Math.Min(1, a[0] * b[0] + a[1] * b[1] + a[2] * b[2])));
		}

		/// <summary>Tangent at md: on the circular arc between the enclosing stations, constant outside them.</summary>
		static double[] Direction(List<ISurvey> st, double md)
		{
			if (st.Count == 0)
				return new double[] { 0, 0, 1 };
			if (md <= st[0].Depth)
				return Unit(st[0].Angle, st[0].Azimuth);
			for (int i = 0; i < st.Count - 1; i++)
			{
				ISurvey a = st[i], b = st[i + 1];
				if (md > b.Depth || b.Depth <= a.Depth)
					continue;
				double[] t1 = Unit(a.Angle, a.Azimuth), t2 = Unit(b.Angle, b.Azimuth);
				double beta = Dogleg(t1, t2), frac = (md - a.Depth) / (b.Depth - a.Depth);
				if (beta < 1e-9)
					return t1;
				double w1 = Math.Sin((1 - frac) * beta) / Math.Sin(beta), w2 = Math.Sin(frac * beta) / Math.Sin(beta);
				return new[] { w1 * t1[0] + w2 * t2[0], w1 * t1[1] + w2 * t2[1], w1 * t1[2] + w2 * t2[2] };
			}
			ISurvey last = st[st.Count - 1];
			return Unit(last.Angle, last.Azimuth);
		}

		/// <summary>Minimum-curvature TVD increment between two points of given MD and tangent.</summary>
		static double Step(double md1, double[] t1, double md2, double[] t2)
		{
			double beta = Dogleg(t1, t2);
			double rf = beta < 1e-9 ? 1 : 2 / beta * Math.Tan(beta / 2);
			return (md2 - md1) / 2 * (t1[2] + t2[2]) * rf;
		}

		/// <summary>TVD at md relative to the first station (or to MD 0 with no stations).</summary>
		static double Tvd(List<ISurvey> st, double md)
		{
			if (st.Count == 0)
				return md;
			double start = st[0].Depth, tvd = 0;
			double[] t0 = Unit(st[0].Angle, st[0].Azimuth);
			if (md <= start)
				return (md - start) * t0[2];
			double prevMd = start;
			double[] prevT = t0;
			for (int i = 1; i < st.Count && st[i].Depth < md; i++)
			{
				double[] t = Unit(st[i].Angle, st[i].Azimuth);
				tvd += Step(prevMd, prevT, st[i].Depth, t);
				prevMd = st[i].Depth;
				prevT = t;
			}
			return tvd + Step(prevMd, prevT, md, Direction(st, md));
		}
	}
}
