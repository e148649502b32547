using Kernel;
using Kernel.Data;
using Description = Kernel.Description;

namespace DataModel.BusinessRules
{
  /// <summary>
  /// Базовый класс для всех бизнес правил, связанныхс объектами типа CostDetail
  /// </summary>
  public class BR_CostDetail : CustomBusinessRule
  {

    /// <summary>
    /// Attribute code of the cost details type, available to derived rules.
    /// </summary>
    protected string cdTypeAttrCode = "CostDetailsType";

    /// <summary>
    /// проверка бизнес правила. Переопределить в классах наследниках, если необходима альтернативная проверка
    /// </summary>
    /// <param name="CD"></param>
    /// <returns></returns>
    public virtual bool DoCheck(CostDetails CD)
    {
      return true;
    }

    /// <summary>
    /// получить тект сообщения при срабатывании бизнес правила. Переопределить в классах наследниках, если проверка переопределялась 
    /// ( а так же, если необходимо получить специфические сообщения)
    /// </summary>
    /// <param name="CD"></param>
    public virtual string DoGetMessage(string brName, CostDetails CD)
    {
        return "";
    }

    /// <summary>
    /// Accepts either the CostDetails itself or a DMLink owned by one; any other source throws
    /// BRCantBeApliedException rather than silently passing.
    /// </summary>
    public override bool Check(Description.BusinessRule aBusinessRule, object aDataSource)
    {
      CostDetails CD = aDataSource as CostDetails;
      CD = CD == null && aDataSource is DMLink ? (aDataSource as DMLink).Owner as CostDetails : CD;
      if (CD != null)
        return DoCheck(CD);

      throw new BRCantBeApliedException(aBusinessRule, aDataSource);
    }

    public override string GetMessage(Description.BusinessRule aBusinessRule, object aDataSource)
    {

      // Unlike Check, this does not throw when no CostDetails is found; the null is handed on to
      // DoGetMessage.
      CostDetails CD = aDataSource as CostDetails;
      CD = CD == null && aDataSource is DMLink ? (aDataSource as DMLink).Owner as CostDetails : CD;


      return DoGetMessage(aBusinessRule.Name, CD);
    }

    /// <summary>
    /// Format with two slots: {0} is what was being calculated and {1} is the reason, placed on a
    /// new line.
    /// </summary>
    protected string ErrorCostCalculatedMessage = "Impossible to correctly calculate the {0}.\n{1}";

  }
}
