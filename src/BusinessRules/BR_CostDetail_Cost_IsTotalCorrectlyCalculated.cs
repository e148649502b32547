using Kernel;
using Kernel.Data;

namespace DataModel.BusinessRules
{
  /// <summary>
  /// Тип объекта: CostDetails
  /// Событие: при вычислении
  /// Проверка: в случае если детализация - суммарная стоимость - должна быть произведена корректная калькуляция
  /// 
  ///   в случае некорректной калькуляции делегировано классу 
  ///   
  /// </summary>
  [RealisationOf("BR_CostDetail_Cost_IsTotalCorrectlyCalculated")]
  public class BR_CostDetail_Cost_IsTotalCorrectlyCalculated : DataModel.BusinessRules.BR_CostDetail
  {

    /// <summary>
    /// Details of any other type pass; only total cost details must have been calculated.
    /// </summary>
    public override bool DoCheck(CostDetails CD)
    {
      return (CD.CostDetailsType != DMConstants.cdt_TotalCost) || CD.IsCalculated;
    }

    public override string DoGetMessage(string brName, CostDetails CD)
    {
      // The message text comes from the object's own calculation error.
      if (CD.CostDetailsType == DMConstants.cdt_TotalCost)
        return CD.CalculationErrorMessage;

      return string.Empty;
    }
  }
}
