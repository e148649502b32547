// Stand-in for the Kernel host framework (not available): measures, measure units, domains and
// unit systems. They are ordinary objects of the reference data (entities Measure, MeasureUnit,
// Domain, UnitSystem and UnitSystemItem of the metadata). A measure unit converts to its
// measure's base unit by base = value * Factor + Offset. A domain names the unit its source
// values are stored in; a unit system names the unit it shows a domain in (else the source unit).
using System;
using System.Globalization;

namespace Kernel.Data
{
	[RealisationOf("Measure")]
	public class Measure : DMObject
	{
		public Measure(DMObjectList aList) : base(aList) { }
		public DMObjectList MeasureUnits { get { return Childs("Measure_MeasureUnits"); } }
	}

	[RealisationOf("MeasureUnit")]
	public class MeasureUnit : DMObject
	{
		public MeasureUnit(DMObjectList aList) : base(aList) { }

		public string Abbreviaty { get { return GetAsString("Abbreviaty"); } }
		double Factor { get { return GetDouble("Factor", true) ?? 1.0; } }
		double Offset { get { return GetDouble("Offset", true) ?? 0.0; } }

		public double ToBase(double aValue) { return aValue * Factor + Offset; }
		public object FromBase(double aValue) { return (aValue - Offset) / Factor; }
		public override string ToString() { return Abbreviaty; }
	}

	[RealisationOf("Domain")]
	public class Domain : DMObject
	{
		public Domain(DMObjectList aList) : base(aList) { }

		/// <summary>The unit that source values of this domain are in.</summary>
		public MeasureUnit SourceUnit { get { return GetLink("Domain_MeasureUnit").Object as MeasureUnit; } }

		/// <summary>The description of this domain, as attributes name it.</summary>
		public Description.Domain _Domain { get { return DataManager.GetDescriptionDomain(ID); } }
	}

	[RealisationOf("UnitSystem")]
	public class UnitSystem : DMObject
	{
		public UnitSystem(DMObjectList aList) : base(aList) { }

		/// <summary>The unit this system shows a domain in; null means the base unit.</summary>
		public MeasureUnit GetMeasureUnit(long aDomain)
		{
			foreach (DMObject item in Childs("UnitSystem_Items"))
			{
				Domain d = item.GetLink("UnitSystemItem_Domain").Object as Domain;
				if (d != null && d.ID == aDomain)
					return item.GetLink("UnitSystemItem_MeasureUnit").Object as MeasureUnit;
			}
			return null;
		}

		/// <summary>A source value of the domain in this system's unit.</summary>
		public double GetValueInUS(long aDomain, double aValue)
		{
			MeasureUnit mu = GetMeasureUnit(aDomain);
			MeasureUnit source = DataManager.GetSourceUnit(aDomain);
			return mu == null || source == null ? aValue : (double)mu.FromBase(source.ToBase(aValue));
		}

		/// <summary>A value in this system's unit of the domain as a source value.</summary>
		public double GetValueFromUS(long aDomain, double aValue)
		{
			MeasureUnit mu = GetMeasureUnit(aDomain);
			MeasureUnit source = DataManager.GetSourceUnit(aDomain);
			return mu == null || source == null ? aValue : (double)source.FromBase(mu.ToBase(aValue));
		}

		public static object GetValueInUS(UnitSystem aUnitSystem, long aDomain, object aValue)
		{
			if (aValue == null || aUnitSystem == null || !DMObject.IsNumber(aValue))
				return aValue;
			return aUnitSystem.GetValueInUS(aDomain, Convert.ToDouble(aValue, CultureInfo.InvariantCulture));
		}
	}
}
