/*
 * Attaches a free-text comment, stored in the Description attribute, to a Pit through the
 * PitComment_Pit link. The two Find overloads look the comment up by pit object or by pit name.
 */
using System;
using Kernel.Data;
using Kernel;

namespace DataModel
{
  [RealisationOf("PitComment")]
  public class PitComment : DMObject
  {
    public PitComment(DMObjectList aList)
      : base(aList)
    {
    }

    public string Comment
    {
      get { return GetAsString("Description"); }
      set { SetValue("Description", value); }
    }

    public Pit Pit
    {
      get { return GetLink("PitComment_Pit").Object as Pit; }
      set { GetLink("PitComment_Pit").Object = value; }
    }

    public static PitComment Find(DMObjectList aList, Pit aPit)
    {
      // A null pit gives null; otherwise the first link's ObjectID is compared with the pit's ID
      // and the first match is returned.
      if (aPit == null) return null;
      foreach (PitComment x in aList)
        if (x.GetLink(0).ObjectID == aPit.ID)
          return x;
      return null;
    }

    public static PitComment Find(DMObjectList aList, string aPit)
    {
      // Every comment in the list must have a linked pit, since its Name is read without a null
      // check.
      foreach (PitComment x in aList)
        if (x.Pit.Name.Equals(aPit))
          return x;
      return null;
    }
  }
}
