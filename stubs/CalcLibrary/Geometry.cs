// Part of the small working replacement of the missing CalcLibrary engineering library
// (stand-in, written from its callers in src/).
// Plain geometry: cylinder volumes, disk areas, annular velocity/flow rate and mud-pump output.
// Conventions follow the callers: diameters handed to Volume/Area are already in metres (the
// callers divide mm by 1000); AnnularSection takes diameters in mm and flow rates in m3/min.
using System;

namespace CalcLibrary
{
	/// <summary>Volumes of cylinders and cylindrical annuli (same length unit in, cube of it out).</summary>
	public static class Volume
	{
		/// <summary>Annular volume between outer diameter od and inner diameter id over length.</summary>
		public static double Cilinder(double od, double id, double length)
		{
			return Math.PI / 4 * (od * od - id * id) * length;
		}

		/// <summary>Full-bore volume of diameter d over length.</summary>
		public static double Cilinder(double d, double length)
		{
			return Math.PI / 4 * d * d * length;
		}
	}

	/// <summary>Areas of plane figures.</summary>
	public static class Area
	{
		/// <summary>Area of a disk of diameter d (square of the diameter unit).</summary>
		public static double Disk(double d)
		{
			return Math.PI / 4 * d * d;
		}
	}

	/// <summary>Mean velocity and flow rate in a pipe bore or a concentric annulus.</summary>
	public static class AnnularSection
	{
		/// <summary>Flow area in m2 from outer and inner diameters in mm (id = 0 for a pipe bore).</summary>
		internal static double FlowArea(double od, double id)
		{
			double area = Area.Disk(od / 1000) - Area.Disk(id / 1000);
			if (area <= 0)
				throw new ArgumentException("The flow area is not positive: the outer diameter must be greater than the inner one.");
			return area;
		}

		/// <summary>Mean velocity in m/min for diameters in mm and a flow rate in m3/min.</summary>
		public static double Velocity(double od, double id, double flowRate)
		{
			return flowRate / FlowArea(od, id);
		}

		/// <summary>Flow rate in m3/min that gives the velocity (m/min) in the section (diameters in mm).</summary>
		public static double FlowRate(double od, double id, double velocity)
		{
			return velocity * FlowArea(od, id);
		}
	}

	public enum PumpType { Duplex, Triplex }

	public enum PumpAction { Single, Double }

	/// <summary>Reciprocating mud-pump displacement.</summary>
	public static class Pump
	{
		/// <summary>
		/// Displacement per stroke in m3 for liner, stroke length and rod diameter in m. A duplex
		/// has two cylinders, a triplex three; a double-acting cylinder also displaces on the
		/// return stroke, less the rod area. Efficiency is a fraction, or a percentage when above 1.
		/// </summary>
		public static double VolumePerStroke(double liner, double stroke, double rod, PumpType pumpType, PumpAction pumpAction, double efficiency)
		{
			int cylinders = pumpType == PumpType.Duplex ? 2 : 3;
			double area = Area.Disk(liner);
			if (pumpAction == PumpAction.Double)
				area += Area.Disk(liner) - Area.Disk(rod);
			double e = efficiency > 1 ? efficiency / 100 : efficiency;
			return cylinders * area * stroke * e;
		}

		/// <summary>Pump output: volume per stroke times strokes per minute (m3 and spm give m3/min).</summary>
		public static double PumpOutPut(double volumePerStroke, double rate)
		{
			return volumePerStroke * rate;
		}
	}
}
