/*
 * Fails a design interval whose hole diameter exceeds the inner diameter of the rig's first
 * section, which is reached through WellDraft.DWD.Rig.RigFirstSection.
 */
using System;
using Kernel;
using Kernel.Data;

namespace DataModel.BusinessRules
{
  /// <summary>
  /// Тип объекта: DesignInterval
  /// Событие: при вычислении
  /// Описание: Диаметр ствола интервала не может превышать внутренний диаметр первой секции
  /// </summary>
  [RealisationOf("BR_DesignInterval_HoleSize_LessThanRfsID")]
  public class BR_DesignInterval_HoleSize_LessThanRfsID : DataModel.BusinessRules.BR_DesignInterval
  {    
    public override bool DoCheck(DesignInterval DI)
    {
      RigFirstSection FS = DI.WellDraft.DWD.Rig.RigFirstSection;

      // Skipped when the interval has no hole size or the first section has no positive sIDm,
      // since there is then no limit to compare.
      if ((DI.HoleSize == null) || ((!FS.sIDm.HasValue) || (!(FS.sIDm.Value > 0))))
        return true;

      // Equal diameters pass: with sIDm 10, a hole of 10 passes and a hole of 12 fails.
      return (DI.HoleSize.sDiameter <= FS.sIDm.Value);
    }

    public override string DoGetMessage(string brName, DesignInterval DI)
    {
      return String.Format(
        "{0} can not be greater than the [{1}].[{2}]",
          DI.RSName("DesignInterval_HoleSize"),
          DI.WellDraft.DWD.Rig.RigFirstSection,
          DI.WellDraft.DWD.Rig.RigFirstSection.AttributeName("IDm")
      );
    }
  }
}
