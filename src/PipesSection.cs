/*
 * Models one section of a pipe string in an ordered list, where each section links to a Pipe and
 * has a length. Top and bottom depths come from the lengths of the sections before it in the same
 * list, and volume, displacement and capacity come from the pipe's diameters and the section
 * length. When the owner is a ColumnPipe, the first section's length can be computed instead of
 * read. The section is also the ICumulativePressureLoss owner of its PLData child and adds losses
 * down the list. ReadData copies sections from the end of one list into another until a given
 * length is used up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Kernel.Data;
using Kernel;
using Kernel.Description;
using CalcLibrary;

namespace DataModel
{
  [RealisationOf("PipesSection")]
  public class PipesSection : DMObjectEx, IDepthInterval, ICumulativePressureLoss
  {
    public object GetODm()
    {
      ObjectRSNotSpecifiedException.Check(this, "PipesSection_Pipe");
      return Pipe.sODm;
    }

    /// <summary>
    /// Without a pipe the name falls back to Number; otherwise it is SequenceNumber and the pipe
    /// name joined by a dot, for example "2.Drill pipe".
    /// </summary>
    public object GetName()
    {
      if (Pipe == null)
        return Number.ToString();
      else
        return String.Format("{0}.{1}", SequenceNumber, Pipe.Name);
    }

    public object GetNumber()
    {
      // Index is zero-based, so the first section reports 1.
      return Index + 1;
    }

    /// <summary>
    /// Sums the lengths of the sections that come before this one in List. Example: lengths 100,
    /// 200 and 300 give tops 0, 100 and 300; GetBottom then gives 300 + 300 = 600 for the third.
    /// </summary>
    public object GetTop()
    {
      double rResult = 0;
      foreach (PipesSection x in List)
      {
        if (x == this)
          break;
        rResult += x.sLength;
      }
      return rResult;
    }

    public object GetBottom()
    {
      return sTop + sLength;
    }

    public object GetVolume()
    {
      ObjectRSNotSpecifiedException.Check(this, "PipesSection_Pipe");
      // Diameters are divided by 1000 before Volume.Cilinder; for example, sODm 127 is passed as
      // 0.127 together with the length. Displacement uses the ring between outer and inner
      // diameter, and capacity uses the inner diameter alone.
      return Volume.Cilinder(Pipe.sODm / 1000, sLength);
    }

    public object GetDisplacement()
    {
      ObjectRSNotSpecifiedException.Check(this, "PipesSection_Pipe");
      return Volume.Cilinder(Pipe.sODm / 1000, Pipe.sIDm / 1000, sLength);
    }

    public object GetCapacity()
    {
      ObjectRSNotSpecifiedException.Check(this, "PipesSection_Pipe");
      return Volume.Cilinder(Pipe.sIDm / 1000, sLength);
    }

    #region Свойства

    public Pipe Pipe
    {
      get { return GetLink("PipesSection_Pipe").Object as Pipe; }
      set { GetLink("PipesSection_Pipe").Object = value; }
    }

    public string Name { get { return GetAsString("Name"); } }

    public int Number { get { return GetInt32("Number", false).Value; } set { SetValue("Number", value); } }

    public int SequenceNumber { get { return GetInt32("SequenceNumber", false).Value; } set { SetValue("SequenceNumber", value); } }

    public double sODm { get { return GetDouble("ODm", true).Value; } }

    public double sLength { get { return GetDouble("Length", true).Value; } set { SetValue("Length", value, true); } }

    public double sTop { get { return GetDouble("Top", true).Value; } }

    public double sBottom { get { return GetDouble("Bottom", true).Value; } }

    public double? sCapacity { get { return GetDouble("Capacity", true); } }

    // OverRide...
    public override object GetSourceValue(int aIndex, bool aCatchError)
    {
      // For the first section of a ColumnPipe that has IsFirstSectionPipeCalculated set, Length is
      // replaced by sMaxColumnLength minus sColumnLengthForCalcFirstSection, for example 3000 −
      // 2500 = 500. It is null when no maximum is set. Every other attribute and section goes to
      // the base lookup.
      if (Descriptor.Attributes[aIndex].Code.Equals("Length")
         && Index == 0 && ColumnPipe != null && ColumnPipe.IsFirstSectionPipeCalculated)
      {
        if (ColumnPipe.sMaxColumnLength.HasValue)
          return ColumnPipe.sMaxColumnLength.Value - ColumnPipe.sColumnLengthForCalcFirstSection;
        else
          return null;
      }
      else
        return base.GetSourceValue(aIndex, aCatchError);
    }

    public double ODm { get { return GetDouble("ODm", false).Value; } }

    public double IDm { get { return GetDouble("IDm", false).Value; } }

    public PLData PLData { get { return Childs("PS_PLData").First as PLData; } }

    #endregion  

    /// <summary>
    /// Walks aFrom from its last section upwards, giving each copied section the same Pipe and a
    /// length clipped to what is left of aBottom.
    /// </summary>
    public static void ReadData(DMObjectList aFrom, DMCalcObjectList aTo, double aBottom)
    {
      for (int i = aFrom.Count - 1; i >= 0; i--)
      {
        PipesSection fromSourcePipeSection = aFrom[i] as PipesSection;
        ObjectRSNotSpecifiedException.Check(fromSourcePipeSection, "PipesSection_Pipe");
        PipesSection toPipeSection = (aTo != null ? aTo.New(0) : aTo.New()) as PipesSection;
        if (aTo == null)
          toPipeSection.SequenceNumber = 0;
        toPipeSection.Pipe = fromSourcePipeSection.Pipe;
        // The remainder drops by the full source length, not the clipped one. Example: aBottom 250
        // with sections (from the end) of 100 and 200 copies 100, leaves 150, copies 150, then
        // reaches −50 and stops, so the copies total exactly 250.
        toPipeSection.sLength = Math.Min(aBottom, fromSourcePipeSection.sLength);
        aBottom -= fromSourcePipeSection.sLength;
        if (aBottom <= 0)
          break;
      }
    }

    #region IDepthInterval Members

    public double Top
    {
      get { return sTop; }
    }

    public double? Bottom
    {
      get { return sBottom; }
    }

    public IDepthInterval ParentDepthInterval
    {
      get { throw new NotImplementedException(); }
    }

    #endregion

    public bool IsUsedInColumn
    {
      get {
        // A section counts only when a pipe is linked, both of its diameters are positive, the
        // outer is larger than the inner, and the section's own Length reads as an empty string.
        return Pipe != null
          && Pipe.sODm > 0 && Pipe.sIDm > 0
          && Pipe.sODm > Pipe.sIDm
          && this["Length"] == String.Empty;
      }
    }

    public ColumnPipe ColumnPipe { get { return Owner as ColumnPipe; } }

    public override string ToString()
    {
      // Shows outer diameter and weight, each with its unit abbreviation, then the pipe name; "??"
      // stands in for the numbers when no pipe is linked.
      return String.Format("{0} {1}, {2} {3}, {4}",
        Pipe != null ? Pipe.GetAsString("ODm") : "??", DataManager.GetMUAbreviation(DMConstants.domain_HoleSize),
        Pipe != null ? Pipe.GetAsString("Weight") : "??", DataManager.GetMUAbreviation(DMConstants.domain_PipeWeight),
        Pipe != null ? Pipe.GetValue("Name") : "");
    }

    public PipesSection(DMObjectList aList)
      : base(aList)
    { }

    /// <summary>
    /// Starts from the recipient's own loss and adds the loss of each earlier section's PLData,
    /// stopping at the section that owns the recipient. Example: losses 5, 3 and 2 on sections 0–2,
    /// with the recipient on section 2, give 2 + 5 + 3 = 10.
    /// </summary>
    double? ICumulativePressureLoss.GetValue(PLData aRecipient)
    {
      double? rResult = aRecipient.sPressureLoss;
      foreach (PipesSection x in List)
      {
        if (x.PLData == aRecipient) 
          break;
        if (x.PLData != null)
          rResult += x.PLData.sPressureLoss;
      }
      return rResult;
    }
  }
}
