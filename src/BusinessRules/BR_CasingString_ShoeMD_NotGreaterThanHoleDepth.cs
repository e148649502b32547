/*
 * Fails a casing string whose shoe depth is greater than the hole depth its owner reports through
 * ICasingStringOwner.GetHoleMD. DoGetMessage asks for the same depth again so it can show it with
 * its unit.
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
  /// Описание: Глубина башмака обсадной колонны должна быть меньше или равна глубине забоя скважины
  /// </summary>
  [RealisationOf("BR_CasingString_ShoeMD_NotGreaterThanHoleDepth")]
  public class BR_CasingString_ShoeMD_NotGreaterThanHoleDepth : DataModel.BusinessRules.BR_CasingString
  {   

    public override bool DoCheck(CasingString CS)
    {
      double? holeDepth = (CS.Owner is ICasingStringOwner)
                            ? (CS.Owner as ICasingStringOwner).GetHoleMD()
                            : null;

      // A null hole depth, or an owner that is not an ICasingStringOwner, lets the rule pass.
      if (!holeDepth.HasValue)
        return true;

      // A shoe exactly at the hole depth passes.
      return (CS.sMDShoe <= holeDepth.Value);
    }

    public override string DoGetMessage(string brName, CasingString CS)
    {
      double? holeDepth = (CS.Owner as ICasingStringOwner).GetHoleMD();

      // The hole depth is converted through the data manager's UnitSystem for the depth domain,
      // while the shoe depth is shown as GetAsString formats it.
      return String.Format(
        "[{0}].[{1}] = {2}({3}) should be less or equal the Bottom Hole depth = {4}({5})",
          CS.GetAsString("CasingType"),
          CS.AttributeName("MDShoe"),
          CS.GetAsString("MDShoe"),
          CS.List.DataManager.GetMUAbreviation(DMConstants.domain_Depth_Length),
          CS.List.DataManager.UnitSystem.GetValueInUS(DMConstants.domain_Depth_Length, holeDepth.Value),
          CS.List.DataManager.GetMUAbreviation(DMConstants.domain_Depth_Length)
      );
    }
  }
}
