/*
 * Requires sWashout of a design interval to be zero or more. The message comes from
 * ObjectValueOutOfBoundsException.GetMessage with a lower bound of 0.0, no upper bound and
 * BoundsRules.GreaterOrEqual, matching DoCheck.
 */
using System;
using Kernel;
using Kernel.Data;


namespace DataModel.BusinessRules
{
  /// <summary>
  /// Тип объекта: DesignInterval
  /// Событие: атрибут WashOut не может быть отрицательным
  /// </summary>
  [RealisationOf("BR_DesignInterval_Washout_NotLessThanZero")]
  public class BR_DesignInterval_Washout_NotLessThanZero : BR_DesignInterval
  {    
    public override bool DoCheck(DesignInterval DI)
    {
      return DI.sWashout >= 0;
    }

    public override string DoGetMessage(string brName, DesignInterval DI)
    {
      return ObjectValueOutOfBoundsException.GetMessage(DI, DI.Attribute("Washout"), 0.0, null, BoundsRules.GreaterOrEqual, true);
    }

    
 
  }
}
