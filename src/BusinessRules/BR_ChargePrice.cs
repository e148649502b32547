using Kernel;
using Kernel.Data;
using Description = Kernel.Description;

namespace DataModel.BusinessRules
{
  /// <summary>
  /// Базовый класс для всех бизнес правил, связанныхс объектами типа ChargePrice
  /// </summary>
  public class BR_ChargePrice : CustomBusinessRule
  {
    /// <summary>
    /// проверка бизнес правила. Переопределить в классах наследниках, если необходима альтернативная проверка
    /// </summary>
    /// <param name="CP"></param>
    /// <returns></returns>
    public virtual bool DoCheck(ChargePrice CP)
    {
      return true;
    }

    /// <summary>
    /// получить тект сообщения при срабатывании бизнес правила. Переопределить в классах наследниках, если проверка переопределялась 
    /// ( а так же, если необходимо получить специфические сообщения)
    /// </summary>
    /// <param name="CP"></param>
    public virtual string DoGetMessage(string brName, ChargePrice CP)
    {
        return "";
    }

    /// <summary>
    /// Accepts either the ChargePrice itself or a DMLink owned by one; any other source throws
    /// BRCantBeApliedException rather than silently passing.
    /// </summary>
    public override bool Check(Description.BusinessRule aBusinessRule, object aDataSource)
    {
      ChargePrice CP = aDataSource as ChargePrice;
      CP = CP == null && aDataSource is DMLink ? (aDataSource as DMLink).Owner as ChargePrice : CP;
      if (CP != null)
        return DoCheck(CP);

      throw new BRCantBeApliedException(aBusinessRule, aDataSource);
    }

    public override string GetMessage(Description.BusinessRule aBusinessRule, object aDataSource)
    {

      // Unlike Check, this does not throw when no ChargePrice is found; the null is handed on to
      // DoGetMessage.
      ChargePrice CP = aDataSource as ChargePrice;
      CP = CP == null && aDataSource is DMLink ? (aDataSource as DMLink).Owner as ChargePrice : CP;

      return DoGetMessage(aBusinessRule.Name, CP);
    }
  }
}
