using Kernel;
using Kernel.Data;
using Description = Kernel.Description;

namespace DataModel.BusinessRules
{
  /// <summary>
  /// Базовый класс для всех бизнес правил, связанныхс объектами типа CostOption
  /// </summary>
  public class BR_CostOption : CustomBusinessRule
  {

    /// <summary>
    /// проверка бизнес правила. Переопределить в классах наследниках, если необходима альтернативная проверка
    /// </summary>
    /// <param name="CO"></param>
    /// <returns></returns>
    public virtual bool DoCheck(CostOption CO)
    {
      return true;
    }

    /// <summary>
    /// получить тект сообщения при срабатывании бизнес правила. Переопределить в классах наследниках, если проверка переопределялась 
    /// ( а так же, если необходимо получить специфические сообщения)
    /// </summary>
    /// <param name="CO"></param>
    public virtual string DoGetMessage(string brName, CostOption CO)
    {
        return "";
    }

    /// <summary>
    /// Accepts either the CostOption itself or a DMLink owned by one; any other source throws
    /// BRCantBeApliedException rather than silently passing.
    /// </summary>
    public override bool Check(Description.BusinessRule aBusinessRule, object aDataSource)
    {
      CostOption CO = aDataSource as CostOption;
      CO = CO == null && aDataSource is DMLink ? (aDataSource as DMLink).Owner as CostOption : CO;
      if (CO != null)
        return DoCheck(CO);

      throw new BRCantBeApliedException(aBusinessRule, aDataSource);
    }

    public override string GetMessage(Description.BusinessRule aBusinessRule, object aDataSource)
    {

      // Unlike Check, this does not throw when no CostOption is found; the null is handed on to
      // DoGetMessage.
      CostOption CO = aDataSource as CostOption;
      CO = CO == null && aDataSource is DMLink ? (aDataSource as DMLink).Owner as CostOption : CO;

      return DoGetMessage(aBusinessRule.Name, CO);
    }
  }
}
