// Part of the small working replacement of the missing CalcLibrary engineering library
// (stand-in, written from its callers in src/).
// Oilfield <-> SI unit conversions from the exact definitions of the units:
// 1 lb = 0.45359237 kg, 1 US gal = 3.785411784 L, 1 bbl = 42 gal, 1 ft = 0.3048 m,
// 1 psi = 6.894757293168 kPa.

namespace CalcLibrary
{
	/// <summary>Unit conversions used by the data model (density, mass, volume, length, pressure).</summary>
	public static class Converter
	{
		internal const double Pound = 0.45359237;            // kg
		internal const double Gallon = 0.003785411784;       // m3
		internal const double Barrel = 42 * Gallon;          // m3 (0.158987294928)
		internal const double PpgInKgm3 = Pound / Gallon;    // 119.826427...
		internal const double PpbInKgm3 = Pound / Barrel;    // 2.853010...

		public static class Density
		{
			/// <summary>kg/m3 to pounds per US gallon.</summary>
			public static double kgm3_to_ppg(double value) { return value / PpgInKgm3; }

			/// <summary>Pounds per US gallon to kg/m3.</summary>
			public static double ppg_to_kgm3(double value) { return value * PpgInKgm3; }

			/// <summary>kg/m3 to pounds per barrel (concentration).</summary>
			public static double kgm3_to_ppb(double value) { return value / PpbInKgm3; }

			/// <summary>Pounds per barrel (concentration) to kg/m3.</summary>
			public static double ppb_to_kgm3(double value) { return value * PpbInKgm3; }
		}

		public static class Mass
		{
			public static double lb_to_kg(double value) { return value * Pound; }
		}

		public static class Volume
		{
			public static double bbl_to_m3(double value) { return value * Barrel; }

			public static double m3_to_bbl(double value) { return value / Barrel; }
		}

		public static class Length
		{
			public static double ft_to_m(double value) { return value * 0.3048; }
		}

		public static class Pressure
		{
			public static double psi_to_kPa(double value) { return value * 6.894757293168; }
		}
	}
}
