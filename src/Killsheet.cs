/*
 * Computes kill sheet values for a well from stored inputs and from its owning Checkpoint, which
 * supplies bit and hole depths, mud properties and the WellConstruction used for TVD lookups and
 * section volumes. Derived values feed one another: OMW, SIDP and HoleTVD give KMW, which with
 * SCRP gives FCP; LOP, MLOT and CasingTVD give MMW and then MAASP; annular and drill-string
 * volumes become stroke counts through SCSD, and stroke counts become times through SCR. Most
 * formulas read inputs in feet, psi, ppg or barrels through GetValue and convert the result back
 * with Converter. GetSourceValue trims the five computed times to whole seconds.
 */
using System;

using Kernel;
using Kernel.Data;
using Kernel.Description;

using CalcLibrary;

namespace DataModel
{
  [RealisationOf("Killsheet")]
  public class Killsheet : DMObjectEx
  {
    #region Declaration
    /// <summary>
    /// Null when the owner is not a Checkpoint; the CaptionLink getters and the volume methods then
    /// return null instead of throwing.
    /// </summary>
    public Checkpoint Checkpoint { get { return Owner as Checkpoint; } }

    public DMObjectList HERecords { get { return Childs("Killsheet_HERecords"); } }

    public DMObjectList DPPRecords { get { return Childs("Killsheet_DPPRecords"); } }

    #region Properties

    #region Data
    #region CaptionLink
    public double? sBitMD { get { return GetDouble("BitMD"); } }

    public double? sBitTVD { get { return GetDouble("BitTVD"); } }

    public double? sHoleMD { get { return GetDouble("HoleMD"); } }

    public double? sHoleTVD { get { return GetDouble("HoleTVD"); } }

    public double? sCasingTVD { get { return GetDouble("CasingTVD"); } }
    #endregion

    #region SCR
    /// <summary>
    /// Divisor for every stroke-to-minutes conversion, here and in HERecord.GetTimePoint; the
    /// getter throws InvalidOperationException through .Value when SCR is unset.
    /// </summary>
    public double sSCR {
      get { return GetDouble("SCR").Value; }
      set { SetValue("SCR", value, true); }
    }
    #endregion

    #region SCRP
    public double sSCRP {
      get { return GetDouble("SCRP").Value; }
      set { SetValue("SCRP", value, true); }
    }
    #endregion

    #region SCSD
    /// <summary>
    /// Divided by 1000 to give the per-stroke volume that turns volumes into stroke counts, here
    /// and in HERecord.GetKillMudVolume.
    /// </summary>
    public double sSCSD {
      get { return GetDouble("SCSD").Value; }
      set { SetValue("SCSD", value, true); }
    }
    #endregion

    #region OMW
    public double? sOMW { get { return GetDouble("OMW"); } }
    #endregion

    #region SIDP
    public double sSIDP {
      get { return GetDouble("SIDP").Value; }
      set { SetValue("SIDP", value, true); }
    }
    #endregion

    #region SICP
    public double sSICP {
      get { return GetDouble("SICP").Value; }
      set { SetValue("SICP", value, true); }
    }
    #endregion

    #region PitGain
    public double sPitGain {
      get { return GetDouble("PitGain").Value; }
      set { SetValue("PitGain", value, true); }
    }
    #endregion

    #region LOP
    public double sLOP {
      get { return GetDouble("LOP").Value; }
      set { SetValue("LOP", value, true); }
    }
    #endregion

    #region MLOT
    public double sMLOT {
      get { return GetDouble("MLOT").Value; }
      set { SetValue("MLOT", value, true); }
    }
    #endregion

    #region KMW
    public double? sKMW { get { return GetDouble("KMW"); } }
    #endregion

    #region MMW
    public double? sMMW { get { return GetDouble("MMW"); } }
    #endregion

    #region ICP
    public double? sICP { get { return GetDouble("ICP"); } }
    #endregion

    #region FCP
    public double? sFCP { get { return GetDouble("FCP"); } }

    #endregion

    #region MAASP
    public double? sMAASP { get { return GetDouble("MAASP"); } }

    #endregion

    #region InfluxType
    public byte? sInfluxType { get { return GetByte("InfluxType"); } }
    #endregion

    #region InfluxWeight
    public double? sInfluxWeight { get { return GetDouble("InfluxWeight"); } }
    #endregion

    #region InfluxHeight
    public double? sInfluxHeight { get { return GetDouble("InfluxHeight"); } }
    #endregion

    #region AVolume
    public double? sAVolume { get { return GetDouble("AVolume"); } }

    #endregion

    #region ACVolume
    public double? sACVolume { get { return GetDouble("ACVolume"); } }
    #endregion

    #region AOHVolume
    public double? sAOHVolume { get { return GetDouble("AOHVolume"); } }
    #endregion

    #region DSCapacity
    public double? sDSCapacity { get { return GetDouble("DSCapacity"); } }
    #endregion

    #region TotalVolume
    public double? sTotalVolume { get { return GetDouble("TotalVolume"); } }
    #endregion

    #region SurfaceToBitStks
    public int? sSurfaceToBitStks { get { return GetInt32("SurfaceToBitStks"); } }
    #endregion

    #region BitToShoeStks
    public int? sBitToShoeStks { get { return GetInt32("BitToShoeStks"); } }

    #endregion

    #region ShoeToBOPStks
    public int? sShoeToBOPStks { get { return GetInt32("ShoeToBOPStks"); } }

    #endregion

    #region BitToBOPStks
    public int? sBitToBOPStks { get { return GetInt32("BitToBOPStks"); } }

    #endregion

    #region KillWellStks
    public int? sKillWellStks { get { return GetInt32("KillWellStks"); } }
    #endregion

    #region UseDiviations
    public bool UseDiviations {
      get { return GetBoolean("UseDiviations").Value; }
      set { SetValue("UseDiviations", value); }
    }
    #endregion

    #region StrokeIncrement
    public int sStrokeIncrement {
      get { return GetInt32("StrokeIncrement").Value; }
      set { SetValue("StrokeIncrement", value, true); }
    }

    #endregion

    #region ActualStartingTime
    /// <summary>
    /// Base time for HERecord.GetTimePoint; while it is null, every record's TimePoint is null.
    /// </summary>
    public DateTime? ActualStartingTime {
      get { return (DateTime?)GetValue("ActualStartingTime", false); }
      set { SetValue("ActualStartingTime", value); }
    }
    #endregion
    #endregion

    #region Descriptor
    #endregion
    #endregion
    #endregion

    #region Methods
    #region Data
    #region CaptionLink
    /// <summary>
    /// Each CaptionLink getter walks Checkpoint and WellConstruction with nested conditionals and
    /// returns null at the first missing link.
    /// </summary>
    public object GetBitMD() {
      return Checkpoint == null ? null : (double?)Checkpoint.sBitDepth;
    }

    public object GetBitTVD() {
      return Checkpoint == null ? null : Checkpoint.WellConstruction == null ? null : Checkpoint.WellConstruction.GetTVD(Checkpoint.sBitDepth);
    }

    public object GetHoleMD() {
      return Checkpoint == null ? null : (double?)Checkpoint.sHoleDepth;
    }

    /// <summary>
    /// Reads the stored HoleMD rather than calling GetHoleMD, so HoleTVD follows whatever value
    /// HoleMD holds.
    /// </summary>
    public object GetHoleTVD() {
      return Checkpoint == null ? null : Checkpoint.WellConstruction == null ? null : sHoleMD == null ? null : Checkpoint.WellConstruction.GetTVD(sHoleMD.Value);
    }

    public object GetCasingMD() {
      return Checkpoint == null ? null : Checkpoint.WellConstruction == null ? null : Checkpoint.WellConstruction.sShoeDepth;
    }

    public object GetCasingTVD() {
      return Checkpoint == null ? null : Checkpoint.WellConstruction == null ? null : Checkpoint.WellConstruction.sShoeDepth == null ? null : Checkpoint.WellConstruction.GetTVD(Checkpoint.WellConstruction.sShoeDepth.Value);
    }
    #endregion

    public object GetOMW() {
      // Unlike the depth getters, a missing checkpoint or missing mud properties throws
      // ObjectValueCustomException instead of returning null.
      if (Checkpoint == null || Checkpoint.MudProperties == null) { throw new ObjectValueCustomException(this, "OMW", "The mud properties of  is not filled"); }
      return Checkpoint.MudProperties.MudWeight;
    }

    /// <summary>
    /// Divides SIDP in psi by HoleTVD in feet and by 0.052, adds OMW in ppg, and converts the sum
    /// to kg/m3. Example: SIDP 520, HoleTVD 10000 ft and OMW 10 ppg give 1.0 + 10 = 11 ppg.
    /// </summary>
    public object GetKMW() {
      ObjectValueIsNullException.Check(this, "OMW");
      ObjectValueIsNullException.Check(this, "HoleTVD");
      ObjectValueOutOfBoundsException.Check(this, "OMW", 0.0);
      ObjectValueOutOfBoundsException.Check(this, "SIDP", 0.0);
      ObjectValueOutOfBoundsException.Check(this, "HoleTVD", 0.0);
      double lTVD = (double)GetValue("HoleTVD", DMConstants.mu_Foot);
      double lMW = (double)GetValue("OMW", DMConstants.mu_PoundPerGallon);
      return Converter.Density.ppg_to_kgm3((double)GetValue("SIDP", DMConstants.mu_PoundPerSquareInch) / lTVD / 0.052 + lMW);
    }

    /// <summary>
    /// Same shape as GetKMW, using LOP, CasingTVD and MLOT: LOP 780 psi at 5000 ft with MLOT 12 ppg
    /// gives 3 + 12 = 15 ppg, returned in kg/m3.
    /// </summary>
    public object GetMMW() {
      ObjectValueIsNullException.Check(this, "CasingTVD");
      ObjectValueOutOfBoundsException.Check(this, "LOP", 0.0);
      ObjectValueOutOfBoundsException.Check(this, "MLOT", 0.0);
      ObjectValueOutOfBoundsException.Check(this, "CasingTVD", 0.0);
      double lTVD = (double)GetValue("CasingTVD", DMConstants.mu_Foot);
      double lMW = (double)GetValue("MLOT", DMConstants.mu_PoundPerGallon);
      return Converter.Density.ppg_to_kgm3((double)GetValue("LOP", DMConstants.mu_PoundPerSquareInch) / lTVD / 0.052 + lMW);
    }

    /// <summary>
    /// Adds the stored values directly with no unit conversion, unlike the other pressures here.
    /// </summary>
    public object GetICP() {
      ObjectValueOutOfBoundsException.Check(this, "SIDP", 0.0);
      ObjectValueOutOfBoundsException.Check(this, "SCRP", 0.0);
      return sSIDP + sSCRP;
    }

    /// <summary>
    /// Scales SCRP by KMW / OMW and converts psi to kPa: SCRP 500, KMW 11 and OMW 10 give 550 psi.
    /// KMW must be available, so this also depends on GetKMW's inputs.
    /// </summary>
    public object GetFCP() {
      ObjectValueIsNullException.Check(this, "OMW");
      ObjectValueIsNullException.Check(this, "KMW");
      ObjectValueOutOfBoundsException.Check(this, "OMW", 0.0);
      ObjectValueOutOfBoundsException.Check(this, "SCRP", 0.0);
      double lOMW = (double)GetValue("OMW", DMConstants.mu_PoundPerGallon);
      double lKMW = (double)GetValue("KMW", DMConstants.mu_PoundPerGallon);
      return Converter.Pressure.psi_to_kPa((double)GetValue("SCRP", DMConstants.mu_PoundPerSquareInch) * (lKMW / lOMW));
    }

    /// <summary>
    /// Computes (MMW - OMW) * 0.052 * CasingTVD in psi and converts it to kPa: MMW 14, OMW 10 and
    /// 5000 ft give 1040 psi.
    /// </summary>
    public object GetMAASP() {
      ObjectValueIsNullException.Check(this, "OMW");
      ObjectValueIsNullException.Check(this, "MMW");
      ObjectValueIsNullException.Check(this, "CasingTVD");
      ObjectValueOutOfBoundsException.Check(this, "OMW", 0.0);
      ObjectValueOutOfBoundsException.Check(this, "CasingTVD", 0.0);
      double lTVD = (double)GetValue("CasingTVD", DMConstants.mu_Foot);
      double lOMW = (double)GetValue("OMW", DMConstants.mu_PoundPerGallon);
      return Converter.Pressure.psi_to_kPa(((double)GetValue("MMW", DMConstants.mu_PoundPerGallon) - lOMW) * 0.052 * lTVD);
    }

    /// <summary>
    /// Sorts InfluxWeight in ppg into bands: [1, 4) gives 1, [4, 7) gives 2, [7, 10) gives 3, and
    /// anything else, including values below 1 or from 10 up, gives 0; 5.5 ppg gives 2. The result
    /// is null only when InfluxWeight is unset.
    /// </summary>
    public object GetInfluxType() {
      byte? lRes = null;
      if (sInfluxWeight != null) {
        double lWgt = (double)GetValue("InfluxWeight", DMConstants.mu_PoundPerGallon);
        lRes = 0;
        if (lWgt >= 1 & lWgt < 4) { lRes = 1; }
        else if (lWgt >= 4 & lWgt < 7) { lRes = 2; }
        else if (lWgt >= 7 & lWgt < 10) { lRes = 3; }
      }
      return lRes;
    }

    /// <summary>
    /// Computes OMW - (SICP - SIDP) / (InfluxHeight * 0.052) and converts it to kg/m3: OMW 10, SICP
    /// 700, SIDP 600 and 500 ft give 10 - 100 / 26, about 6.15 ppg.
    /// </summary>
    public object GetInfluxWeight() {
      ObjectValueIsNullException.Check(this, "OMW");
      ObjectValueIsNullException.Check(this, "InfluxHeight");
      ObjectValueOutOfBoundsException.Check(this, "OMW", 0.0);
      ObjectValueOutOfBoundsException.Check(this, "SIDP", 0.0);
      ObjectValueOutOfBoundsException.Check(this, "SICP", 0.0);
      ObjectValueOutOfBoundsException.Check(this, "InfluxHeight", 0.0);
      double lHeight = (double)GetValue("InfluxHeight", DMConstants.mu_Foot);
      double lOMW = (double)GetValue("OMW", DMConstants.mu_PoundPerGallon);
      double lSP = (double)GetValue("SIDP", DMConstants.mu_PoundPerSquareInch);
      double lCP = (double)GetValue("SICP", DMConstants.mu_PoundPerSquareInch);
      return Converter.Density.ppg_to_kgm3(lOMW - ((lCP - lSP) / (lHeight * 0.052)));
    }

    /// <summary>
    /// Turns PitGain in barrels into a height by filling annular sections from the last in the list
    /// back to the first, interpolating within the section where the volume runs out. Example: a
    /// last section of 50 bbl over 1000 ft with a 20 bbl gain gives 20 / 0.05 = 400 ft, returned in
    /// metres. A gain that exceeds all sections yields their total length.
    /// </summary>
    public object GetInfluxHeight() {
      ObjectValueOutOfBoundsException.Check(this, "PitGain", 0.0);
      double? lRes = null;
      if (Checkpoint != null && Checkpoint.WellConstruction != null && Checkpoint.WellConstruction.AnnularSections.Count > 0) {
        double lCurDep = 0, lPrevAnVol = 0;
        double lVol = (double)GetValue("PitGain", DMConstants.mu_Barrel);
        for (int i = Checkpoint.WellConstruction.AnnularSections.Count - 1; i >= 0; i--) {
          AnnularSection lAS = Checkpoint.WellConstruction.AnnularSections[i] as AnnularSection;
          double lASVol =  (double)lAS.GetValue("Volume", DMConstants.mu_Barrel);
          if (lVol <= lPrevAnVol + lASVol) {
            double lLogAnVol = lASVol / (double)lAS.GetValue("Length", DMConstants.mu_Foot);
            lRes = lCurDep + ((lVol - lPrevAnVol) / lLogAnVol);
            break;
          }
          lPrevAnVol += lASVol;
          lCurDep += (double)lAS.GetValue("Length", DMConstants.mu_Foot);
        }
        // When no section held the volume, the summed length of every section is used.
        lRes = lRes == null ? lCurDep : lRes;
      }
      return lRes == null ? lRes : Converter.Length.ft_to_m(lRes.Value);
    }

    /// <summary>
    /// Sums sVolume over all annular sections; with no sections it returns 0, and it returns null
    /// only when the checkpoint or well construction is missing.
    /// </summary>
    public object GetAVolume() {
      double? lRes = null;
      if (Checkpoint != null && Checkpoint.WellConstruction != null) {
        foreach (AnnularSection lAS in Checkpoint.WellConstruction.AnnularSections) {
          lRes = lRes == null ? lAS.sVolume : lRes + lAS.sVolume;
        }
        lRes = lRes == null ? 0 : lRes;
      }
      return lRes;
    }

    /// <summary>
    /// Like GetAVolume but counts only sections whose HoleType is CasedHole; GetAOHVolume below
    /// does the same for OpenHole.
    /// </summary>
    public object GetACVolume() {
      double? lRes = null;
      if (Checkpoint != null && Checkpoint.WellConstruction != null) {
        foreach (AnnularSection lAS in Checkpoint.WellConstruction.AnnularSections) {
          if (lAS.HoleType == (byte)AS_HoleType.CasedHole) { lRes = lRes == null ? lAS.sVolume : lRes + lAS.sVolume; }
        }
        lRes = lRes == null ? 0 : lRes;
      }
      return lRes;
    }

    public object GetAOHVolume() {
      double? lRes = null;
      if (Checkpoint != null && Checkpoint.WellConstruction != null) {
        foreach (AnnularSection lAS in Checkpoint.WellConstruction.AnnularSections) {
          if (lAS.HoleType == (byte)AS_HoleType.OpenHole) { lRes = lRes == null ? lAS.sVolume : lRes + lAS.sVolume; }
        }
        lRes = lRes == null ? 0 : lRes;
      }
      return lRes;
    }

    public object GetDSCapacity() {
      return Checkpoint == null ? null : Checkpoint.WellConstruction == null ? null : (double?)Checkpoint.WellConstruction.sDSCapacity;
    }

    /// <summary>
    /// Adds the cased-hole and open-hole annular volumes to DSCapacity; annular sections of any
    /// other HoleType are left out, so this can differ from AVolume plus DSCapacity.
    /// </summary>
    public object GetTotalVolume() {
      ObjectValueIsNullException.Check(this, "ACVolume");
      ObjectValueIsNullException.Check(this, "AOHVolume");
      ObjectValueIsNullException.Check(this, "DSCapacity");
      return sACVolume.Value + sAOHVolume.Value + sDSCapacity.Value;
    }

    /// <summary>
    /// Divides the volume by SCSD / 1000 and rounds up so a partial stroke counts as a whole one:
    /// DSCapacity 10.05 with SCSD 100 gives 100.5, so 101 strokes. The other Stks methods apply the
    /// same formula to their own volumes.
    /// </summary>
    public object GetSurfaceToBitStks() {
      ObjectValueIsNullException.Check(this, "DSCapacity");
      ObjectValueOutOfBoundsException.Check(this, "SCSD", 0.0);
      return (int)Math.Ceiling(sDSCapacity.Value / (sSCSD / 1000));
    }

    /// <summary>
    /// Integer strokes divided by the double SCR give fractional minutes: 100 strokes at SCR 7 give
    /// about 14.29 minutes, which GetSourceValue later trims to 14 min 17 s.
    /// </summary>
    public object GetSurfaceToBitTime() {
      ObjectValueIsNullException.Check(this, "SurfaceToBitStks");
      ObjectValueOutOfBoundsException.Check(this, "SCR", 0.0);
      return TimeSpan.FromMinutes(sSurfaceToBitStks.Value / sSCR);
    }

    public object GetBitToShoeStks() {
      ObjectValueIsNullException.Check(this, "AOHVolume");
      ObjectValueOutOfBoundsException.Check(this, "SCSD", 0.0);
      return (int)Math.Ceiling(sAOHVolume.Value / (sSCSD / 1000));
    }

    public object GetBitToShoeTime() {
      ObjectValueIsNullException.Check(this, "BitToShoeStks");
      ObjectValueOutOfBoundsException.Check(this, "SCR", 0.0);
      return TimeSpan.FromMinutes(sBitToShoeStks.Value / sSCR);
    }

    public object GetShoeToBOPStks() {
      ObjectValueIsNullException.Check(this, "ACVolume");
      ObjectValueOutOfBoundsException.Check(this, "SCSD", 0.0);
      return (int)Math.Ceiling(sACVolume.Value / (sSCSD / 1000));
    }

    public object GetShoeToBOPTime() {
      ObjectValueIsNullException.Check(this, "ShoeToBOPStks");
      ObjectValueOutOfBoundsException.Check(this, "SCR", 0.0);
      return TimeSpan.FromMinutes(sShoeToBOPStks.Value / sSCR);
    }

    public object GetBitToBOPStks() {
      ObjectValueIsNullException.Check(this, "AVolume");
      ObjectValueOutOfBoundsException.Check(this, "SCSD", 0.0);
      return (int)Math.Ceiling(sAVolume.Value / (sSCSD / 1000));
    }

    public object GetBitToBOPTime() {
      ObjectValueIsNullException.Check(this, "BitToBOPStks");
      ObjectValueOutOfBoundsException.Check(this, "SCR", 0.0);
      return TimeSpan.FromMinutes(sBitToBOPStks.Value / sSCR);
    }

    /// <summary>
    /// Uses TotalVolume, so it shares that method's HoleType filter.
    /// </summary>
    public object GetKillWellStks() {
      ObjectValueIsNullException.Check(this, "TotalVolume");
      ObjectValueOutOfBoundsException.Check(this, "SCSD", 0.0);
      return (int)Math.Ceiling(sTotalVolume.Value / (sSCSD / 1000));
    }

    public object GetKillWellTime() {
      ObjectValueIsNullException.Check(this, "KillWellStks");
      ObjectValueOutOfBoundsException.Check(this, "SCR", 0.0);
      return TimeSpan.FromMinutes(sKillWellStks.Value / sSCR);
    }
    #endregion
    #endregion

    /// <summary>
    /// After the base lookup, rebuilds any of the five time results from days, hours, minutes and
    /// seconds, which drops the fractional second; other attributes and non-TimeSpan results pass
    /// through unchanged.
    /// </summary>
    public override object GetSourceValue(int aIndex, bool aCatchError) {
      var lRes = base.GetSourceValue(aIndex, aCatchError);

      var lDesc = Descriptor.Attributes[aIndex];
      if (lRes is TimeSpan && (lDesc.Code.Equals("SurfaceToBitTime") | lDesc.Code.Equals("BitToShoeTime") | lDesc.Code.Equals("ShoeToBOPTime") | lDesc.Code.Equals("BitToBOPTime") | lDesc.Code.Equals("KillWellTime"))) {
        TimeSpan lTS = (TimeSpan)lRes;
        lRes = new TimeSpan(lTS.Days, lTS.Hours, lTS.Minutes, lTS.Seconds);
      }
      return lRes;
    }

    public Killsheet(DMObjectList aList) : base(aList) { }
  }
}
