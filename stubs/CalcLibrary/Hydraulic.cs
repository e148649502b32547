// Part of the small working replacement of the missing CalcLibrary engineering library
// (stand-in, written from its callers in src/).
// Drilling hydraulics in the style of API RP 13D: rheology from rotational-viscometer dial
// readings, Bingham plastic, power-law and Herschel-Bulkley pressure loss in pipes and
// concentric annuli, bit nozzle loss, jet impact force, hydraulic power and
// pressure-to-density conversion.
// Units (data-model storage units): diameters mm, nozzle area mm2, flow rate m3/min, velocity
// m/min (nozzle velocity in m/min as flow rate / area), mud density kg/m3, pressure kPa,
// pressure gradient kPa/m, power kW, force N, PV mPa.s, YP/LSYP/t0 Pa, k Pa.s^n.
using System;

namespace CalcLibrary.Hydraulic
{
	/// <summary>Viscometer dial readings (degrees) at 600, 300, 200, 100, 6 and 3 rpm.</summary>
	public interface IRPMData
	{
		double R600 { get; }
		double R300 { get; }
		double R200 { get; }
		double R100 { get; }
		double R6 { get; }
		double R3 { get; }
	}

	/// <summary>Flow behaviour index n (-) and consistency index k (Pa.s^n).</summary>
	public interface INKFactors
	{
		double n { get; }
		double k { get; }
	}

	/// <summary>Yield-power-law factors: n, k and the yield stress t0 (Pa).</summary>
	public interface INKt0Factors : INKFactors
	{
		double t0 { get; }
	}

	/// <summary>Pressure-loss result for one flow section.</summary>
	public class PLData
	{
		/// <summary>Frictional pressure gradient, kPa/m.</summary>
		public double PLGradient;
		/// <summary>Velocity at the end of laminar flow, m/min.</summary>
		public double CriticalVelocity;
		/// <summary>Generalised Reynolds number at the actual velocity.</summary>
		public double ReinoldsNumber;
		/// <summary>0 laminar, 1 transitional, 2 turbulent.</summary>
		public int FlowType;
	}

	/// <summary>A rheological model that computes pressure losses.</summary>
	public abstract class CustomMethod
	{
		internal const double DialToPa = 0.511;       // 1 dial degree of a standard viscometer, Pa
		internal const double RpmToShearRate = 1.703; // s-1 per rpm

		/// <summary>Yield-power-law description (t0 Pa, n, k Pa.s^n) for a pipe bore or an annulus.</summary>
		internal abstract Factors Fit(IRPMData d, bool annulus);

		/// <summary>The model factors as shown to the user (INKFactors and/or INKt0Factors).</summary>
		public virtual object GetRHFactors(IRPMData mudRheology)
		{
			return Fit(mudRheology, false);
		}

		/// <summary>
		/// Pressure loss of a section with outer diameter od and inner diameter id in mm (id 0 for a
		/// pipe bore), mud weight in kg/m3 and mean velocity in m/min.
		/// </summary>
		public virtual PLData PressureLoss(double od, double id, double mudWeight, IRPMData mudRheology, double velocity)
		{
			bool annulus = id > 0;
			double dh = (od - id) / 1000;
			if (dh <= 0)
				throw new ArgumentException("The hydraulic diameter is not positive.");
			if (mudWeight <= 0)
				throw new ArgumentException("The mud weight must be greater than zero.");
			Factors f = Fit(mudRheology, annulus);
			double re1 = 3470 - 1370 * f.n, re2 = 4270 - 1370 * f.n;
			double v = Math.Abs(velocity) / 60;

			var result = new PLData();
			// Reynolds number grows with velocity: bisection (in log space) for Re = Re1.
			double lo = 1e-6, hi = 1e3;
			for (int i = 0; i < 200; i++)
			{
				double mid = Math.Sqrt(lo * hi);
				if (Reynolds(f, mudWeight, mid, dh, annulus) < re1) lo = mid; else hi = mid;
			}
			result.CriticalVelocity = Math.Sqrt(lo * hi) * 60;
			if (v == 0)
				return result;

			double re = Reynolds(f, mudWeight, v, dh, annulus);
			double fanning;
			if (re <= re1)
				fanning = 16 / re;
			else
			{
				double a = (Math.Log10(f.n) + 3.93) / 50, b = (1.75 - Math.Log10(f.n)) / 7;
				if (re >= re2)
					fanning = a / Math.Pow(re, b);
				else
				{
					double fLam = 16 / re1, fTurb = a / Math.Pow(re2, b);
					fanning = fLam + (fTurb - fLam) * (re - re1) / (re2 - re1);
				}
			}
			result.ReinoldsNumber = re;
			result.FlowType = re <= re1 ? 0 : re >= re2 ? 2 : 1;
			result.PLGradient = 2 * fanning * mudWeight * v * v / dh / 1000;
			return result;
		}

		/// <summary>Wall shear stress (Pa) of a yield-power-law fluid, API RP 13D geometry factors.</summary>
		static double WallStress(Factors f, double v, double dh, bool annulus)
		{
			double shearRate = annulus ? (2 * f.n + 1) / (3 * f.n) * 12 * v / dh : (3 * f.n + 1) / (4 * f.n) * 8 * v / dh;
			double yieldFactor = annulus ? 1.5 : 4.0 / 3.0;
			return Math.Pow(yieldFactor, f.n) * f.t0 + f.k * Math.Pow(shearRate, f.n);
		}

		/// <summary>Generalised Reynolds number 8.rho.v2/tau_w (laminar Fanning factor = 16/Re).</summary>
		static double Reynolds(Factors f, double rho, double v, double dh, bool annulus)
		{
			return 8 * rho * v * v / WallStress(f, v, dh, annulus);
		}

		/// <summary>n and k through two dial readings (degrees) taken at rpmA and rpmB.</summary>
		internal static Factors PowerLaw(double thetaA, double rpmA, double thetaB, double rpmB, double t0)
		{
			if (thetaA <= 0 || thetaB <= 0 || thetaA <= thetaB)
				throw new ArgumentException(string.Format("Dial readings at {0} and {1} rpm must be positive and increase with speed.", rpmB, rpmA));
			double n = Math.Log(thetaA / thetaB) / Math.Log(rpmA / rpmB);
			double k = DialToPa * thetaA / Math.Pow(RpmToShearRate * rpmA, n);
			return new Factors(n, k, t0);
		}

		internal sealed class Factors : INKt0Factors
		{
			public Factors(double n, double k, double t0) { this.n = n; this.k = k; this.t0 = t0; }
			public double n { get; }
			public double k { get; }
			public double t0 { get; }
		}

		/// <summary>Factors of a model without a yield stress: exposes only n and k.</summary>
		sealed class NKFactors : INKFactors
		{
			public NKFactors(double n, double k) { this.n = n; this.k = k; }
			public double n { get; }
			public double k { get; }
		}

		/// <summary>Bingham plastic: PV = R600 - R300, YP = 2.R300 - R600 (n = 1, k = PV, t0 = YP).</summary>
		internal sealed class Bingham : CustomMethod
		{
			internal override Factors Fit(IRPMData d, bool annulus)
			{
				if (d.R600 <= d.R300 || d.R300 <= 0)
					throw new ArgumentException("Dial readings must satisfy 0 < R300 < R600.");
				return new Factors(1, (d.R600 - d.R300) / 1000, Math.Max(0, DialToPa * (2 * d.R300 - d.R600)));
			}
		}

		/// <summary>Power law: n, k from R600/R300 in pipes and from R100/R3 in annuli (API RP 13D).</summary>
		internal sealed class PowerLawModel : CustomMethod
		{
			internal override Factors Fit(IRPMData d, bool annulus)
			{
				if (annulus && d.R3 > 0 && d.R100 > d.R3)
					return PowerLaw(d.R100, 100, d.R3, 3, 0);
				return PowerLaw(d.R600, 600, d.R300, 300, 0);
			}

			public override object GetRHFactors(IRPMData mudRheology)
			{
				Factors f = Fit(mudRheology, false);
				return new NKFactors(f.n, f.k);
			}
		}

		/// <summary>Herschel-Bulkley: t0 from the low-shear yield point 2.R3 - R6, n and k from R600/R300 less t0.</summary>
		internal sealed class HerschelBulkley : CustomMethod
		{
			internal override Factors Fit(IRPMData d, bool annulus)
			{
				double tau0 = Math.Max(0, Math.Min(2 * d.R3 - d.R6, d.R3));
				if (d.R300 - tau0 <= 0)
					tau0 = 0;
				return PowerLaw(d.R600 - tau0, 600, d.R300 - tau0, 300, DialToPa * tau0);
			}
		}
	}

	/// <summary>Hydraulic calculations used by checkpoints and mud rheology.</summary>
	public static class Calculator
	{
		const double Gravity = 9.80665;
		const double NozzleCd = 0.95; // nozzle discharge coefficient

		/// <summary>
		/// The calculation method for a rheological model name ("Bingham", "Bingham Plastic", "BP",
		/// "Power Law", "PL", "API", "Herschel-Bulkley", "HB", "Yield Power Law", "YPL"; case and
		/// punctuation ignored); null for an unknown name.
		/// </summary>
		public static CustomMethod GetMethod(string model)
		{
			string m = string.Concat(Array.FindAll((model ?? string.Empty).ToLowerInvariant().ToCharArray(), char.IsLetter));
			if (m.Contains("bingham") || m == "bp")
				return new CustomMethod.Bingham();
			if (m.Contains("herschel") || m.Contains("yield") || m == "hb" || m == "ypl")
				return new CustomMethod.HerschelBulkley();
			if (m.Contains("power") || m == "pl" || m.StartsWith("api"))
				return new CustomMethod.PowerLawModel();
			return null;
		}

		/// <summary>Mean velocity = flow rate / area (m3/min over m2 gives m/min).</summary>
		public static double GetVelocity(double flowRate, double area)
		{
			if (area <= 0)
				throw new ArgumentException("The flow area must be greater than zero.");
			return flowRate / area;
		}

		/// <summary>Hydraulic power in kW from flow rate in m3/min and pressure in kPa.</summary>
		public static double GetHydraulicPower(double flowRate, double pressure)
		{
			return pressure * flowRate / 60;
		}

		/// <summary>Density (kg/m3) whose hydrostatic head over tvd (m) equals the pressure (Pa).</summary>
		public static double PressureToDensity(double pressure, double tvd)
		{
			return tvd > 0 ? pressure / (Gravity * tvd) : 0;
		}

		public static class Bit
		{
			/// <summary>Nozzle velocity in m/s for a flow rate in m3/min and TFA in mm2.</summary>
			internal static double JetVelocity(double flowRate, double tfa)
			{
				return GetVelocity(flowRate / 60, tfa / 1e6);
			}

			/// <summary>Bit pressure loss in kPa: rho.v2 / (2.Cd2), TFA in mm2, flow m3/min, mud kg/m3.</summary>
			public static double PressureLoss(double tfa, double flowRate, double mudWeight)
			{
				double v = JetVelocity(flowRate, tfa);
				return mudWeight * v * v / (2 * NozzleCd * NozzleCd) / 1000;
			}

			/// <summary>Jet impact force in N: rho.Q.v (flow m3/min, mud kg/m3, TFA mm2).</summary>
			public static double JetImpactForce(double flowRate, double mudWeight, double tfa)
			{
				return mudWeight * flowRate / 60 * JetVelocity(flowRate, tfa);
			}
		}

		/// <summary>API rheology from dial readings: PV in mPa.s, YP and LSYP in Pa (lbf/100ft2 x 0.4788).</summary>
		public static class Rheology
		{
			const double Lbf100ft2 = 0.47880259; // Pa

			public static double GetPV(IRPMData d) { return d.R600 - d.R300; }

			public static double GetYP(IRPMData d) { return (2 * d.R300 - d.R600) * Lbf100ft2; }

			public static double GetLSYP(IRPMData d) { return (2 * d.R3 - d.R6) * Lbf100ft2; }
		}
	}
}
