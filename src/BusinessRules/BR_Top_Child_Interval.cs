/*
 * Requires an IDepthInterval's top not to lie above its parent interval's top. Intervals without a
 * parent pass, and other sources throw BRCantBeApliedException.
 */
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel.BusinessRules
{
  [RealisationOf("Top_Child_Interval")]
  public class BR_Top_Child_Interval : CustomBusinessRule
  {
    public override bool Check(Kernel.Description.BusinessRule aBusinessRule, object aDataSource)
    {
      // For example, with a parent top of 500, a child top of 500 passes and 499 fails.
      if (aDataSource is IDepthInterval)
        return ((aDataSource as IDepthInterval).ParentDepthInterval == null) ||
                 ((aDataSource as IDepthInterval).Top >= (aDataSource as IDepthInterval).ParentDepthInterval.Top);
      else
        throw new BRCantBeApliedException(aBusinessRule, aDataSource);
    }

    public override string GetMessage(Kernel.Description.BusinessRule aBusinessRule, object aDataSource)
    {
      // The message reads the parent interval's top, and a parent always exists when Check has
      // failed.
      UnitSystem us = (aDataSource as DMObject).DataManager.UnitSystem;

      return string.Format(aBusinessRule.Name, 
                                   UnitSystem.GetValueInUS(us, DMConstants.domain_Depth_Length, (aDataSource as IDepthInterval).Top),
                                   aDataSource as IDepthInterval, 
                                   UnitSystem.GetValueInUS(us, DMConstants.domain_Depth_Length, (aDataSource as IDepthInterval).ParentDepthInterval.Top), 
                                   (aDataSource as IDepthInterval).ParentDepthInterval);
    }
  }
}
