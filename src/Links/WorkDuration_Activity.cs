/*
 * A link from a WorkDuration to an Activity that rejects any activity already linked by a
 * WorkDuration in the same list, so one activity cannot be picked twice for that list.
 */
using System.Collections.Generic;
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel.Links
{
  [RealisationOf("WorkDuration_Activity")]
  public class WorkDuration_Activity : DMLink
  {
    protected override bool InternalCanBeUsed(Kernel.Data.DMObject aObject)
    {
      // The comparison is by reference against each entry's current activity.
      foreach (WorkDuration wd in (Owner as WorkDuration).List)
        if (wd.Activity == (aObject as Activity))
          return false;

      return true;
    }

    public WorkDuration_Activity(DMObject aOwner, RelationShip aDescriptor)
      : base(aOwner, aDescriptor)
    {

    }
  }
}
