/*
 * Describes a group of identical bit nozzles by size and quantity, and derives their flow area and
 * a short label.
 */
using System;
using Kernel;
using Kernel.Data;
using CalcLibrary;

namespace DataModel
{
  [RealisationOf("BitNozzle")]
  public class BitNozzle : DMObject
  {
    public BitNozzle(DMObjectList aList)
      : base(aList)
    {
    }

    #region Functions
    /// <summary>
    /// Area.Disk of the size times the count, so three nozzles give three times one nozzle's area.
    /// </summary>
    public object GetTFA()
    {
      return CalcLibrary.Area.Disk(Size) * Quantity;
    }

    /// <summary>
    /// Label such as 3x12 when Quantity is 3 and the Size text is 12.
    /// </summary>
    public object GetName()
    {
      return string.Format("{0}x{1}", Quantity, GetAsString("Size"));
    }
    #endregion Functions

    #region Properties
    public double TFA
    {
      get
      {
        return (double)GetDouble("TFA", true);
      }
    }

    public double Size
    {
      get
      {
        return (double)GetDouble("Size", true);
      }
      set
      {
        SetValue("Size", value, true);
      }
    }

    public int Quantity
    {
      get
      {
        return (int)GetInt32("Quantity", true);
      }
      set
      {
        SetValue("Quantity", value, true);
      }
    }
    

    #endregion Properties

    #region Static
    /// <summary>
    /// Joins every nozzle's ToString with "/" in list order; an empty list gives an empty string.
    /// </summary>
    public static string GetStringRepresentation(DMObjectList aList)
    {
      string ret = string.Empty;
      foreach (BitNozzle aBN in aList)
      {
        if (!ret.Equals(string.Empty))
        {
          ret += "/";
        }
        ret += aBN.ToString();
      }
      return ret;
    }
    #endregion Static
  }
}
