/*
 * Pipe type entry with a name. Raiser and Casing fetch the matching entry from the DM_PipeTypes
 * list by DMConstants ID, and give null when the object found is not a PipeType.
 */
using Kernel.Data;
using Kernel;

namespace DataModel
{
  [RealisationOf("PipeType")]
  public class PipeType: DMObject
  {
    public static PipeType Raiser(DataManager dm)
    {
      return Objects(dm).GetObject(DMConstants.pipetype_id_Riser) as PipeType;
    }

    public static PipeType Casing(DataManager dm)
    {
      return Objects(dm).GetObject(DMConstants.pipetype_id_Casing) as PipeType;
    }

    public string Name { get { return GetAsString("Name"); } set { SetValue("Name", value); } }
    public PipeType(DMObjectList aList)
      : base(aList)
    {
    }

    public static DMObjectList Objects(DataManager dm)
    {
      return dm.GetObjects("DM_PipeTypes");
    }
  }
}
