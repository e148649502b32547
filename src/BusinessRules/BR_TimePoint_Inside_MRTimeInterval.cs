/*
 * Keeps a mud-report checkpoint's time strictly inside the report's time window. The Check
 * override passes the checkpoint's current Time to the attribute-changing Check, which applies the
 * same test to proposed new values.
 */
using System;
using System.Collections.Generic;
using Kernel;
using Kernel.Data;

namespace DataModel.BusinessRules
{
  /// <summary>
  /// Тип объекта: Checkpoint
  /// Событие: при изменения атрибута
  /// Описание: точка должна лежать в течении суток построения профиля
  /// </summary>
  [RealisationOf("TimePoint_Inside_MRTimeInterval")]
  public class BR_TimePoint_Inside_MRTimeInterval : Kernel.Data.CustomBusinessRule, IAttributeChangingBR
  {
    public override bool Check(Kernel.Description.BusinessRule aBusinessRule, object aDataSource)
    {
      return Check((aDataSource as Kernel.Data.DMObject), null, (aDataSource as Checkpoint).Time);
    }
    
    #region IAttributeChangingBR Members

    public bool Check(Kernel.Data.DMObject aObject, Kernel.Description.Attribute aAttribute, object aNewValue)
    {
      // Any object other than a Checkpoint in the MudReport_Checkpoints list passes unchecked.
      if (!((aObject is Checkpoint) && ((aObject as Checkpoint).List.Descriptor.Code.Equals("MudReport_Checkpoints"))))
        return true;

      MudReport report = (aObject as Checkpoint).Owner as MudReport;

      // If the report starts and ends on the same date, the window opens at the start time;
      // otherwise it opens at midnight. For example, a start at 08:00 and an end at 06:00 the next
      // day give a window from 00:00 to 06:00.
      TimeSpan intervalStart = report.StartDate.Date == report.EndDate.Date ? report.StartDate.TimeOfDay : TimeSpan.Zero;
      TimeSpan intervalEnd = report.EndDate.TimeOfDay;

      // The comparisons are strict, so a time equal to either bound fails: 06:00 fails in that
      // example, while 05:30 passes.
      return ((TimeSpan)aNewValue > intervalStart) && ((TimeSpan)aNewValue < intervalEnd);
    }

    #endregion
  }
}
