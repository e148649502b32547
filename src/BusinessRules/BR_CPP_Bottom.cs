using Kernel;
using Kernel.Data;

namespace DataModel.BusinessRules
{
  /// <summary>
  /// Тип объекта: CementPlugPlacing
  /// Событие: при вычислении
  /// Описание: Нижняя точка установки цементного моста не может находиться ниже начальной глубины забоя.
  /// </summary>
  [RealisationOf("BR_CPP_Bottom")]
  public class BR_CPP_Bottom : Kernel.Data.CustomBusinessRule
  {
    /// <summary>
    /// The data source must be a CementPlugPlacing owned by a RigActivity; a bottom exactly at the
    /// initial hole depth still passes.
    /// </summary>
    public override bool Check(Kernel.Description.BusinessRule aBusinessRule, object aDataSource)
    {
      RigActivity ra = (aDataSource as DMObject).Owner as RigActivity;
      return ra.GetInitialHoleMD() >= (aDataSource as CementPlugPlacing).sBottomMD;

    }

  }
}
