/*
 * Named pit type entry with an ID constant for one type; Objects returns the DM_PitTypes list.
 */
using Kernel.Data;
using Kernel;

namespace DataModel
{
  [RealisationOf("PitType")]
  public class PitType: DMObject
  {
    public const long SandTrapID = 8000L;

    public string Name { get { return GetAsString("Name"); } set { SetValue("Name", value); } }
    public PitType(DMObjectList aList)
      : base(aList)
    {
    }

    public static DMObjectList Objects(DataManager dm)
    {
      return dm.GetObjects("DM_PitTypes");
    }
  }
}
