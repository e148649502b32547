/*
 * Reference type for well functions; Objects returns the data manager's list of them.
 */
using Kernel;
using Kernel.Description;
using Kernel.Data;

namespace DataModel
{
  [RealisationOf("WellFunction")]
  public class WellFunction : DMObject
  {
    public static DMObjectList Objects(DataManager dm)
    {
      return dm.GetObjects(DMConstants.dm_link_DM_WellFunctions);
    }

    public WellFunction(DMObjectList aList)
      : base(aList)
    {
    }
  }
}
