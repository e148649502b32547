/*
 * Requires an IDepthPoint's depth to lie within its parent depth interval, with the top and bottom
 * included. It passes when there is no parent interval or the parent has no bottom, and it throws
 * BRCantBeApliedException for other sources. The message fills the rule name's placeholders with
 * the parent interval, then the point, top and bottom depths converted to the user's unit system.
 */
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel.BusinessRules
{
  [RealisationOf("DepthPoint_Inside_Interval")]
  public class BR_DepthPoint_Inside_Interval : CustomBusinessRule
  {
    public override bool Check(Kernel.Description.BusinessRule aBusinessRule, object aDataSource)
    {
      // For example, with a parent interval of 100 to 200, depths of 100 and 200 pass and 201
      // fails.
      if (aDataSource is IDepthPoint)
        return ((aDataSource as IDepthPoint).ParentDepthInterval == null) ||
                ((aDataSource as IDepthPoint).ParentDepthInterval.Bottom == null) ||
                (
                  ((aDataSource as IDepthPoint).Depth >= (aDataSource as IDepthPoint).ParentDepthInterval.Top) &&
                  ((aDataSource as IDepthPoint).Depth <= (double)(aDataSource as IDepthPoint).ParentDepthInterval.Bottom)
                );
      else
        throw new BRCantBeApliedException(aBusinessRule, aDataSource);
    }

    public override string GetMessage(Kernel.Description.BusinessRule aBusinessRule, object aDataSource)
    {
      // The source must also be a DMObject so that its unit system can be reached.
      UnitSystem us = (aDataSource as DMObject).DataManager.UnitSystem;

      return string.Format(aBusinessRule.Name, ((aDataSource as IDepthPoint).ParentDepthInterval),
                                   UnitSystem.GetValueInUS(us, DMConstants.domain_Depth_Length, (aDataSource as IDepthPoint).Depth),
                                   UnitSystem.GetValueInUS(us, DMConstants.domain_Depth_Length, (aDataSource as IDepthPoint).ParentDepthInterval.Top),
                                   UnitSystem.GetValueInUS(us, DMConstants.domain_Depth_Length, (aDataSource as IDepthPoint).ParentDepthInterval.Bottom));
    }
  }
}
