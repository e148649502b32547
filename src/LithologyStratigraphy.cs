/*
 * Represents one depth interval in a lithology and stratigraphy column stacked under an owner. An
 * interval's top is the previous interval's bottom, or the owner's top for the first one. TVD
 * values are converted from MD through the owner when it implements IDeviated. Static helpers
 * merge neighbouring intervals of the same rock into LSUnion spans and copy intervals from another
 * list, clipped to a bottom depth. New intervals get default bottoms on a 50-unit grid.
 */
using System;
using System.Collections.Generic;
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel
{
	/// <summary>
	/// A merged span of adjacent intervals that share one object, running from the first interval's
	/// top to the last interval's bottom.
	/// </summary>
	public class LSUnion {
		public double Top;
		public double Bottom;
		public DMObject Object;
	}
	[RealisationOf("LithologyStratigraphy")]
	public class LithologyStratigraphy : DMObject, IDepthInterval
	{
		public LithologyStratigraphy(DMObjectList aList) : base(aList) { }
		#region Methods
		/// <summary>
		/// aSource selects which stored variant of TopMD and BottomMD is read, the same flag that
		/// separates the s-prefixed properties from the plain ones.
		/// </summary>
		public static List<LSUnion> GetRockUnion(DMObjectList aList, bool aSource) {
			List<LSUnion> lResult = new List<LSUnion>();

			foreach (LithologyStratigraphy lLithologyStratigraphy in aList)
			{
				// Only neighbours merge, compared by reference. A rock that reappears after a
				// different one starts a new span, so rocks A, B, A give three unions.
				if (lResult.Count == 0 || lResult[lResult.Count - 1].Object != lLithologyStratigraphy.Rock)
				{
					LSUnion lLithoUnion = new LSUnion();
					lResult.Add(lLithoUnion);

					lLithoUnion.Top = lLithologyStratigraphy.GetDouble("TopMD", aSource).Value;
					lLithoUnion.Object = lLithologyStratigraphy.Rock;
				}
				// The bottom is overwritten for each interval, so a span ends at the bottom of the
				// last interval merged into it. .Value throws if the depth is null.
				lResult[lResult.Count - 1].Bottom = lLithologyStratigraphy.GetDouble("BottomMD", aSource).Value;
			}
			return lResult;
		}

		public object GetTopMD() {
			// Index 0 takes the owner's top, or 0 when the owner is not a depth interval. Later
			// intervals start at the previous interval's actual bottom, which keeps the column
			// free of gaps.
			return (Index == 0) ? ((IDepthIntervalOwner != null) ? IDepthIntervalOwner.Top : 0d) : (List[Index - 1] as LithologyStratigraphy).sBottomMD;
		}
		public object GetTopTVD() {
			return (IDeviatedOwner != null) ? IDeviatedOwner.GetTVD(sTopMD) : sTopMD;
		}
		public object GetBottomTVD() {
			return (IDeviatedOwner != null) ? IDeviatedOwner.GetTVD(sBottomMD) : sBottomMD;
		}
		#endregion

		#region Values
		// Links
		public Rock Rock { get { return GetLink("LithologyStratigraphy_Rock").Object as Rock; } set { GetLink("LithologyStratigraphy_Rock").Object = value; } }
		public RockAge RockAge { get { return GetLink("LithologyStratigraphy_RockAge").Object as RockAge; } set { GetLink("LithologyStratigraphy_RockAge").Object = value; } }
		public Formation Formation { get { return GetLink("LithologyStratigraphy_Formation").Object as Formation; } set { GetLink("LithologyStratigraphy_Formation").Object = value; } }
		public FormationMember FormationMember { get { return GetLink("LithologyStratigraphy_FormationMember").Object as FormationMember; } set { GetLink("LithologyStratigraphy_FormationMember").Object = value; } }
		// Input Data
		public double TopMD { get { return (double)GetDouble("TopMD", false); } }
		public double TopTVD { get { return (double)GetDouble("TopTVD", false); } }
		public double BottomMD { get { return (double)GetDouble("BottomMD", false); } set { SetValue("BottomMD", value); } }
		public double BottomTVD { get { return (double)GetDouble("BottomTVD", false); } }
		// Actual Data
		public double sTopMD { get { return (double)GetDouble("TopMD", true); } }
		public double sTopTVD { get { return (double)GetDouble("TopTVD", true); } }
		public double sBottomMD { get { return (double)GetDouble("BottomMD", true); } set { SetValue("BottomMD", value, true); } }
		public double sBottomTVD { get { return (double)GetDouble("BottomTVD", true); } }

		double IDepthInterval.Top { get { return sTopMD; } }
		double? IDepthInterval.Bottom { get { return sBottomMD; } }

		public IDepthInterval ParentDepthInterval { get { return Owner as IDepthInterval; } }
		/// <summary>
		/// Null unless the owner is a WellSection or a DesignWellSection.
		/// </summary>
		public Well Well { get { return (Owner is WellSection) ? (Owner as WellSection).Well : (Owner is DesignWellSection)? (Owner as DesignWellSection).Well : null; } }
		public IDeviated IDeviatedOwner { get { return Owner as IDeviated; } }
		public IDepthInterval IDepthIntervalOwner { get { return Owner as IDepthInterval; } }
		#endregion

		public static void AddToList(DMObjectList aList, double aBottom, DMObjectList aDataSource) {
			// Copying resumes where the target list currently ends, or at 0 when the list is
			// empty.
			double lTop = (aList.Last != null) ? (aList.Last as LithologyStratigraphy).sBottomMD : 0;

			foreach (LithologyStratigraphy litho in aDataSource)
				if (litho.sBottomMD > lTop && litho.sTopMD < aBottom) {
					LithologyStratigraphy lls = aList.New() as LithologyStratigraphy;
					litho.CopyTo(lls, false);
					// Only the bottom is clipped to aBottom; no top is written here.
					lls.sBottomMD = Math.Min(aBottom, litho.sBottomMD);
				}
		}
		protected override void InternalFillNew() {
			if (Index == 0)
			{
				double lDepthInc = 50d;
				// The first interval's bottom becomes the next 50-step grid value after its top,
				// as computed by Calculator.GetNextGridValue.
				BottomMD = Calculator.GetNextGridValue(TopMD, lDepthInc);
			}
			else
				List[Index - 1].CopyTo(this, false);
		}
		protected override void CopyComplite(DMObject aSource) {
			double lDepthInc = 50d;

			// After a copy the bottom moves on to the next 50-step grid value, so a new interval
			// copied from its predecessor does not end at the same bottom.
			BottomMD = Calculator.GetNextGridValue(BottomMD, lDepthInc);
		}
	}
}
