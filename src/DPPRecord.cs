/*
 * Holds a stroke count entered under an owning Killsheet and derives a time point and a
 * circulating pressure from it and the owner's values. Each Get method checks the owner's fields
 * and its own fields first, so a missing or out-of-range value raises an exception and no result
 * is produced.
 */
using System;
using Kernel;
using Kernel.Data;

namespace DataModel
{
	[RealisationOf("DPPRecord")]
	public class DPPRecord : DMObject
	{
		public DPPRecord(DMObjectList aList) : base(aList) { }

		#region Values
		// Input Data
		public double? sStrokes { get { return GetDouble("Strokes", true); } set { SetValue("Strokes", value, true); } }
		// Calculated
		public DateTime? TimePoint { get { return (DateTime?)GetValue("TimePoint", false); } }
		public double? sCirculatingPressure { get { return GetDouble("CirculatingPressure", true); } }

		public Killsheet KS { get { return Owner as Killsheet; } }
		#endregion

		public object GetTimePoint()
		{
			ObjectValueIsNullException.Check(this, "Strokes");

			// SCR must be strictly positive because strokes are divided by it. Strokes may be
			// zero, which yields the starting time itself.
			ObjectValueOutOfBoundsException.Check(KS, "SCR", 0d, null, BoundsRules.Exclusive);
			ObjectValueOutOfBoundsException.Check(this, "Strokes", 0d, null, BoundsRules.Inclusive);

			// Elapsed minutes are strokes divided by SCR: 500 strokes at SCR 50 adds 10 minutes.
			// With no starting time the result is null, not an error.
			return (KS.ActualStartingTime == null) ? (DateTime?)null : ((DateTime)KS.ActualStartingTime).AddMinutes((double)sStrokes / KS.sSCR);
		}
		public object GetCirculatingPressure()
		{
			ObjectValueIsNullException.Check(KS, "ICP");
			ObjectValueIsNullException.Check(KS, "FCP");
			ObjectValueIsNullException.Check(this, "Strokes");
			ObjectValueOutOfBoundsException.Check(this, "Strokes", 0d, null, BoundsRules.Inclusive);
			ObjectValueIsNullException.Check(KS, "SurfaceToBitStks");
			ObjectValueOutOfBoundsException.Check(KS, "SurfaceToBitStks", 0, null, BoundsRules.Exclusive);

			// Pressure falls linearly from ICP at zero strokes to FCP at SurfaceToBitStks. With
			// ICP 1000, FCP 600, 1000 strokes to bit and 500 strokes: 1000 - 400/1000*500 = 800.
			// Strokes are not capped, so beyond the bit the value keeps falling past FCP.
			return KS.sICP - (KS.sICP - KS.sFCP) / KS.sSurfaceToBitStks * sStrokes;
		}
	}
}
