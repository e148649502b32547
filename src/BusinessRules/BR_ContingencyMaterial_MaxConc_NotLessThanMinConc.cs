using System;
using Kernel;
using Kernel.Data;

namespace DataModel.BusinessRules
{
  /// <summary>
  /// 1. Тип объекта: ContingencyMaterial 
  ///     Тип события: при обновлении атрибута
  ///     Описание: Максимальная концентрация не может быть меньше минимальной
  /// </summary>
  [RealisationOf("BR_ContingencyMaterial_MaxConc_NotLessThanMinConc")]
  public class BR_ContingencyMaterial_MaxConc_NotLessThanMinConc : BR_ContingencyMaterial

  {

    /// <summary>
    /// The rule only applies when both concentrations are set; if either is missing it passes.
    /// </summary>
    public override bool DoCheck(ContingencyMaterial CM)
    {
      if (!CM.sMinConc.HasValue || !CM.sMaxConc.HasValue)
        return true;

      // Equal minimum and maximum concentrations pass.
      return CM.sMaxConc.Value >= CM.sMinConc.Value;
    }

    public override string DoGetMessage(string brName, ContingencyMaterial CM)
    {
      return String.Format(
        "{0} of {1} should be not less than {2}",
          CM.AttributeName("MaxConc"),
          CM,
          CM.AttributeName("MinConc")
      );
    }


  }
}
