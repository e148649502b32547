/*
 * Stores a section's type code, diameter and length, and computes its volume as a cylinder; Add
 * creates one in a given list and fills it.
 */
using System.ComponentModel;
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel
{
	/// <summary>
	/// Description of SurfaceSection.
	/// </summary>
	[RealisationOf("SurfaceSection")]
	public class SurfaceSection: DMObject
	{
		public double sDiameter
		{
			get { return GetDouble("Diameter").Value; }
			set { SetValue("Diameter", value, true); }
		}
		
		public double sLength
		{
			get { return GetDouble("Length").Value; }
			set { SetValue("Length", value, true); }
		}
		
		public byte SEType
		{
			get { return GetByte("SEType", false).Value; }
			set { SetValue("SEType", value); }
		}

		public static SurfaceSection Add(DMObjectList aList, byte aSEType, double aDiameter, double aLength)
		{
			// Relies on the list creating a SurfaceSection; otherwise the as-cast yields null and
			// the first assignment throws.
			SurfaceSection s = aList.New() as SurfaceSection;
			s.SEType = aSEType;
			s.sDiameter = aDiameter;
			s.sLength = aLength;
			return s;
		}
		
		public object GetVolume()
		{
			// Diameter is divided by 1000 before the call while length passes unchanged, e.g. a
			// diameter of 500 becomes 0.5.
			return CalcLibrary.Volume.Cilinder(( this.sDiameter / 1000 ), this.sLength);
		}

		#region Construction

		public SurfaceSection(DMObjectList aList) :	base(aList) {}
		
		#endregion
	}
}
