/*
 * Reference type for well trajectory profiles; Objects returns the data manager's list of them.
 */
using Kernel;
using Kernel.Description;
using Kernel.Data;

namespace DataModel
{
  [RealisationOf("WellTrajectoryProfile")]
  public class WellTrajectoryProfile : DMObject
  {
    public static DMObjectList Objects(DataManager dm)
    {
      return dm.GetObjects(DMConstants.dm_link_DM_WellTrajectoryProfiles);
    }

    public WellTrajectoryProfile(DMObjectList aList)
      : base(aList)
    {
    }
  }
}
