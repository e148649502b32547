using Kernel;
using Kernel.Data;

namespace DataModel.BusinessRules
{
  /// <summary>
  /// Тип объекта: CostDetails
  /// Событие: при вычислении
  /// Проверка: в случае если детализация - суммарная стоимость с дополнениями - должна быть произведена корректная калькуляция
  /// 
  ///   в случае некорректной калькуляции делегировано классу 
  ///   
  /// </summary>
  [RealisationOf("BR_CostDetail_Cost_IsTotalWithAdditionalCorrectlyCalculated")]
  public class BR_CostDetail_Cost_IsTotalWithAdditionalCorrectlyCalculated : DataModel.BusinessRules.BR_CostDetail
  {
    /// <summary>
    /// Details of any other type pass; only total-with-additional cost details must have been
    /// calculated.
    /// </summary>
    public override bool DoCheck(CostDetails CD)
    {
      return (CD.CostDetailsType != DMConstants.cdt_TotalWithAdditionalCost) || CD.IsCalculated;
    }

    public override string DoGetMessage(string brName, CostDetails CD)
    {
      // The message text comes from the object's own calculation error.
      if (CD.CostDetailsType == DMConstants.cdt_TotalWithAdditionalCost)
        return CD.CalculationErrorMessage;

      return string.Empty;
    }
  }
}
