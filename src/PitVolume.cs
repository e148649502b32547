/*
 * Records a volume for a linked Pit. Find returns the first record whose pit has the given name;
 * records with no pit are skipped, and null comes back when nothing matches.
 */
using System;
using Kernel.Data;
using Kernel;

namespace DataModel
{
  [RealisationOf("PitVolume")]
  public class PitVolume: DMObject
  {
    public PitVolume(DMObjectList aList)
      : base(aList)
    {
    }

    public double sVolume
    {
      get { return GetDouble("Volume", true).Value; }
      set { SetValue("Volume", value, true); }
    }

    public Pit Pit
    {
      get { return GetLink("PitVolume_Pit").Object as Pit; }
      set { GetLink("PitVolume_Pit").Object = value; }
    }

    public static PitVolume Find(DMObjectList aList, string aPitName)
    {
      foreach (PitVolume x in aList)
        if (x.Pit != null && x.Pit.Name.Equals(aPitName))
          return x;
      return null;
    }
  }
}
