/*
 * Requires sDownHoleLosses of a cost option to be zero or more; the message pairs the object's
 * descriptor name with the attribute's display name.
 */
using Kernel;
using Kernel.Data;

namespace DataModel.BusinessRules
{
  /// <summary>
  /// Тип объекта: CostOption
  /// Событие: при обновлении атрибута DownHoleLosses
  /// </summary>
  [RealisationOf("BR_CostOption_DownHoleLosses_NotLessThanZero")]
  public class BR_CostOption_DownHoleLosses_NotLessThanZero : BR_CostOption
  {
    public override bool DoCheck(CostOption CO)
    {
      // Zero is allowed; only negative values fail.
      return CO.sDownHoleLosses >= 0;
    }

    public override string DoGetMessage(string brName, CostOption CO)
    {
      return
        string.Format(
          "[{0}].[{1}] should be not less than zero",
          CO.Descriptor.Name,
          CO.AttributeName("DownHoleLosses")
      );
    }
  }
}
