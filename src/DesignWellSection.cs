/*
 * Implements the DesignWellSection data object, a measured-depth interval of a well draft that may
 * branch from a parent section. P10, P50 and P90 costs are sums over the draft's design intervals
 * that point to this section, cached through CalcVal until the data changes. TVD is computed
 * recursively: the depth above this section's top comes from the parent chain, and the rest from
 * this section's deviations. The section also caches its well construction, collects casing and
 * lithology data, and tells the importer how two sections match.
 */
using System;
using Kernel;
using Kernel.Data;
using CalcLibrary;
using Kernel.Description;
using Kernel.Data.Exchange;
using System.Collections.Generic;
using CalcLibrary.WellSurvey;

namespace DataModel
{
	/// <summary>
	/// Summary row for one design interval that has both a hole size and a casing string;
	/// PipesSections holds the ToString text of each pipes section.
	/// </summary>
	public class CasingDesignItem
	{
		public double? TopMD;
		public double BottomMD;
		public double HoleSize;
		public List<string> PipesSections;
	}

	[RealisationOf("DesignWellSection")]
	public class DesignWellSection : DMObjectEx, IDepthInterval, IDeviated, ICustomMatching
	{
		#region Calc Prop

		private CalcVal cvP10;
		private CalcVal cvP50;
		private CalcVal cvP90;

		object CalcP10()
		{
			return GetCost("P10");
		}

		public object GetP10()
		{
			return cvP10.GetCalcValue();
		}

		object CalcP50()
		{
			return GetCost("P50"); 
		}

		public object GetP50()
		{
			return cvP50.GetCalcValue();
		}

		object CalcP90()
		{
			return GetCost("P90");
		}

		public object GetP90()
		{
			return cvP90.GetCalcValue();
		}

		/// <summary>
		/// Sums the cost attribute over intervals whose WellSection is this one; an interval with
		/// no value for that code makes .Value throw.
		/// </summary>
		private double GetCost(string aCostCode)
		{
			double result = 0;
			foreach (DesignInterval DesignInterval in WellDraft.DesignIntervals)
			{
				if (DesignInterval.WellSection == this)
				{
					result = result + DesignInterval.GetDouble(aCostCode, true).Value;
				}
			}
			return result;
		}

		#endregion

		#region GetValue

		public double TopMD
		{
			get { return GetDouble("TopMD", false).Value; }
			set { SetValue("TopMD", value); }
		}

		public object GetTopTVD()
		{
			// A negative top depth yields null instead of a TVD.
			return sTopMD >= 0 ? GetTVD(sTopMD, true) : (double?)null;
		}

		public double TopTVD
		{
			get { return GetDouble("TopTVD", false).Value; }
		}

		public double BottomMD
		{
			get { return GetDouble("BottomMD", false).Value; }
			set { SetValue("BottomMD", value); }
		}

		public object GetBottomTVD()
		{
			return sBottomMD >= 0 ? GetTVD(sBottomMD, true) : (double?)null;
		}

		public double BottomTVD
		{
			get { return GetDouble("BottomTVD", false).Value; }
		}

		public double sTopMD
		{
			get { return GetDouble("TopMD", true).Value; }
			set { SetValue("TopMD", value, true); }
		}

		public double? sTopTVD
		{
			get { return GetDouble("TopTVD", true); }
		}

		public double sBottomMD
		{
			get { return GetDouble("BottomMD", true).Value; }
			set { SetValue("BottomMD", value, true); }
		}

		public double? sBottomTVD
		{
			get { return GetDouble("BottomTVD", true); }
		}

		/// <summary>
		/// Without a parent: top 1000 and depth 1500 give 1000 plus the vertical displacement of
		/// the 500 below the top along Deviations, while depth 800 gives 800. With a parent, the
		/// min(top, depth) part is replaced by the parent's TVD at that depth.
		/// </summary>
		public double GetTVD(double aDepth, bool aSource)
		{
			double result = 0;
			if (ParentWellSection != null)
			{
				result = ParentWellSection.GetTVD(Math.Min(sTopMD, aDepth), true);
			}
			else
			{
				result = Math.Min(sTopMD, aDepth);
			}
			if (aDepth > sTopMD)
			{
				result = result + CalcLibrary.WellSurvey.Calculator.VerticalDisplacement(Deviations, sTopMD, (aDepth - sTopMD));
			}
			return result;
		}

		public override object GetSourceValue(int aIndex, bool aCatchError)
		{
			// An original section's TopMD is not read from stored data: it equals the rig's sRKB
			// when the first section is a riser, and 0 otherwise.
			if (this.Descriptor.Attributes[aIndex].Code == "TopMD" && this.IsOriginal)
			{
				return DWD.Rig.IsFirstSectionRiser ? DWD.Rig.sRKB : 0;
			}
			else
			{
				return base.GetSourceValue(aIndex, aCatchError);
			}
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Builds root-first ancestor chains for both sections and walks them together. Example: B
		/// and C are children of root A, so chains [A,B] and [A,C] first differ at index 1, giving
		/// min(B top, C top). For A and B, chain [A] ends first and B's top is returned. Different
		/// roots give 0, and the same section twice gives its bottom.
		/// </summary>
		public static double GetBranchPoint(DesignWellSection aSection1, DesignWellSection aSection2)
		{
			List<DesignWellSection> lst1 = new List<DesignWellSection>();
			while (aSection1 != null)
			{
				lst1.Insert(0, aSection1);
				aSection1 = aSection1.ParentWellSection;
			}
			List<DesignWellSection> lst2 = new List<DesignWellSection>();
			while (aSection2 != null)
			{
				lst2.Insert(0, aSection2);
				aSection2 = aSection2.ParentWellSection;
			}
			for (int i = 0; i < Math.Max(lst1.Count, lst2.Count); i++)
			{
				if (i > lst1.Count - 1)
					return lst2[i].sTopMD;
				else if (i > lst2.Count - 1)
					return lst1[i].sTopMD;
				else
				{
					if (lst1[i] != lst2[i])
					{
						if (i == 0)
							return 0;
						else
							return Math.Min(lst1[i].sTopMD, lst2[i].sTopMD);
					}
				}
			}
			return lst1[lst1.Count - 1].sBottomMD;
		}

		public DMObjectList WCDetails
		{
			get { return Childs("DesignWellSection_WCDetails"); }
		}

		public DMObjectList WCLithStratItems
		{
			get { return Childs("DesignWellSection_WCLithStratItems"); }
		}

		DWSWellConstruction WC;
		/// <summary>
		/// Rebuilds the construction when none is cached or LastModification has moved; with
		/// throwException false, a construction whose build failed is still returned.
		/// </summary>
		public DWSWellConstruction GetWC(bool throwException)
		{
			if (WC == null)
			{
				WC = new DWSWellConstruction(this);
			}
			else if (List.DataManager.LastModification != WC.DMLastModification)
			{
				WC = new DWSWellConstruction(this);
			}
			if (throwException && WC.BuildException != null)
				throw WC.BuildException;
			return WC;
		}

		public DWD DWD
		{
			get
			{
				if (WellDraft == null)
					return null;
				return WellDraft.DWD;
			}
		}

		public Well Well
		{
			get
			{
				if (DWD == null)
					return null;
				return DWD.Well;
			}
		}

		public string Name
		{
			get { return GetAsString("Name"); }
			set { SetValue("Name", value); }
		}

		public bool IsOriginal
		{
			get { return ParentWellSection == null; }
		}

		public WellDraft WellDraft
		{
			get { return Owner as WellDraft; }
		}

		public DMObjectList Deviations
		{
			get { return Childs("DesignWellSection_Deviations"); }
		}

		public DesignInterval FirstDesignInterval
		{
			get { return GetLink("DesignWellSection_FirstDesignInterval").Object as DesignInterval; }
		}

		public DesignWellSection ParentWellSection
		{
			get { return GetLink("DesignWellSection_ParentDesignWellSection").Object as DesignWellSection; }
			set { GetLink("DesignWellSection_ParentDesignWellSection").Object = value; }
		}

		public DMObjectList LithologyStratigraphyItems
		{
			get { return Childs("DesignWellSection_LithologyStratigraphyItems"); }
		}

		/// <summary>
		/// Only intervals of this section with both HoleSize and CasingString set produce a row, in
		/// the order of WellDraft.DesignIntervals.
		/// </summary>
		public List<CasingDesignItem> GetCasingDesign()
		{
			List<CasingDesignItem> result = new List<CasingDesignItem>();
			foreach (DesignInterval item in WellDraft.DesignIntervals)
			{
				if (item.WellSection != null && item.WellSection == this &&
					item.HoleSize != null && item.CasingString != null)
				{
					CasingDesignItem i = new CasingDesignItem();
					i.TopMD = item.sTopMD;
					i.BottomMD = item.sBottomMD;
					i.HoleSize = item.HoleSize.sDiameter;
					i.PipesSections = new List<string>();
					foreach (PipesSection ps in item.CasingString.PipesSections)
					{
						i.PipesSections.Add(ps.ToString());
					}
					result.Add(i);
				}
			}
			return result;
		}

		/// <summary>
		/// Ancestors add their items first, each capped at the lesser of this section's top and
		/// aBottom; then this section's items are passed with aBottom.
		/// </summary>
		public void AddLithology(DMObjectList aList, double aBottom)
		{
			if (ParentWellSection != null)
			{
				ParentWellSection.AddLithology(aList, Math.Min(sTopMD, aBottom));
			}
			LithologyStratigraphy.AddToList(aList, aBottom, LithologyStratigraphyItems);
		}

		#endregion

		#region debug
		public override string ToString()
		{
			if (Name.Trim().Length > 0)
				return Name;
			return Descriptor.Code;
		}
		#endregion

		#region ISurveyIntrface

		/// <summary>
		/// Horizontal displacement is not computed; it is 0 for any depth.
		/// </summary>
		double IDeviated.GetHD(double aDepth)
		{
			return 0;
		}

		double IDeviated.GetTVD(double aDepth)
		{
			return GetTVD(aDepth, true);
		}

		double IDepthInterval.Top
		{
			get { return sTopMD; }
		}

		double? IDepthInterval.Bottom
		{
			get { return sBottomMD; }
		}

		public IDepthInterval ParentDepthInterval
		{
			get { return ParentWellSection; }
		}

		#endregion

		#region ICustomMatching Members

		/// <summary>
		/// Two root sections give Compliance. Otherwise the result is Match only when the import
		/// maps this section's parent to the other section's parent, and ProbablyMatches in every
		/// other case.
		/// </summary>
		public MatchingResult CanBeMatched(DMObject aObject, Import aImport)
		{
			// абсолютное совпадение
			if ((aObject as DesignWellSection).ParentWellSection == null && ParentWellSection == null)
			{
				return MatchingResult.Compliance;
			}
			else if (aImport.GetMatchedObject(ParentWellSection) == (aObject as DesignWellSection).ParentWellSection)
			{
				return MatchingResult.Match;
			}
			else
			{
				return MatchingResult.ProbablyMatches;
			}
		}

		#endregion

		/// <summary>
		/// Each CalcVal is bound to this object, so its cache follows this data manager's
		/// LastModification.
		/// </summary>
		public DesignWellSection(DMObjectList aList) : base(aList) 
		{
			cvP10 = new CalcVal(this, new CalcValueProc(CalcP10));
			cvP50 = new CalcVal(this, new CalcValueProc(CalcP50));
			cvP90 = new CalcVal(this, new CalcValueProc(CalcP90));
		}
	}
}
