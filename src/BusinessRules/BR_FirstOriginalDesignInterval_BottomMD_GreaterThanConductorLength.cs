using System;
using System.Linq;
using Kernel;
using Kernel.Data;

namespace DataModel.BusinessRules
{
  /// <summary>
  /// Тип объекта: DesignInterval
  /// Событие: при вычислении
  /// Описание: Если первая первоначальная секция скважины - секция направление (колонны-направления), то 
  /// первый первоначальный интервал проектирования должен быть глубже нижней границы колонны-направления
  /// </summary>
  [RealisationOf("BR_FirstOriginalDesignInterval_BottomMD_GreaterThanConductorLength")]
  public class BR_FirstOriginalDesignInterval_BottomMD_GreaterThanConductorLength : DataModel.BusinessRules.BR_DesignInterval
  {
    public override bool DoCheck(DesignInterval DI)
    {
      DesignWellSection DWS = DI.WellSection;

      // Applies only to the first interval of an original section when the rig's first section is
      // a conductor; everything else passes.
      if ((DWS == null) || (!DWS.IsOriginal) || (DWS.FirstDesignInterval != DI) || (!(DI.WellDraft.DWD.Rig.IsFirstSectionConductor)))
        return true;
      
      // The bottom must lie strictly deeper than the larger of the conductor length and sRKB.
      // Example: length 30, sRKB 35 needs a bottom deeper than 35.
      return (DI.sBottomMD > Math.Max(DI.WellDraft.DWD.Rig.RigFirstSection.sLength, DI.WellDraft.DWD.Rig.sRKB));

    }

    public override string DoGetMessage(string brName, DesignInterval DI)
    {
      // The message names only the conductor length, even when sRKB is the larger bound.
      return String.Format(
        "{0} of first interval well section '{1}' should be greate than [{2}].[{3}]",
          DI.AttributeName("BottomMD"),
          DI.WellSection.Name,
          DI.WellDraft.DWD.Rig.RigFirstSection,
          DI.WellDraft.DWD.Rig.RigFirstSection.AttributeName("Length")
      );
    }

    
  }

}
