/*
 * Passes a cost option only while the "CostPerDepth" entry of cdTotalCost is empty text; a
 * non-empty entry fails the rule and is returned as the message itself.
 */
using Kernel;
using Kernel.Data;

namespace DataModel.BusinessRules
{
  /// <summary>
  /// Тип объекта: CostOption
  /// Событие: при обновлении атрибута TotalDepth
  /// </summary>
  [RealisationOf("BR_CostOption_CostPerDepth_IsCorrectlyCalculated")]
  public class BR_CostOption_CostPerDepth_IsCorrectlyCalculated : BR_CostOption
  {
    public override bool DoCheck(CostOption CO)
    {
      return CO.cdTotalCost["CostPerDepth"].Length == 0;
    }

    public override string DoGetMessage(string brName, CostOption CO)
    { 
      return CO.cdTotalCost["CostPerDepth"];
    }
  }
}
