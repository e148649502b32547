/*
 * Holds pressure-loss results for one item: pressure loss, velocity, critical velocity, critical
 * flow rate, sReinoldsNumber and flow type, each read and written through DMObject's typed
 * attribute accessors. GetCumPressureLoss hands the object to its Owner when that owner implements
 * ICumulativePressureLoss, so the accumulation rule lives in the owner. The static PressureLoss
 * adds up the first PLData child of each object in a list.
 */
using Kernel.Data;
using Kernel;
namespace DataModel
{
  [RealisationOf("PLData")]
  public class PLData : DMObject
  {
    public PLData(DMObjectList aList)
      : base(aList)
    {
    }

    /// <summary>
    /// Returns null when the owner does not implement ICumulativePressureLoss; PipesSection does,
    /// and adds the losses of the sections before this one.
    /// </summary>
    public object GetCumPressureLoss()
    {
      if (Owner is ICumulativePressureLoss)
        return (Owner as ICumulativePressureLoss).GetValue(this);
      else
        return null;
    }

    public double? sPressureLoss { get { return GetDouble("PressureLoss", true); }
                                   set { SetValue("PressureLoss", value, true); } }

    public double? sVelocity { get { return GetDouble("Velocity", true); } set { SetValue("Velocity", value, true); } }

    public double? sCriticalVelocity {
      get { return GetDouble("CriticalVelocity", true); }
      set { SetValue("CriticalVelocity", value, true); }
    }

    public double? sCriticalFlowRate {
      get { return GetDouble("CriticalFlowRate", true); }
      set { SetValue("CriticalFlowRate", value, true); }
    }

    public double? sReinoldsNumber
    {
      get { return GetDouble("ReinoldsNumber", true); }
      set { SetValue("ReinoldsNumber", value, true); }
    }

    /// <summary>
    /// Nullable .Value throws InvalidOperationException when FlowType holds no value, so reading it
    /// needs the attribute to be set.
    /// </summary>
    public byte FlowType { get { return GetByte("FlowType", false).Value; } set { SetValue("FlowType", value); } }

    /// <summary>
    /// Objects whose first aRelationShip child is not a PLData are skipped, and an empty list gives
    /// null. Example: children with losses 2, 3 and 4 give 2, then 5, then 9.
    /// </summary>
    public static double? PressureLoss(DMObjectList aList, string aRelationShip)
    {
      double? rResult = null;
      foreach (DMObject x in aList)
      {
        PLData data = x.Childs(aRelationShip).First as PLData;
        if (data != null)
          if (rResult == null)
            rResult = data.sPressureLoss;
          else
            rResult += data.sPressureLoss;
      }
      return rResult;
    }
  }
}
