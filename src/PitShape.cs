/*
 * Named pit shape entry; Objects returns the DM_PitShapes list from a DataManager.
 */
using Kernel.Data;
using Kernel;

namespace DataModel
{
  [RealisationOf("PitShape")]
  public class PitShape : DMObject
  {
    public string Name { get { return GetAsString("Name"); } set { SetValue("Name", value); } }
    public PitShape(DMObjectList aList)
      : base(aList)
    {
    }

    public static DMObjectList Objects(DataManager dm)
    {
      return dm.GetObjects("DM_PitShapes");
    }
  }
}
