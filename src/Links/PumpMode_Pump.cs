/*
 * A link from a PumpMode to a Pump that offers the pumps of the rig reached through the mode's
 * checkpoint and AWD. It rejects a pump already chosen by any pump mode in the same list.
 */
using System.Collections.Generic;
using Kernel;
using Kernel.Description;


namespace DataModel.Links
{
  [RealisationOf("PumpMode_Pump")]
  public class PumpMode_Pump : Kernel.Data.DMLink
  {
    public override Kernel.Data.DMObjectList GetList()
    {
      PumpMode pm = Owner as PumpMode;
      
      // Any missing step on the path from the mode to the rig yields no list.
      if (
        pm == null ||
        pm.Checkpoint == null ||
        pm.Checkpoint.AWD == null ||
        pm.Checkpoint.AWD.Rig == null
        )
        return null;

      return pm.Checkpoint.AWD.Rig.Pumps;
    } 


    protected override bool InternalCanBeUsed(Kernel.Data.DMObject aObject)
    {
      Pump p = aObject as Pump;
      PumpMode owner = Owner as PumpMode;
      // When the candidate is not a Pump or the owner is not a PumpMode, the candidate is allowed.
      if ((p != null) && (owner != null))
      {
        foreach (PumpMode pm in owner.List)
          if (pm.Pump == p)
            return false;
      }

      return true;
    }


    public PumpMode_Pump(Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
      : base(aOwner, aDescriptor)
    {

    }
  }
}
