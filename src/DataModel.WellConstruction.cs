/*
 * Derives a well construction's summary figures from its child lists: depth, bit position,
 * volumes, drill string capacity and displacement, shoe depth and maximum diameter. RKB, sea
 * depth, washout and every TVD conversion are delegated to the owner, cast to
 * IWellConstructionOwner. An owner without that interface makes those calls throw.
 * GetCirculationVolume reads the SE, capacity and annular attribute values rather than calling the
 * Get methods. GetHoleVolumeWithPipe caches its result against the data manager's modification
 * counter.
 */
using System;
using Kernel;
using Kernel.Description;
using Kernel.Data;
using CalcLibrary;
using CalcLibrary.WellSurvey;

namespace DataModel
{
  [RealisationOf("WellConstruction")]
  public class WellConstruction : DMObject, IAnnularSectionOwner, IOpenHoleWashoutSource, IDeviated, IDepthInterval
  {
    #region public object GetDepth

    /// <summary>
    /// Takes the greater of the last hole section's bottom and RKB, e.g. last bottom 2500 and RKB 8
    /// give 2500. With no sections, the RKB value is compared with 0.
    /// </summary>
    public object GetDepth()
    {
      HoleSection lhs = HoleSections.Last as HoleSection;
      return Math.Max(lhs == null ? 0 : lhs.sBottom, sRKB);
    }
    #endregion

    #region public object GetDepthTVD

		public object GetDepthTVD()
		{
			return (Owner as IWellConstructionOwner).GetTVD(sDepth);
		}

    #endregion

		#region public object GetBitPosition

		/// <summary>
		/// Sum of the pipe sections' Length values, e.g. 9.5 + 180 + 2300 = 2489.5.
		/// GetBitPositionTVD converts the stored BitPosition attribute, not this result.
		/// </summary>
		public object GetBitPosition()
		{
			return PipeSections.SumDouble("Length", true);
		}
		#endregion

		#region public object GetBitPositionTVD

		public object GetBitPositionTVD()
		{
			return (Owner as IWellConstructionOwner).GetTVD(sBitPosition);
		}
		#endregion

    #region public object GetSEVolume

    public object GetSEVolume()
    {
      return SurfaceEquipment.SumDouble("Volume", true);
    }
    #endregion

    #region public object GetAnnularVolume

    public object GetAnnularVolume()
    {
      return AnnularSections.SumDouble("Volume", true);
    }
    #endregion

    #region public object GetDSCapacity

    public object GetDSCapacity()
    {
      return PipeSections.SumDouble("Capacity", true);
    }
    #endregion

    #region public object GetDSVolume

    public object GetDSVolume()
    {
      return PipeSections.SumDouble("Volume", true);
    }
    #endregion

    #region public object GetDSDisplacement

    public object GetDSDisplacement()
    {
      return PipeSections.SumDouble("Displacement", true);
    }
    #endregion

    #region public object GetHoleVolume

    public object GetHoleVolume()
    {
      return HoleSections.SumDouble("Volume", true);
    }
    #endregion

    #region public object GetHoleVolumeWithPipe

    /// <summary>
    /// Cached hole volume minus string displacement. It stays valid while lastUpdate is not behind
    /// DataManager.LastModification.
    /// </summary>
    private double HVWP = 0;

    private int lastUpdate = -1; 
    /// <summary>
    /// Recomputes only when the data has changed since the last call; lastUpdate starts at -1 so
    /// the first call computes. E.g. hole volume 120 and displacement 15 give 105.
    /// </summary>
    public object GetHoleVolumeWithPipe()
    {
			if (lastUpdate < DataManager.LastModification)
			{
				HVWP = (double)GetHoleVolume() - (double)GetDSDisplacement();
			}
			lastUpdate = DataManager.LastModification;
			return HVWP;
    }
    #endregion

    #region public object GetCirculationVolume

    public object GetCirculationVolume()
    {
      // Uses the stored attribute values, e.g. SE 5 + capacity 20 + annular 60 = 85.
      return sSEVolume + sDSCapacity + sAnnularVolume;
    }
    #endregion

    #region public object GetRKB

    public object GetRKB()
    {
      return (Owner as IWellConstructionOwner).RKB;
    }
    #endregion

    #region public object GetSeaDepth

    public object GetSeaDepth()
    {
      return (Owner as IWellConstructionOwner).SeaDepth;
    }
    #endregion

    #region public object GetShoeDepth

    /// <summary>
    /// Deepest bottom among casing-type hole sections, e.g. casing bottoms 500 and 1800 give 1800.
    /// Returns null when no casing section exists.
    /// </summary>
    public object GetShoeDepth()
    {
      double? result = null;
      foreach (HoleSection section in HoleSections)
        if (section.sHSType == (byte)HoleSectionType.Casing)
          if (!result.HasValue)
            result = section.sBottom;
          else
            result = result.Value < section.sBottom ? section.sBottom : result;

      return result;
    }
    #endregion

    #region "Value"

    public double sDepth
    {
      get
      {
        return GetDouble("Depth", true).Value;
      }
    }

    public double sBitPosition
    {
      get
      {
        return GetDouble("BitPosition", true).Value;
      }
    }

    public double sRKB
    {
      get
      {
        return GetDouble("RKB", true).Value;
      }
    }

    public double sSeaDepth
    {
      get
      {
        return GetDouble("SeaDepth", true).Value;
      }
    }

    /// <summary>
    /// Nullable, unlike its neighbours, so a missing shoe depth reads as null instead of throwing
    /// on .Value.
    /// </summary>
    public double? sShoeDepth
    {
      get
      {
        return GetDouble("ShoeDepth", true);
      }
    }

    public double sAnnularVolume
    {
      get
      {
        return GetDouble("AnnularVolume", true).Value;
      }
    }

    public double sDSCapacity
    {
      get
      {
        return GetDouble("DSCapacity", true).Value;
      }
    }

    public double sDSVolume
    {
      get
      {
        return GetDouble("DSVolume", true).Value;
      }
    }

    public double sDSDisplacement
    {
      get
      {
        return GetDouble("DSDisplacement", true).Value;
      }
    }

    public double sHoleVolume
    {
      get
      {
        return GetDouble("HoleVolume", true).Value;
      }
    }

    public double sHoleVolumeWithPipe
    {
      get
      {
        return GetDouble("HoleVolumeWithPipe", true).Value;
      }
    }

    public double sCirculationVolume
    {
      get
      {
        return GetDouble("CirculationVolume", true).Value;
      }
    }

    public double sSEVolume
    {
      get
      {
        return GetDouble("SEVolume", true).Value;
      }
    }

    #endregion

    #region "Wells References"

    public DMObjectList HoleSections
    {
      get
      {
        return Childs("WC_HoleSections");
      }
    }

    public DMObjectList PipeSections
    {
      get
      {
        return Childs("WC_PipeSections");
      }
    }

    public DMObjectList SurfaceEquipment
    {
      get
      {
        return Childs("WC_SESections");
      }
    }

    public DMObjectList AnnularSections
    {
      get
      {
        return Childs("WC_AnnularSections");
      }
    }

    public DMObjectList Profile
    {
      get
      {
        return Childs("WC_Profile");
      }
    }

    public DMObjectList Details
    {
      get
      {
        return Childs("WC_Details");
      }
    }

    public DMObjectList Lithology
    {
      get
      {
        return Childs("WC_LithologyStratigraphy");
      }
    }

    #endregion

    /// <summary>
    /// Pipe details count by inner diameter, all other types by outer diameter. The largest wins,
    /// and no details gives 0.
    /// </summary>
    public double GetMaxDiameter()
    {
      double result = 0;

      foreach (WCDetail detail in Details)
        result = Math.Max(detail.DetailType == (byte)CalcLibrary.WellDesign.WCDetailType.Pipe ? detail.IDm : detail.ODm, result);

      return result;
    }

    /// <summary>
    /// Top of the first hole section in list order, or 0 when there are none.
    /// </summary>
    public double TopOfFirstSection
    {
      get
      {
        if (HoleSections.First != null)
          return (HoleSections.First as HoleSection).sTop;

        return 0;
      }
    }

    public double OpenHoleWashout
    {
      get { return (Owner as IWellConstructionOwner).OpenHoleWashout; }
    }

    public WellConstruction(DMObjectList aList)
      : base(aList)
    {
    }

    #region IDepthTransform Members

    public double GetTVD(double aDepth)
    {
      return (Owner as IWellConstructionOwner).GetTVD(aDepth);
    }

    public double GetHD(double aDepth)
    {
      // Returns 0 for any depth.
      return 0;
    }

    #endregion

    #region IDepthInterval Members

    /// <summary>
    /// As a depth interval the construction runs from RKB down to the Depth attribute and has no
    /// parent interval.
    /// </summary>
    public double Top
    {
      get { return sRKB; }
    }

    public double? Bottom
    {
      get { return sDepth; }
    }

    public IDepthInterval ParentDepthInterval
    {
      get { return null; }
    }
    #endregion

  }
}
