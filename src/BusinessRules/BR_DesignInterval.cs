using Kernel;
using Kernel.Data;
using Description = Kernel.Description;

namespace DataModel.BusinessRules
{
  /// <summary>
  /// Базовый класс для всех бизнес правил, связанныхс объектами типа DesignInterval
  /// </summary>
  public class BR_DesignInterval : CustomBusinessRule
  {
    /// <summary>
    /// проверка бизнес правила. Переопределить в классах наследниках, если необходима альтернативная проверка
    /// </summary>
    /// <param name="DI"></param>
    /// <returns></returns>
    public virtual bool DoCheck(DesignInterval DI)
    {
      return true;
    }

    /// <summary>
    /// получить тект сообщения при срабатывании бизнес правила. Переопределить в классах наследниках, если проверка переопределялась 
    /// ( а так же, если необходимо получить специфические сообщения)
    /// </summary>
    /// <param name="DI"></param>
    public virtual string DoGetMessage(string brName, DesignInterval DI)
    {
        return "";
    }

    /// <summary>
    /// Accepts either the DesignInterval itself or a DMLink owned by one; any other source throws
    /// BRCantBeApliedException rather than silently passing.
    /// </summary>
    public override bool Check(Description.BusinessRule aBusinessRule, object aDataSource)
    {
      DesignInterval DI = aDataSource as DesignInterval;
      DI = DI == null && aDataSource is DMLink ? (aDataSource as DMLink).Owner as DesignInterval : DI;
      if (DI != null)
        return DoCheck(DI);

      throw new BRCantBeApliedException(aBusinessRule, aDataSource);
    }

    public override string GetMessage(Description.BusinessRule aBusinessRule, object aDataSource)
    {

      // Unlike Check, this does not throw when no DesignInterval is found; the null is handed on
      // to DoGetMessage.
      DesignInterval DI = aDataSource as DesignInterval;
      DI = DI == null && aDataSource is DMLink ? (aDataSource as DMLink).Owner as DesignInterval : DI;

      return DoGetMessage(aBusinessRule.Name, DI);
    }
  }
}
