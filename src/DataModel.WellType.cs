/*
 * Reference type for well types; Objects returns the data manager's list of them.
 */
using Kernel;
using Kernel.Description;
using Kernel.Data;

namespace DataModel
{
  [RealisationOf("WellType")]
  public class WellType : DMObject
  {
    public WellType(DMObjectList aList)
      : base(aList)
    {
    }

    public static DMObjectList Objects(DataManager dm)
    {
      return dm.GetObjects(DMConstants.dm_link_DM_WellTypes);
    }
  }
}
