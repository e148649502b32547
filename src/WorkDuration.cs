/*
 * A data object recording how long work on an activity lasted, owned by a MudReport. The activity
 * is held in the object's first link and the duration is a stored TimeSpan value. The AWD is
 * reached through the owning report. Find searches a list for the entry linked to a given activity
 * ID.
 */
using System;
using Kernel;


namespace DataModel
{
  [RealisationOf("WorkDuration")]
  public class WorkDuration : Kernel.Data.DMObject
  {
    public WorkDuration(Kernel.Data.DMObjectList aList)
      : base(aList)
    {

    }

    public Activity Activity
    {
      get
      {
        return ActivityLink.Object as Activity;
      }
      set
      {
        ActivityLink.Object = value;
      }
    }

    public Kernel.Data.DMLink ActivityLink
    {
      get
      {
        return GetLink(0);
      }
    }

    public AWD AWD
    {
      get
      {
        // With no owning report there is no AWD, so this returns null.
        return (MudReport == null) ? null : MudReport.AWD;
      }
    }

    public MudReport MudReport
    {
      get
      {
        return Owner as MudReport;
      }
    }

    public TimeSpan Duration
    {
      get
      {
        return (TimeSpan)GetValue("Duration");
      }
      set
      {
        SetValue("Duration", value);
      }
    }

    public override string ToString()
    {
      // Without an activity the display text is empty.
      if (Activity == null)
        return "";
      return Activity.Name;
    }

    /// <summary>
    /// Matches on the linked object's ID and returns the first match, or null when no entry is
    /// linked to that activity.
    /// </summary>
    public static WorkDuration Find(Kernel.Data.DMObjectList aList, long aActivity)
    {
      foreach (WorkDuration wd in aList)
        if (wd.ActivityLink.ObjectID == aActivity)
          return wd;

      return null;
    }


  }
}
