using System;
using Kernel;
using Kernel.Data;

namespace DataModel.BusinessRules
{
  /// <summary>
  /// Тип объекта: DesignInterval
  /// Событие: при вычислении
  /// Описание: диаметр должен быть больше нуля
  /// 
  /// </summary>
  [RealisationOf("BR_DesignInterval_HoleSize_GreaterThanZero")]
  public class BR_DesignInterval_HoleSize_GreaterThanZero : BR_DesignInterval
  {    
    public override bool DoCheck(DesignInterval DI)
    {
      // An interval without a hole size passes; a zero diameter is only checked once a size is
      // chosen.
      if (DI.HoleSize == null)
        return true;

      return (DI.HoleSize.sDiameter > 0);
    }

    public override string DoGetMessage(string brName, DesignInterval DI)
    {
      return String.Format(
        "{0} should be greate than zero",
          DI.RSName("DesignInterval_HoleSize")
      );
    }
    
  }
}
