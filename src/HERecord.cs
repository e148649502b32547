/*
 * Derives one kill sheet record from its stroke count: the pumped kill mud volume, the depth it
 * reaches, that depth's TVD, the time it is reached, and static, dynamic and circulating
 * pressures. Inputs come from KS, the owning Killsheet, and well geometry comes from CP, that
 * sheet's Checkpoint. Results chain from Strokes to KillMudVolume to MD, then to TVD and the
 * pressures.
 */
using System;

using Kernel;
using Kernel.Data;
using Kernel.Description;

using CalcLibrary;

namespace DataModel
{
  [RealisationOf("HERecord")]
  public class HERecord : DMObject
  {
    #region Declaration
    /// <summary>
    /// Null when the owner is not a Killsheet, which also makes CP null.
    /// </summary>
    public Killsheet KS { get { return Owner as Killsheet; } }

    public Checkpoint CP { get { return KS == null ? null : KS.Checkpoint; } }

    #region Properties

    #region Data
    #region MD
    public double? sMD { get { return GetDouble("MD"); } }

    #endregion

    #region TVD
    public double? sTVD { get { return GetDouble("TVD"); } }

    #endregion

    #region Strokes
    /// <summary>
    /// Throws InvalidOperationException through .Value when Strokes is unset, so the Get methods
    /// null-check it first.
    /// </summary>
    public double sStrokes {
      get { return GetDouble("Strokes").Value; }
      set { SetValue("Strokes", value, true); }
    }
    #endregion

    #region TimePoint
    public DateTime? TimePoint { get { return (DateTime?)GetValue("TimePoint", false); } }

    #endregion

    #region KillMudVolume
    public double sKillMudVolume { get { return GetDouble("KillMudVolume").Value;  } }

    #endregion

    #region StaticPressure
    public double? sStaticPressure { get { return GetDouble("StaticPressure"); } }

    #endregion

    #region DynamicPressure
    public double? sDynamicPressure { get { return GetDouble("DynamicPressure"); } }

    #endregion

    #region CirculatingPressure
    public double? sCirculatingPressure { get { return GetDouble("CirculatingPressure"); } }
    #endregion
    #endregion

    #region Descriptor
    #endregion
    #endregion
    #endregion

    #region Methods
    #region Dats
    /// <summary>
    /// Walks pipe sections in list order, summing capacity in barrels and length in feet, until the
    /// volume fits inside a section, then interpolates within that section. Example: sections of 10
    /// bbl over 1000 ft and 20 bbl over 1000 ft with 15 bbl give 1000 + 5 / 0.02 = 1250 ft,
    /// returned in metres. A larger volume yields the total length.
    /// </summary>
    public object GetMD() {
      double? lRes = null;
      if (CP != null && CP.WellConstruction != null && CP.WellConstruction.PipeSections.Count > 0) {
        double lCurDep = 0, lPrevAnVol = 0;
        // Converted from cubic metres to barrels to match the capacity unit.
        double lVol = Converter.Volume.m3_to_bbl((double)GetKillMudVolume());
        for (int i = 0; i <= CP.WellConstruction.PipeSections.Count - 1; i++) {
          PipesSection lPS = CP.WellConstruction.PipeSections[i] as PipesSection;
          double lPSCap = (double)lPS.GetValue("Capacity", DMConstants.mu_Barrel);
          if (lVol < lPrevAnVol + lPSCap) {
            double lLogAnVol = lPSCap / (double)lPS.GetValue("Length", DMConstants.mu_Foot);
            lRes = lCurDep + ((lVol - lPrevAnVol) / lLogAnVol);
            break;
          }
          lPrevAnVol += lPSCap;
          lCurDep += (double)lPS.GetValue("Length", DMConstants.mu_Foot);
          lRes = lCurDep;
        }
      }
      return lRes != null ? Converter.Length.ft_to_m(lRes.Value) : lRes;
    }

    public object GetTVD() {
      ObjectValueIsNullException.Check(this, "MD");
      return CP == null ? null : CP.WellConstruction == null ? null : CP.WellConstruction.GetTVD(sMD.Value);
    }

    /// <summary>
    /// Adds Strokes / SCR minutes to the start time: 300 strokes at SCR 30 give 10 minutes.
    /// </summary>
    public object GetTimePoint() {
      ObjectValueIsNullException.Check(this, "Strokes");
      ObjectValueOutOfBoundsException.Check(KS, "SCR", 0.0);
      ObjectValueOutOfBoundsException.Check(this, "Strokes", 0.0, null, BoundsRules.inNotEq);
      return KS.ActualStartingTime == null ? null : (DateTime?)KS.ActualStartingTime.Value.AddMinutes(sStrokes / KS.sSCR);
    }

    public object GetKillMudVolume() {
      ObjectValueIsNullException.Check(this, "Strokes");
      ObjectValueOutOfBoundsException.Check(KS, "SCSD", 0.0);
      return sStrokes * KS.sSCSD /1000;
    }

    /// <summary>
    /// Computes SIDP * (1 - TVD / HoleTVD): SIDP 600, TVD 2500 and HoleTVD 10000 give 450.
    /// </summary>
    public object GetStaticPressure() {
      ObjectValueIsNullException.Check(this, "TVD");
      ObjectValueIsNullException.Check(KS, "HoleTVD");
      ObjectValueOutOfBoundsException.Check(KS, "SIDP", 0.0);
      ObjectValueOutOfBoundsException.Check(KS, "HoleTVD", 0.0);
      double lSIDP = KS.sSIDP;
      double lICP = KS.sSIDP * (double)sTVD;
      double? li = lICP / KS.sHoleTVD;
      return li == null ? null : (double?)(lSIDP - (double)li);
    }

    /// <summary>
    /// Interpolates linearly from SCRP at MD 0 to FCP at HoleMD: SCRP 500, FCP 400, MD 5000 and
    /// HoleMD 10000 give 450.
    /// </summary>
    public object GetDynamicPressure() {
      ObjectValueIsNullException.Check(KS, "FCP");
      ObjectValueIsNullException.Check(this, "MD");
      ObjectValueIsNullException.Check(KS, "HoleMD");
      ObjectValueOutOfBoundsException.Check(KS, "SCRP", 0.0);
      ObjectValueOutOfBoundsException.Check(KS, "HoleMD", 0.0);
      return KS.sSCRP + (((double)KS.sFCP - KS.sSCRP) * (double)sMD / (double)KS.sHoleMD);
    }

    public object GetCirculatingPressure() {
      ObjectValueIsNullException.Check(this, "StaticPressure");
      ObjectValueIsNullException.Check(this, "DynamicPressure");
      return sStaticPressure.Value + sDynamicPressure.Value;
    }
    #endregion
    #endregion

    public HERecord(DMObjectList aList) : base(aList) { }
  }
}
