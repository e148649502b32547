/*
 * Rules for CasingString objects. The base resolves the source to a CasingString, either itself or
 * a DMLink's owner, and throws BRCantBeApliedException otherwise. Subclasses require a positive
 * outer diameter and length and a non-negative top depth. They also require an outer diameter no
 * larger than the rig's first-section inner diameter, and a top at or below the BOP stack bottom
 * when the first section is a riser. The two rig-based checks pass when the casing has no owner or
 * the rig's well geometry check returns false.
 */
using System.Collections.Generic;
using Kernel.Data;
using Kernel.Description;
using Kernel;

namespace DataModel.BusinessRules
{
  public class BR_CasingString : CustomBusinessRule
  {
    public virtual bool DoCheck(CasingString CS)
    {
      return true;
    }

    public virtual string DoGetMessage(string brName, CasingString CS)
    {
      return "";
    }

    public override bool Check(BusinessRule aBusinessRule, object aDataSource)
    {
      CasingString CS = aDataSource as CasingString;
      CS = (CS == null) && (aDataSource is DMLink) ? (aDataSource as DMLink).Owner as CasingString : CS;
      if (CS != null) 
        return DoCheck(CS);
        
      throw new BRCantBeApliedException(aBusinessRule, aDataSource);
    }

    public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
    {
      CasingString CS = aDataSource as CasingString;
      CS = (CS == null) && (aDataSource is DMLink) ? (aDataSource as DMLink).Owner as CasingString : CS;
      return DoGetMessage(aBusinessRule.Name, CS);
    }
  }


  [RealisationOf("BR_CasingString_ODm_LessThanRfsID")]
  public class BR_CasingString_ODm_LessThanRfsID : BR_CasingString
  {
    public override bool DoCheck(CasingString CS)
    {
      // Without an owner there is no rig to compare against, so rfs stays null and the rule
      // passes.
      RigFirstSection rfs = (CS.CSOwner != null) ? CS.CSOwner.Rig.RigFirstSection : null;
        
      // A non-positive ODm is the concern of the GreaterThanZero rule and passes here. The rule
      // also passes while the rig's geometry check returns false.
      if ((CS.sODm <= 0) ||
        (rfs == null) ||
        !rfs.Rig.CheckWellGeometryAttributes(false))
      {
        return true;
      }

      // Equality passes, so an ODm equal to the first section's IDm is allowed.
      return (CS.sODm <= (double)rfs.sIDm);
    }

    public override string DoGetMessage(string brName, CasingString CS)
    {
      // CSOwner is always set when Check has failed, because a missing owner makes Check pass.
      RigFirstSection rfs = CS.CSOwner.Rig.RigFirstSection;
      // The message gives the casing type, the ODm name, the first section and its IDm name, and
      // then the IDm value and pipe-size unit as the limit.
      return string.Format("[{0}].[{1}] can not be greater than the [{2}].[{3}].\nValue should be less then {4}({5})",
                            CS.GetAsString("CasingType"),
                            CS.AttributeName("ODm"),
                            rfs,
                            rfs.AttributeName("IDm"),
                            rfs.GetAsString("IDm"),
                            CS.List.DataManager.GetMUAbreviation(DMConstants.domain_PipeSize)
                            );
    }
  }
  #region Rules for CasingString
  [RealisationOf("BR_CasingString_ODm_GreaterThanZero")]
  public class BR_CasingString_ODm_GreaterThanZero : BR_CasingString
  {
    public override bool DoCheck(CasingString CS)
    {
      // Zero fails.
      return CS.sODm > 0;
    }

    public override string DoGetMessage(string brName, CasingString CS)
    {
      return string.Format("[{0}].[{1}] should be greater than 0", CS.GetAsString("CasingType"), CS.AttributeName("ODm"));
    }
  }


  [RealisationOf("BR_CasingString_Length_GreaterThanZero")]
  public class BR_CasingString_Length_GreaterThanZero : BR_CasingString
  {
    public override bool DoCheck(CasingString CS)
    {
      // Zero fails.
      return CS.sLength > 0;
    }

    public override string DoGetMessage(string brName, CasingString CS)
    {
      return string.Format("Value of [{0}].[{1}] should be greater than 0", CS.GetAsString("CasingType"), CS.AttributeName("Length"));
    }
  }


  [RealisationOf("BR_CasingString_TopMD_NotLessThanZero")]
  public class BR_CasingString_TopMD_NotLessThanZero : BR_CasingString
  {
    public override bool DoCheck(CasingString CS)
    {
      // Zero is allowed.
      return CS.sMDTop >= 0;
    }

    public override string DoGetMessage(string brName, CasingString CS)
    {
      return string.Format("Value of [{0}].[{1}] can not be less than 0", CS.GetAsString("CasingType"), CS.AttributeName("MDTop"));
    }
  }


  [RealisationOf("BR_LinerCasingString_TopMD_NotLessThanBopStackBottom")]
  public class BR_LinerCasingString_TopMD_NotLessThanBopStackBottom : BR_CasingString
  {
    /// <summary>
    /// A casing top must sit at or below the bottom of the BOP stack (first section length plus
    /// BOP stack length) when the first section is a riser.
    /// </summary>
    public override bool DoCheck(CasingString CS)
    {
      Rig rig = (CS.CSOwner != null) ? CS.CSOwner.Rig : null;
      // Negative tops are left to the TopMD rule. For example, a first section length of 30 and a
      // BOP stack length of 15 require an sMDTop of at least 45.
      if ((CS.sMDTop < 0) ||
          (rig == null) ||
          !rig.IsFirstSectionRiser ||
          !rig.CheckWellGeometryAttributes(false))
      {
          return true;
      }

      return (CS.sMDTop >= rig.RigFirstSection.sLength + rig.RigFirstSection.sBOPStackLength);
    }

    public override string DoGetMessage(string brName, CasingString CS)
    {
      // As with ODm, CSOwner is set whenever Check has failed.
      Rig rig = CS.CSOwner.Rig;
      // Placeholder {0} appears twice, so the casing type leads both sentences. The limit is
      // converted into the user's depth unit.
      return string.Format("{0} must be installed below the BOP stack.\n" +
                           "Value of [{0}].[{1}] should be greater or equal {2}({3})",
                            CS.GetAsString("CasingType"),
                            CS.AttributeName("MDTop"),
                            CS.List.DataManager.UnitSystem.GetValueInUS(DMConstants.domain_Depth_Length,
                                                                        rig.RigFirstSection.sLength + rig.RigFirstSection.sBOPStackLength),
                            CS.List.DataManager.GetMUAbreviation(DMConstants.domain_Depth_Length)
                            );
    }
  }
  #endregion
}
