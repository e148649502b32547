/*
 * Models pressure-gradient points by true vertical depth, owned by a DWD that gives access to the
 * Rig and Well. Each point stores TVD and equivalent density, and derives pressure and gradient
 * from them, less an air gap when the rig's first section is a riser. The static EMW, Gradient and
 * Pressure find the points around a depth in list order and interpolate. New rows start at the
 * rig's RKB or copy the previous row, then snap TVD to a 50 grid.
 */
using System;
using System.Collections.Generic;
using Kernel.Data;
using Kernel;

namespace DataModel
{
  [RealisationOf("PressureGradient")]
  public class PressureGradient : DMObject
  {
    public object GetPressure()
    {
      // The air gap is sRKB minus sWaterDepth only when the rig's first section is a riser, and 0
      // otherwise; without a rig it is 0.
      double airGap = Rig != null && Rig.IsFirstSectionRiser ? Rig.sRKB - Rig.sWaterDepth : 0;
      return CalcPressure(sEqDensity, sTVD, airGap);
    }

    public object GetGradient()
    {
      // Example: pressure 23520 at TVD 2000 gives a gradient of 11.76.
      return CalcGradient(sPressure, sTVD);
    }

    public DWD DWD { get { return Owner as DWD; } }

    public Rig Rig { get { if (DWD == null) return null; return DWD.Rig; } }

    public Well Well { get { if (DWD == null) return null; return DWD.Well; } }
    
    public double TVD { get { return GetDouble("TVD", false).Value; } set { SetValue("TVD", value, false); } }

    public double sTVD { get { return GetDouble("TVD", true).Value; } set { SetValue("TVD", value, true); } }

    public double sPressure { get { return GetDouble("Pressure", true).Value; } }

    public double sGradient { get { return GetDouble("Gradient", true).Value; } }

    public double sEqDensity { get { return GetDouble("EqDensity", true).Value; } set { SetValue("EqDensity", value, true); } }

    /// <summary>
    /// Expects points in increasing TVD. A depth at or above the first point takes that point's
    /// value, a repeated TVD takes the later point, and a depth below the last point gives null.
    /// Example: (1000, 1100) and (2000, 1300) at depth 1500 give (1300·500 + 1100·500) / 1000 =
    /// 1200.
    /// </summary>
    public static double? EMW(DMObjectList aList, double aTVD)
    {
      PressureGradient pPrevious = null;
      foreach (PressureGradient x in aList.GetList())
      {
        if (aTVD <= x.sTVD)
        {
          if (pPrevious == null)
            return x.sEqDensity;
          if (pPrevious.sTVD == x.sTVD)
            return x.sEqDensity;
          return (x.sEqDensity * (aTVD - pPrevious.sTVD) + pPrevious.sEqDensity * (x.sTVD - aTVD)) / (x.sTVD - pPrevious.sTVD);
        }
        pPrevious = x;
      }
      return null;
    }

    /// <summary>
    /// Between two points the gradient is not interpolated directly; it comes from the interpolated
    /// pressure divided by aTVD.
    /// </summary>
    public static double? Gradient(DMObjectList aList, double aTVD)
    {
      PressureGradient pPrevious = null;
      foreach (PressureGradient x in aList.GetList())
      {
        if (aTVD <= x.sTVD)
        {
          if (pPrevious == null)
            return x.sGradient;
          if (pPrevious.sTVD == x.sTVD)
            return x.sGradient;
          double? pressure = Pressure(aList, aTVD);
          return pressure != null ? (double?)CalcGradient(pressure.Value, aTVD) : null;
        }
        pPrevious = x;
      }
      return null;
    }

    public static double? Pressure(DMObjectList aList, double aTVD)
    {
      PressureGradient pPrevious = null;
      foreach (PressureGradient x in aList.GetList())
      {
        if (aTVD <= x.sTVD)
        {
          if (pPrevious == null)
            return x.sPressure;
          if (pPrevious.sTVD == x.sTVD)
            return x.sPressure;
          // Between points, pressure is rebuilt from the interpolated EMW, using the air gap of
          // the deeper point's rig.
          double airGap = x.Rig != null && x.Rig.IsFirstSectionRiser ? x.Rig.sRKB - x.Rig.sWaterDepth : 0;
          double? emw = EMW(aList, aTVD);
          return emw != null ? (double?)CalcPressure(emw.Value, aTVD, airGap) : null;
        }
        pPrevious = x;
      }
      return null;
    }

    private static double CalcGradient(double FracPressure, double TVD)
    {
      return FracPressure / TVD;
    }

    private static double CalcPressure(double EMW, double TVD, double AirGap)
    {
      // Example: EMW 1200, TVD 2000 and air gap 0 give 1200 · 9.8 · 2000 / 1000 = 23520.
      return EMW * 9.8 * (TVD - AirGap) / 1000;
    }
    #region Overrides
    protected override void InternalFillNew()
    {
      // The first row starts at the rig's sRKB, or 0 without a rig; each later row copies the one
      // before it.
      if (Index == 0)
        sTVD = Rig != null ? Rig.sRKB : 0;
      else
        List[Index - 1].CopyTo(this, false);
    }

    protected override void CopyComplite(DMObject aSource)
    {
      double step = 50;
      // TVD is moved with Calculator.GetNextGridValue on a step of 50, so a copied row does not
      // keep its source's depth.
      TVD = Calculator.GetNextGridValue(TVD, step);
    }
    #endregion
    public PressureGradient(DMObjectList aList)
      : base(aList)
    { }
  }
}
