/*
 * Requires an ActivitySCU's activity time, or a WorkDuration's duration, to be no longer than the
 * time interval of its MudReport. Other sources throw BRCantBeApliedException. GetMessage repeats
 * the same type detection and adds the attribute's display name, falling back to a fixed label.
 */
using System;

using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel.BusinessRules
{
  [RealisationOf("TimeInterval_Inside_MRTimeInterval")]
  public class BR_TimeInterval_Inside_MRTimeInterval : CustomBusinessRule
  {
    public override bool Check(Kernel.Description.BusinessRule aBusinessRule, object aDataSource)
    {
      MudReport MR = null;
      TimeSpan? TS = null;
      if (aDataSource is ActivitySCU)
      {
        MR = (aDataSource as ActivitySCU).MudReport;
        TS = (aDataSource as ActivitySCU).ActivityTime;
      }
      if (aDataSource is WorkDuration)
      {
        MR = (aDataSource as WorkDuration).MudReport;
        TS = (aDataSource as WorkDuration).Duration;
      }
      // A null TS means neither source type matched, which leads to the exception.
      if (TS != null)
        return (TS <= MR.TimeInterval);
      else
        throw new BRCantBeApliedException(aBusinessRule, aDataSource);
    }

    public override string GetMessage(Kernel.Description.BusinessRule aBusinessRule, object aDataSource)
    {
      MudReport MR = null;
      TimeSpan? TS = null;
      string tsName = "Time length";
      if (aDataSource is ActivitySCU)
      {
        MR = (aDataSource as ActivitySCU).MudReport;
        TS = (aDataSource as ActivitySCU).ActivityTime;
        tsName = (aDataSource as ActivitySCU).Descriptor.Attributes["ActivityTime"].Name;
      }
      if (aDataSource is WorkDuration)
      {
        MR = (aDataSource as WorkDuration).MudReport;
        TS = (aDataSource as WorkDuration).Duration;
        tsName = (aDataSource as WorkDuration).Descriptor.Attributes["Duration"].Name;
      }

      // The rule name is filled with the attribute name, the time, the source object, the report's
      // interval and the report's number.
      return string.Format(aBusinessRule.Name, tsName, TS, aDataSource, MR.TimeInterval, MR.Number);
    }
  }

}
