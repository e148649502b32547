using Kernel;
using Kernel.Data;
using Description = Kernel.Description;

namespace DataModel.BusinessRules
{
  /// <summary>
  /// Базовый класс для всех бизнес правил, связанныхс объектами типа DesignWellSection
  /// </summary>
  public class BR_DesignWellSection : CustomBusinessRule
  {
    /// <summary>
    /// проверка бизнес правила. Переопределить в классах наследниках, если необходима альтернативная проверка
    /// </summary>
    /// <param name="DWS"></param>
    /// <returns></returns>
    public virtual bool DoCheck(DesignWellSection DWS)
    {
      return true;
    }

    /// <summary>
    /// получить тект сообщения при срабатывании бизнес правила. Переопределить в классах наследниках, если проверка переопределялась 
    /// ( а так же, если необходимо получить специфические сообщения)
    /// </summary>
    /// <param name="DWS"></param>
    public virtual string DoGetMessage(string brName, DesignWellSection DWS)
    {
        return "";
    }

    /// <summary>
    /// Accepts either the DesignWellSection itself or a DMLink owned by one; any other source
    /// throws BRCantBeApliedException rather than silently passing.
    /// </summary>
    public override bool Check(Description.BusinessRule aBusinessRule, object aDataSource)
    {
      DesignWellSection DWS = aDataSource as DesignWellSection;
      DWS = DWS == null && aDataSource is DMLink ? (aDataSource as DMLink).Owner as DesignWellSection : DWS;
      if (DWS != null)
        return DoCheck(DWS);

      throw new BRCantBeApliedException(aBusinessRule, aDataSource);
    }

    public override string GetMessage(Description.BusinessRule aBusinessRule, object aDataSource)
    {

      // Unlike Check, this does not throw when no DesignWellSection is found; the null is handed
      // on to DoGetMessage.
      DesignWellSection DWS = aDataSource as DesignWellSection;
      DWS = DWS == null && aDataSource is DMLink ? (aDataSource as DMLink).Owner as DesignWellSection : DWS;

      return DoGetMessage(aBusinessRule.Name, DWS);
    }
  }
}
