/*
 * Passes when CostP10 is null or its "Cost" entry is empty; otherwise the non-empty entry is both
 * the failure and its message.
 */
using Kernel;
using Kernel.Data;
using DataModel;

namespace DataModel.BusinessRules
{
  [RealisationOf("BR_DesignInterval_P10_IsCorrectlyCalculated")]
  public class BR_DesignInterval_P10_IsCorrectlyCalculated : BR_DesignInterval
  {

    public override bool DoCheck(DesignInterval DI)
    {
      if (DI.CostP10 == null)
        return true;

      return DI.CostP10["Cost"].Length == 0;
    }

    public override string DoGetMessage(string brName, DesignInterval DI)
    {
      // Only a non-null CostP10 can fail DoCheck, so there is no null check here.
      return DI.CostP10["Cost"];
    }

  }
}
