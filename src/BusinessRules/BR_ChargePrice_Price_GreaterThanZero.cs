using System;
using Kernel;
using Kernel.Data;

namespace DataModel.BusinessRules
{
  /// <summary>
  /// Тип объекта: ChargePrice
  /// Событие: при записи-считывании
  /// Описание: Стоимость за единицу обьёма должна быть больше нуля.
  /// </summary>
  [RealisationOf("BR_ChargePrice_Price_GreaterThanZero")]
  public class BR_ChargePrice_Price_GreaterThanZero : BR_ChargePrice
  {
    /// <summary>
    /// Zero fails as well as negative prices.
    /// </summary>
    public override bool DoCheck(ChargePrice CP)
    {
      return CP.Price > 0;
    }

    public override string DoGetMessage(string brName, ChargePrice CP)
    {
      return String.Format(
        "The value {0} of {1} '{2}' should be greater than zero",
          CP.AttributeName("Price"),
          CP.Descriptor.Name,
          CP
      );
    }
  }
}
