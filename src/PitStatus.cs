/*
 * Pit status entry. The three constants are object IDs that Pit.GetVolumeInPits compares with a
 * pit's status link, and GetInstance fetches a status by ID from DM_PitStatuses.
 */
using Kernel.Data;
using Kernel;

namespace DataModel
{
  [RealisationOf("PitStatus")]
  public class PitStatus : DMObject
  {
    public const long Active = 1000L;
    public const long Reserve = 2000L;
    public const long Nonactive = 3000L;
    public PitStatus(DMObjectList aList)
      : base(aList)
    {
    }

    public static PitStatus GetInstance(DataManager aDataManager, long aID)
    {
      return aDataManager.GetObjects("DM_PitStatuses").GetObject(aID) as PitStatus;
    }
}
}
