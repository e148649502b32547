/*
 * Passes a cost option only while the "Cost" entry of cdTotalCost is empty text; a non-empty entry
 * fails the rule and becomes the message itself.
 */
using Kernel;
using Kernel.Data;

namespace DataModel.BusinessRules
{
  /// <summary>
  /// Тип объекта: CostOption
  /// Событие: при обновлении атрибута ComponentsCost
  /// </summary>
  [RealisationOf("BR_CostOption_Cost_IsCorrectlyCalculated")]
  public class BR_CostOption_Cost_IsCorrectlyCalculated : BR_CostOption
  {
    public override bool DoCheck(CostOption CO)
    {
      return  CO.cdTotalCost["Cost"].Length == 0;
    }

    public override string DoGetMessage(string brName, CostOption CO)
    {
      return CO.cdTotalCost["Cost"];
    }
  }
}
