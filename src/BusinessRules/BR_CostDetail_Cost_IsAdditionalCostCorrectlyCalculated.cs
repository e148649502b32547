using Kernel;
using Kernel.Data;

namespace DataModel.BusinessRules
{
  /// <summary>
  /// Тип объекта: CostDetails
  /// Событие: при вычислении
  /// Проверка: в случае если детализация - стоимость дополнений к показательной периоду оплаты - должна быть произведена корректная калькуляция
  /// 
  ///   в случае некорректной калькуляции делегировано классу 
  ///   
  /// </summary>
  [RealisationOf("BR_CostDetail_Cost_IsAdditionalCostCorrectlyCalculated")]
  public class BR_CostDetail_Cost_IsAdditionalCostCorrectlyCalculated : DataModel.BusinessRules.BR_CostDetail
  {

    /// <summary>
    /// Details of any other type pass; only additional cost details must have been calculated.
    /// </summary>
    public override bool DoCheck(CostDetails CD)
    {
      return (CD.CostDetailsType != DMConstants.cdt_AdditionalCost) || CD.IsCalculated;
    }

    public override string DoGetMessage(string brName, CostDetails CD)
    {
      // The message text comes from the object's own calculation error.
      if (CD.CostDetailsType == DMConstants.cdt_AdditionalCost)
        return CD.CalculationErrorMessage;

      return string.Empty;
    }
  }
}
