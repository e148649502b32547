using System;
using System.Collections.Generic;
using Kernel;
using Kernel.Data;

namespace DataModel.BusinessRules
{
  /// <summary>
  /// Тип объекта: Checkpoint
  /// Событие: при изменения атрибута
  /// Описание: точка должна оставаться в рамках циклограммы при изменении временной метки
  /// </summary>
  [RealisationOf("BR_ChP_ChangeOrder")]
  public class BR_ChP_ChangeOrder : Kernel.Data.CustomBusinessRule, IAttributeChangingBR
  {
    #region IAttributeChangingBR Members

    /// <summary>
    /// Only a change of the Time attribute on a Checkpoint is checked; every other change passes.
    /// </summary>
    public bool Check(Kernel.Data.DMObject aObject, Kernel.Description.Attribute aAttribute, object aNewValue)
    {
      if (!((aObject is Checkpoint) && (aAttribute.Code.Equals("Time"))))
        return true;

      // The first point has zero as its lower bound and the last has TimeSpan.MaxValue as its
      // upper bound; all others are held between their neighbours in list order.
      TimeSpan? minTime = aObject == aObject.List.First ? TimeSpan.Zero : (aObject.List[aObject.Index - 1] as Checkpoint).Time;
      TimeSpan? maxTime = aObject == aObject.List.Last ? TimeSpan.MaxValue : (aObject.List[aObject.Index + 1] as Checkpoint).Time;

      // Strict comparisons keep times unique: a new time equal to a neighbour's time fails.
      return ((TimeSpan)aNewValue > minTime && (TimeSpan)aNewValue < maxTime);
    }

    #endregion
  }
}
