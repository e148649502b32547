/*
 * Describes one pipe: outer and inner diameter, name, and a link to its PipeType. Each diameter is
 * exposed twice, through GetDouble/SetValue with the flag false (ODm, IDm) and with it true (sODm,
 * sIDm); PipesSection reads the true-flag pair for its volume sums. IsRiser, IsCasing and
 * IsDrillPipe compare the linked type's ID with DMConstants values. Objects returns the DM_Pipes
 * list.
 */
using System;
using Kernel.Data;
using Kernel;
using CalcLibrary;

namespace DataModel
{
  [RealisationOf("Pipe")]
  public class Pipe : DMObjectEx
  {
    public PipeType PipeType
    {
      get { return GetLink("Pipe_PipeType").Object as PipeType; }
      set { GetLink("Pipe_PipeType").Object = value; }
    }

    public double ODm
    {
      // Nullable .Value throws InvalidOperationException when the attribute is empty, so every
      // diameter getter here needs a stored value.
      get { return GetDouble("ODm", false).Value; }
      set { SetValue("ODm", value, false); }
    }

    public double IDm
    {
      get { return GetDouble("IDm", false).Value; }
      set { SetValue("IDm", value, false); }
    }

    public double sODm
    {
      get { return GetDouble("ODm", true).Value; }
      set { SetValue("ODm", value, true); }
    }

    public double sIDm
    {
      get { return GetDouble("IDm", true).Value; }
      set { SetValue("IDm", value, true); }
    }

    public bool IsRiser
    {
      // With no linked PipeType this check and the two after it return false rather than throwing.
      get { return PipeType != null && PipeType.ID == DMConstants.pipetype_id_Riser; }
    }

    public bool IsCasing
    {
      get { return PipeType != null && PipeType.ID == DMConstants.pipetype_id_Casing; }
    }

    public bool IsDrillPipe
    {
      get { return PipeType != null && PipeType.ID == DMConstants.pipetype_id_Drill_pipe; }
    }

    public string Name { get { return GetAsString("Name"); } set { SetValue("Name", value); } }

    public Pipe(DMObjectList aList)
      : base(aList)
    {
    }

    public static DMObjectList Objects(DataManager dm)
    {
      return dm.GetObjects("DM_Pipes");
    }

  }
}
