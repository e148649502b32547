/*
 * Validation rules for Bit objects. BR_Bit resolves the data source to a Bit, either directly or
 * as a DMLink's owner, and throws BRCantBeApliedException when it cannot. It then delegates to the
 * DoCheck and DoGetMessage that each subclass overrides. The subclasses check mandatory fields,
 * the ordering of sizes and depths, that a finished run has an out depth, and that the in depth
 * does not lie below what earlier runs in the same well section reached. Several messages use the
 * rule's Name as a format string filled with the bit and its attribute names.
 */
using System;
using System.Collections.Generic;
using Kernel.Data;
using Kernel.Description;
using Kernel;

namespace DataModel.BusinessRules
{
  public class BR_Bit : CustomBusinessRule
  {
    private Bit GetBit(object ds)
    {
      // A DMLink source yields its owner, so the rule also applies when a link changes, and any
      // other non-Bit source gives null.
      return (ds is DMLink) ? (ds as DMLink).Owner as Bit : ds as Bit;
    }

    protected virtual bool DoCheck(Bit Bit)
    {
      return true;
    }

    protected virtual string DoGetMessage(string brName, Bit Bit)
    {
      return brName;
    }

    public override bool Check(BusinessRule aBusinessRule, object aDataSource)
    {
      Bit Bit = GetBit(aDataSource);
      if (Bit != null)
        return DoCheck(Bit);
      else
        throw new BRCantBeApliedException(aBusinessRule, aDataSource);
    }

    public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
    {
      // This does not throw, so a source that is not a Bit reaches DoGetMessage as null.
      return DoGetMessage(aBusinessRule.Name, GetBit(aDataSource));
    }
  }


  [RealisationOf("BR_Bit_BitNo_Mandatory")]
  public class BR_Bit_BitNo_Mandatory : BR_Bit
  {
    protected override bool DoCheck(Bit Bit)
    {
      // BitNo is trimmed before it is measured, so a value of only spaces fails just like an empty
      // one.
      return Bit.BitNo.Trim().Length > 0;
    }


    protected override string DoGetMessage(string brName, Bit Bit)
    {
      return ObjectValueIsNullException.GetMessage(Bit, "BitNo");
    }
  }


  [RealisationOf("BR_Bit_BitModel_Mandatory")]
  public class BR_Bit_BitModel_Mandatory : BR_Bit
  {
    protected override bool DoCheck(Bit Bit)
    {
      return Bit.BitModel != null;
    }


    protected override string DoGetMessage(string brName, Bit Bit)
    {
      return DMLinkIsMandatoryException.GetMessage(Bit, Bit.Descriptor.GetRS("Bit_BitModel"));
    }
  }


  [RealisationOf("BR_Bit_BitSize_Mandatory")]
  public class BR_Bit_BitSize_Mandatory : BR_Bit
  {
    protected override bool DoCheck(Bit Bit)
    {
      return Bit.BS != null;
    }


    protected override string DoGetMessage(string brName, Bit Bit)
    {
      return ObjectValueIsNullException.GetMessage(Bit, "BS");
    }
  }


  [RealisationOf("BR_Bit_HoleSize_Mandatory")]
  public class BR_Bit_HoleSize_Mandatory : BR_Bit
  {
    protected override bool DoCheck(Bit Bit)
    {
      return Bit.HS != null;
    }


    protected override string DoGetMessage(string brName, Bit Bit)
    {
      return ObjectValueIsNullException.GetMessage(Bit, "HS");
    }
  }

  [RealisationOf("BR_Bit_HoleSize_NotLessBitSize")]
  public class BR_Bit_HoleSize_NotLessBitSize : BR_Bit
  {
    protected override bool DoCheck(Bit Bit)
    {
      // If either size is missing there is nothing to compare, so the rule passes. Equal sizes
      // pass.
      if ((Bit.sBS == null) || (Bit.sHS == null))
        return true;
      else
        return Bit.sHS.Value >= Bit.sBS.Value;
    }


    protected override string DoGetMessage(string brName, Bit Bit)
    {
      return string.Format(brName, Bit, Bit.AttributeName("HS"), Bit, Bit.AttributeName("BS"));
    }
  }


  [RealisationOf("BR_Bit_MDOut_NotLessMDIn")]
  public class BR_Bit_MDOut_NotLessMDIn : BR_Bit
  {
    protected override bool DoCheck(Bit Bit)
    {
      // With no out depth yet the rule passes. For example, MDIn 1000 with MDOut 950 fails, while
      // MDOut 1000 passes.
      if (Bit.sMDOut == null)
        return true;
      else
        return Bit.sMDOut.Value >= Bit.sMDIn;
    }


    protected override string DoGetMessage(string brName, Bit Bit)
    {
      return string.Format(brName, Bit, Bit.AttributeName("MDOut"), Bit, Bit.AttributeName("MDIn")) ;
    }
  }

  [RealisationOf("BR_Bit_MDOut_MandatoryForFinishedRun")]
  public class BR_Bit_MDOut_MandatoryForFinishedRun : BR_Bit
  {
    protected override bool DoCheck(Bit Bit)
    {
      // This passes when the end date and MDOut are both set or both missing. It fails when only
      // one is set, such as a finished activity with no MDOut, or an MDOut on an activity that has
      // not ended.
      if ((Bit.RigActivity.EndDate == null) || (Bit.sMDOut == null))
        return ((Bit.RigActivity.EndDate == null) && (Bit.sMDOut == null)) ? true : false;
      else
        return true;
    }


    protected override string DoGetMessage(string brName, Bit Bit)
    {
      return string.Format(brName, Bit, Bit.AttributeName("MDOut"), Bit.RigActivity);
    }
  }

  [RealisationOf("BR_Bit_MDInWithinWS")]
  public class BR_Bit_MDInWithinWS : BR_Bit
  {
    /// <summary>
    /// Gives the deepest point known to be reached in this bit's well section before this bit's
    /// activity. It starts from the larger of the rig's first section length and its RKB, or from
    /// the section's top MD when the section has a parent. It then raises that value to each
    /// earlier same-section bit's MDOut, or its MDIn when MDOut is missing.
    /// </summary>
    private double GetBottomDepth(Bit aBit)
    {
      AWD awd = aBit.GetParent("AWD") as AWD;
      double bDepth = Math.Max(awd.Rig.RigFirstSection.sLength, awd.Rig.sRKB);
      if (aBit.WellSection.ParentWellSection != null)
        bDepth = aBit.WellSection.sTopMD;

      // This walks backwards from the activity just before this bit's one. For example, a start of
      // 100 with earlier same-section runs out at 850 and 1200 gives 1200.
      for (int i = aBit.RigActivity.Index - 1; i >= 0; i--)
      {
        BitRun BitRun = (aBit.RigActivity.List[i] as RigActivity).BitRun;
        if (BitRun != null)
        {
          Bit Bit = BitRun.Bit;
          if (Bit.WellSection == aBit.WellSection)  // same WellSection
            bDepth = Math.Max(Bit.sMDOut ?? Bit.sMDIn, bDepth);
        }
      }
      return bDepth;
    }

    protected override bool DoCheck(Bit Bit)
    {
      if (Bit.WellSection == null)  // no check for existing WS
        return true;

      // MDIn may equal the bottom depth but may not exceed it.
      return Bit.sMDIn <= GetBottomDepth(Bit);
    }


    protected override string DoGetMessage(string brName, Bit Bit)
    {
      // The rule name is filled with the section name, the bottom depth converted to the user's
      // unit system, and the unit abbreviation, so GetBottomDepth is computed a second time here.
      return string.Format(brName,
                            Bit.WellSection.Name,
                            UnitSystem.GetValueInUS(Bit.DataManager.UnitSystem, DMConstants.domain_Depth_Length, GetBottomDepth(Bit)),
                            Bit.DataManager.GetMUAbreviation(DMConstants.domain_Depth_Length));
    }
  }
}
