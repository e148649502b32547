/*
 * Fails a casing string whose shoe depth lies below the depth at which its owner reports a
 * wellbore limit for the string's outer diameter. DoCheck gets that limiting depth through
 * ICasingStringOwner and compares it with sMDShoe. DoGetMessage asks the owner again and builds a
 * text showing the shoe depth, the limiting diameter and depth, and their unit abbreviations.
 */
using System;
using System.Collections.Generic;
using Kernel;
using Kernel.Data;

namespace DataModel.BusinessRules
{
  /// <summary>
  /// Тип объекта: CasingString
  /// Событие: при вычислении
  /// Описание: Глубина башмака обсадной колонны не может превышать ограничивающую глубину ствола скважины
  ///           для наружного диаметра колонны.
  /// </summary>
  [RealisationOf("BR_CasingString_ShoeMD_CanBeAchieved")]
  public class BR_CasingString_ShoeMD_CanBeAchieved : DataModel.BusinessRules.BR_CasingString
  {    

    public override bool DoCheck(CasingString CS)
    {
      // The limit is looked up only when the ODm attribute passes CheckAttributeBusinesRulles and
      // the owner implements ICasingStringOwner; otherwise it stays null.
      double? limitDepth = CS.CheckAttributeBusinesRulles("ODm", false) 
                                && (CS.Owner is ICasingStringOwner)
                                   ? (CS.Owner as ICasingStringOwner).GetLimitingDepthForDiameter(CS.sODm)
                                   : null;

      // With no limit there is nothing to compare, so the rule passes.
      if (!limitDepth.HasValue)
        return true;

      // Equal depths pass: with a limit of 2400, a shoe at 2400 passes and a shoe at 2500 fails.
      return (CS.sMDShoe <= limitDepth.Value);
    }

    public override string DoGetMessage(string brName, CasingString CS)
    {
      double od = CS.sODm;
      // od is passed by ref, so the owner may change it, and the message shows whatever diameter
      // od holds after the call.
      double limitDepth = (CS.Owner as ICasingStringOwner).GetLimitingDepthForDiameter(ref od).Value;

      return String.Format("[{0}].[{1}] = {2} ({3}) can not be achieved.\nWellbore has limiting diameter {4} ({5}) at depth {6} ({7})",
                            CS.GetAsString("CasingType"),
                            CS.AttributeName("MDShoe"),
                            CS.GetAsString("MDShoe"),
                            CS.List.DataManager.GetMUAbreviation(DMConstants.domain_Depth_Length),
                            CS.List.DataManager.UnitSystem.GetValueInUS(DMConstants.domain_HoleSize, od),
                            CS.List.DataManager.GetMUAbreviation(DMConstants.domain_HoleSize),
                            CS.List.DataManager.UnitSystem.GetValueInUS(DMConstants.domain_Depth_Length, limitDepth),
                            CS.List.DataManager.GetMUAbreviation(DMConstants.domain_Depth_Length)
                            );
    }
  }
}
