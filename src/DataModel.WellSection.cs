/*
 * Represents a drilled section of a well, which may branch from a parent section. Depths are
 * stored as measured depth (MD), and TVD is built recursively: down to the section's top it comes
 * from the parent chain, and below it from this section's deviation survey. Bottom MD is derived
 * from the owning AWD's rig activities and cached against the data manager's modification counter.
 * An original section takes its top from the rig. The class also gathers the AWD's mud reports and
 * intervals for the section, collects lithology along the parent chain, and matches sections
 * during import by their parents.
 */
using System;
using System.Collections.Generic;
using Kernel;
using Kernel.Description;
using Kernel.Data;
using CalcLibrary;
using CalcLibrary.WellSurvey;
using CalcLibrary.Hydraulic;

namespace DataModel
{
  /// <summary>
  /// Секция скважины
  /// </summary>
  [RealisationOf("WellSection")]
  public class WellSection : DMObjectEx, IDepthInterval, IDeviated, Kernel.Data.Exchange.ICustomMatching
  {
    #region public object GetTopTVD

    public object GetTopTVD()
    {
      // TVD at the section's own top MD.
      return GetTVD(sTopMD, true);
    }
    #endregion

    #region public object GetBottomMD

    /// <summary>
    /// Cached bottom MD and the modification count it was computed at. The -1 start makes the first
    /// call calculate.
    /// </summary>
    private double bottomMD = 0;
    private int bottomLC = -1;

    /// <summary>
    /// Starts at top MD and raises it over each rig activity of this section that has a bit run.
    /// Finished activities contribute the bit's MDOut, which is checked for null first, and
    /// unfinished ones the AWD run depth as of DateTime.MaxValue. E.g. top 1000, a finished run out
    /// at 1800 and a running one at 2100 give 2100.
    /// </summary>
    public object GetBottomMD()
    {
      if (bottomLC < DataManager.LastModification)
      {
        double value = sTopMD;

        foreach (RigActivity ria in AWD.RigActivities)
        {
          if (ria.WellSection == this)
            if (ria.BitRun != null)
              if (ria.EndDate.HasValue)
              {
                ObjectValueIsNullException.Check(ria.BitRun.Bit, "MDOut");
                value = Math.Max(ria.BitRun.Bit.sMDOut.Value, value);
              }
              else
                value = Math.Max(value, AWD.GetRunDepth(ria, DateTime.MaxValue));
        }

        bottomMD = value;
        bottomLC = DataManager.LastModification;
      }
      return bottomMD;
    }
    #endregion

    #region public object GetBottomTVD

    public object GetBottomTVD()
    {
      return GetTVD((double)GetBottomMD(), true);
    }
    #endregion

    #region public object GetTVD

    /// <summary>
    /// The part down to the top MD (or aDepth, if shallower) is converted by the parent, or taken
    /// as vertical for an original section. Below the top, the vertical displacement over this
    /// section's deviations from top MD to aDepth is added. E.g. top 1500 with a parent gives the
    /// parent's TVD at 1500 plus the displacement from 1500 to aDepth.
    /// </summary>
    public double GetTVD(double aDepth, bool aSource)
    {
      double result = 0;

      if (ParentWellSection != null)
        result = ParentWellSection.GetTVD(Math.Min(sTopMD, aDepth), true);
      else
        result = Math.Min(sTopMD, aDepth);

      if (aDepth > sTopMD)
        result +=
            CalcLibrary.WellSurvey.Calculator.VerticalDisplacement(Deviations, sTopMD, aDepth - sTopMD);

      return result;
    }
    #endregion

    #region"Wells Collections"

    public DMObjectList Deviations
    {
      get
      {
        return Childs("WellSection_Deviations");
      }
    }

    public DMObjectList LithologyStratigraphyItems
    {
      get
      {
        return Childs("WellSection_LithologyStratigraphyItems");
      }
    }
    #endregion

    #region"Wells References"

    public BitRun LastBitRun
    {
      get { return GetLink("WellSection_LastBitRun").Object as BitRun; }
    }

		public BitRun FirstBitRun
		{
			get { return GetLink("WellSection_FirstBitRun").Object as BitRun; }
		}

    public WellSection ParentWellSection
    {
      get { return GetLink("WellSection_ParentWellSection").Object as WellSection; }
      set { GetLink("WellSection_ParentWellSection").Object = value; }
    }

    public DesignWellSection DesignData
    {
      get { return GetLink("WS_DesignSection").Object as DesignWellSection; }
    }

    #endregion

    #region Ownership

    public AWD AWD
    {
      get { return Owner as AWD; }
    }

    public Well Well
    {
      get
      {
				if (AWD == null)
					return null;
				
				return AWD.Well;
      }
    }
    #endregion

    #region "Values"

    public string Name
    {
      get { return GetAsString("Name"); }
      set { SetValue("Name", value); }
    }

    public bool IsOriginal
    {
      get
      {
        // Original means the section has no parent link.
        return ParentWellSection == null;
      }
    }

    public double TopMD
    {
      get
      {
        return GetDouble("TopMD", false).Value;
      }
      set
      {
        SetValue("TopMD", value);
      }
    }

    public double TopTVD
    {
      get
      {
        return GetDouble("TopTVD", false).Value;
      }
    }

    public double BottomMD
    {
      get
      {
        return GetDouble("BottomMD", false).Value;
      }
    }

    public double? BottomTVD
    {
      get
      {
        return GetDouble("BottomTVD", false);
      }
    }
    #endregion

    #region Значения атрибутов в объекте
    public double sTopMD
    {
      get
      {
        return GetDouble("TopMD", true).Value;
      }
      set
      {
        SetValue("TopMD", value, true);
      }
    }

    public double sTopTVD
    {
      get
      {
        return GetDouble("TopTVD", true).Value;
      }
    }

    public double sBottomMD
    {
      get
      {
        return GetDouble("BottomMD", true).Value;
      }
    }

    public double? sBottomTVD
    {
      get
      {
        return GetDouble("BottomTVD", true);
      }
    }
    #endregion

    /// <summary>
    /// For an original section, TopMD comes from the rig: its RKB when the rig's first section is a
    /// riser, else 0. Other attributes, and TopMD of branched sections, use the base value.
    /// </summary>
    public override object GetSourceValue(int aIndex, bool aCatchError)
    {
      if (Descriptor.Attributes[aIndex].Code.Equals("TopMD") && IsOriginal)
        return AWD.Rig.IsFirstSectionRiser ? AWD.Rig.sRKB : 0;
      else
        return base.GetSourceValue(aIndex, aCatchError);
    }
    #region Get Branch point

    /// <summary>
    /// Lists each section's ancestry from root down to the section, then walks both lists in step.
    /// If one list ends, the other's next top is returned. At the first differing pair it returns 0
    /// when the roots differ, else the shallower top. If no difference is found it returns the
    /// first section's bottom MD. E.g. chains A-B and A-C with tops 1200 and 1500 give 1200.
    /// </summary>
    public static double GetBranchPoint(WellSection aSection1,
      WellSection aSection2)
    {
      //Построение массивов секций,
      //которые являются родительскими для двух выбранных
      List<WellSection> sections1 = new List<WellSection>();
      while (aSection1 != null)
      {
        sections1.Insert(0, aSection1);
        aSection1 = aSection1.ParentWellSection;
      }

      List<WellSection> sections2 = new List<WellSection>();
      while (aSection2 != null)
      {
        sections2.Insert(0, aSection2);
        aSection2 = aSection2.ParentWellSection;
      }
      for (int i = 0; i < Math.Max(sections1.Count, sections2.Count); i++)
      {
        if (i > sections1.Count - 1)
          return sections2[i].sTopMD;
        else
          if (i > sections2.Count - 1)
            return sections1[i].sTopMD;
          else
            if (sections1[i] != sections2[i])
              if (i == 0)
                return 0;
              else
                return Math.Min(sections1[i].sTopMD, sections2[i].sTopMD);
      }

      return (double)sections1[sections1.Count - 1].GetBottomMD();
    }
    #endregion

    public WellSection(DMObjectList aList)
      : base(aList)
    {
    }

    #region IDeviated Members

    double IDeviated.GetHD(double aDepth)
    {
      return 0;
    }

    double IDeviated.GetTVD(double aDepth)
    {
      return GetTVD(aDepth, true);
    }

    #endregion

    #region IDepthInterval Members

    double IDepthInterval.Top
    {
      // A branched section's interval starts at its top MD, an original one at the rig RKB.
      get
      {
        if (ParentWellSection != null)
          return sTopMD;
        else
          return AWD.Rig.sRKB;
      }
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
    /// Two original sections must match. Otherwise it is a match only when the import maps this
    /// section's parent to the candidate's parent. aObject must be a WellSection, or the parent
    /// lookup throws.
    /// </summary>
    public Kernel.Data.Exchange.MatchingResult CanBeMatched(DMObject aObject, Kernel.Data.Exchange.Import aImport)
    {
      WellSection objParent = (aObject as WellSection).ParentWellSection;
      if (objParent == null && ParentWellSection == null)
        return Kernel.Data.Exchange.MatchingResult.mrMust;
      else
        if (aImport.GetMatchedObject(ParentWellSection) == objParent)
          return Kernel.Data.Exchange.MatchingResult.mrYes;
        else
          return Kernel.Data.Exchange.MatchingResult.mrNo;
    }

    #endregion

		#region MudReports

		/// <summary>
		/// Returns the AWD's mud reports linked to this section, in AWD order. It returns an empty
		/// list, not null, when there is no AWD or no report.
		/// </summary>
		public List<MudReport> MudReports
		{
			get
			{
				List<MudReport> result = new List<MudReport>();
				if ((AWD != null) && (AWD.MudReports != null) && (AWD.MudReports.Count > 0))
					foreach (MudReport report in AWD.MudReports)
						if (report.WellSection == this)
							result.Add(report);

				return result;
			}
		}
		#endregion

		#region Actual Intervals

		public List<ActualInterval> Intervals
		{
			get
			{
				// Same filtering as MudReports, applied to the AWD's actual intervals.
				List<ActualInterval> result = new List<ActualInterval>();

				if ((AWD != null) && (AWD.Intervals != null) && (AWD.Intervals.Count > 0))
					foreach (ActualInterval interval in AWD.Intervals)
						if (interval.WellSection == this)
							result.Add(interval);

				return result;
			}
		}
		#endregion

    #region Lithology

    /// <summary>
    /// Parent sections add their items first, limited to this section's top MD or aBottom if
    /// shallower. This section's items then follow down to aBottom.
    /// </summary>
    public void AddLithology(DMObjectList aList, double aBottom)
    {
      if (ParentWellSection != null)
        ParentWellSection.AddLithology(aList, Math.Min(sTopMD, aBottom));
      LithologyStratigraphy.AddToList(aList, aBottom, LithologyStratigraphyItems);
    }
    #endregion

  }
}
