using System;
using System.Collections.Generic;
using Kernel;
using Kernel.Data;

namespace DataModel.BusinessRules
{
  /// <summary>
  /// Тип объекта: DesignInterval
  /// Событие: при вычислении
  /// Описание: Глубина низа интервала должна быть больше глубины его верха
  /// </summary>
  [RealisationOf("BR_DesignInterval_BottomMD_GreaterThanParentTopMD")]
  public class BR_DesignInterval_BottomMD_GreaterThanParentTopMD: DataModel.BusinessRules.BR_DesignInterval
  {    
    public override bool DoCheck(DesignInterval DI)
    {
      // Without a top depth there is nothing to compare, so the rule passes.
      if (!(DI.sTopMD.HasValue))
        return true;

      // Equal top and bottom depths fail; the bottom must be strictly deeper.
      return ((DI.sBottomMD > DI.sTopMD.GetValueOrDefault()) && (DI.sTopMD.HasValue));
    }

    public override string DoGetMessage(string brName, DesignInterval DI)
    {
      return String.Format(
        "{0} of '{1}' should be greate than {2}",
          DI.AttributeName("BottomMD"),
          DI,
          DI.AttributeName("TopMD")
      );
    }


  }
}
