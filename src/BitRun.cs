/*
 * Groups one bit and one drill string under a rig activity, and builds a display name from the bit
 * number and the activity's dates.
 */
using System;
using Kernel;
using Kernel.Data;

namespace DataModel
{
  [RealisationOf("BitRun")]
  public class BitRun : DMObject
  {
    public BitRun(DMObjectList aList)
      : base(aList)
    {
    }

    #region Properties
    public Bit Bit
    {
      get
      {
        return Childs("BitRun_Bit").First as Bit;
      }
    }

    public string Name
    {
      get { return GetAsString("Name"); }

    }

    public DrillString DrillString
    {
      get
      {
        return Childs("BitRun_DrillString").First as DrillString;
      }
    }
    #endregion Properties

    #region Functions
    /// <summary>
    /// Uses "..." for a missing bit number or an open end date, e.g. "Bit run [7] (start - ...)".
    /// The owning rig activity must exist, since its start date is always read.
    /// </summary>
    public object GetName()
    {
        string start = RigActivity.StartDate.ToString();
        string bit = Bit != null && !string.IsNullOrWhiteSpace(Bit.BitNo) ? Bit.BitNo : "...";
        string finish = RigActivity.EndDate.HasValue ? RigActivity.EndDate.Value.ToString() : "...";

        return string.Format("Bit run [{0}] ({1} - {2})", bit, start, finish);
    }
    #endregion Functions

    public RigActivity RigActivity
    {
        get 
        {
            return Owner as RigActivity;
        }
    }
  }
}
