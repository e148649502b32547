// Part of the small working replacement of the missing CalcLibrary engineering library
// (stand-in, written from its callers in src/).
// Hole cleaning: cuttings slip velocity (drag-law settling of a sphere in a power-law fluid
// fitted to the R100/R3 readings), transport efficiency, annular cuttings concentration and the
// carrying capacity index CCI = K.AV.MW / 400000 (K in cP-equivalent, AV ft/min, MW ppg).
// Units: velocities m/min, mud and cuttings density kg/m3, cuttings size mm, ROP m/h,
// diameters mm, flow rate m3/min, efficiency and concentration in percent.
using System;

namespace CalcLibrary.HoleCleaning
{
	public static class Calculator
	{
		const double Gravity = 9.80665;

		/// <summary>
		/// Terminal settling velocity (m/min) of a cuttings particle of size dsSize (mm) and density
		/// dsDensity (kg/m3) in mud of density mudWeight (kg/m3). The apparent viscosity at the
		/// particle shear rate v/d comes from n, K of the R100 and R3 readings; the drag coefficient
		/// is 24/Re.(1 + 0.15.Re^0.687), 0.44 above Re = 1000.
		/// </summary>
		public static double GetSettlingVelocity(double mudWeight, double r100, double r3, double dsSize, double dsDensity)
		{
			if (mudWeight <= 0 || dsSize <= 0)
				throw new ArgumentException("Mud weight and cuttings size must be greater than zero.");
			if (r100 <= 0)
				throw new ArgumentException("The 100 rpm reading must be greater than zero.");
			double n = r3 > 0 && r100 > r3 ? Math.Log(r100 / r3) / Math.Log(100.0 / 3.0) : 1;
			double k = 0.511 * r100 / Math.Pow(1.703 * 100, n);
			double d = dsSize / 1000, drive = 4 * Gravity * d * (dsDensity - mudWeight) / (3 * mudWeight);
			if (drive <= 0)
				return 0;
			// Cd(Re(v)).v2 grows with v: bisection in log space.
			double lo = 1e-9, hi = 100;
			for (int i = 0; i < 200; i++)
			{
				double v = Math.Sqrt(lo * hi);
				double re = mudWeight * v * d / (k * Math.Pow(v / d, n - 1));
				double cd = re < 1000 ? 24 / re * (1 + 0.15 * Math.Pow(re, 0.687)) : 0.44;
				if (cd * v * v < drive) lo = v; else hi = v;
			}
			return Math.Sqrt(lo * hi) * 60;
		}

		/// <summary>Transport efficiency, % = (annular velocity - slip velocity) / annular velocity, kept in 0..100.</summary>
		public static double TransportEffeciency(double velocity, double slipVelocity)
		{
			if (velocity <= 0)
				return 0;
			return Math.Max(0, Math.Min(100, 100 * (velocity - slipVelocity) / velocity));
		}

		/// <summary>
		/// Cuttings volume % in the annulus: cuttings generated (ROP m/h times hole area, hole
		/// diameter in mm) over cuttings plus the flow rate (m3/min) scaled by transport efficiency (%).
		/// </summary>
		public static double GetCuttingConcentration(double rop, double holeDiameter, double flowRate, double transportEff)
		{
			double cuttings = rop / 60 * Area.Disk(holeDiameter / 1000);
			double carried = flowRate * transportEff / 100;
			return cuttings + carried > 0 ? 100 * cuttings / (cuttings + carried) : 0;
		}

		/// <summary>Carrying capacity index from annular velocity (m/min), mud weight (kg/m3) and R600/R300.</summary>
		public static double GetCCI(double velocity, double mudWeight, double r600, double r300)
		{
			if (r600 <= r300 || r300 <= 0)
				throw new ArgumentException("Dial readings must satisfy 0 < R300 < R600.");
			double n = Math.Log(r600 / r300) / Math.Log(2);
			double k = Math.Pow(511, 1 - n) * r300;
			return k * (velocity / 0.3048) * Converter.Density.kgm3_to_ppg(mudWeight) / 400000;
		}
	}
}
