using Kernel;
using Kernel.Data;
using Description = Kernel.Description;

namespace DataModel.BusinessRules
{
  /// <summary>
  /// Базовый класс для всех бизнес правил, связанныхс объектами типа ContingencyMaterial
  /// </summary>
  public class BR_ContingencyMaterial : CustomBusinessRule
  {
    /// <summary>
    /// проверка бизнес правила. Переопределить в классах наследниках, если необходима альтернативная проверка
    /// </summary>
    /// <param name="CM"></param>
    /// <returns></returns>
    public virtual bool DoCheck(ContingencyMaterial CM)
    {
      return true;
    }

    /// <summary>
    /// получить тект сообщения при срабатывании бизнес правила. Переопределить в классах наследниках, если проверка переопределялась 
    /// ( а так же, если необходимо получить специфические сообщения)
    /// </summary>
    /// <param name="CM"></param>
    public virtual string DoGetMessage(string brName, ContingencyMaterial CM)
    {
        return "";
    }

    /// <summary>
    /// Accepts either the ContingencyMaterial itself or a DMLink owned by one; any other source
    /// throws BRCantBeApliedException rather than silently passing.
    /// </summary>
    public override bool Check(Description.BusinessRule aBusinessRule, object aDataSource)
    {
      ContingencyMaterial CM = aDataSource as ContingencyMaterial;
      CM = CM == null && aDataSource is DMLink ? (aDataSource as DMLink).Owner as ContingencyMaterial : CM;
      if (CM != null)
        return DoCheck(CM);

      throw new BRCantBeApliedException(aBusinessRule, aDataSource);
    }

    public override string GetMessage(Description.BusinessRule aBusinessRule, object aDataSource)
    {

      // Unlike Check, this does not throw when no ContingencyMaterial is found; the null is handed
      // on to DoGetMessage.
      ContingencyMaterial CM = aDataSource as ContingencyMaterial;
      CM = CM == null && aDataSource is DMLink ? (aDataSource as DMLink).Owner as ContingencyMaterial : CM;

      return DoGetMessage(aBusinessRule.Name, CM);
    }
  }
}
