using System;
using Kernel;
using Kernel.Data;

namespace DataModel.BusinessRules
{
  /// <summary>
  /// Тип объекта: CasingString
  /// Событие: при вычислении
  /// Описание: Значение глубины башмака колоны должно быть больше нуля.
  /// </summary>
  [RealisationOf("BR_CasingString_ShoeMD_GreaterThanZero")]
  public class BR_CasingString_ShoeMD_GreaterThanZero : DataModel.BusinessRules.BR_CasingString
  {    

    /// <summary>
    /// Zero fails as well as negative depths; the shoe must lie strictly below the surface.
    /// </summary>
    public override bool DoCheck(CasingString CS)
    {
      return CS.sMDShoe > 0;
    }

    public override string DoGetMessage(string brName, CasingString CS)
    {
      return String.Format("Value of [{0}].[{1}] should be greater than 0",
                            CS.GetAsString("CasingType"),
                            CS.AttributeName("MDShoe")
                            );
    }
  }
}
