/*
 * Requires an IDepthInterval to have a bottom and its top to lie strictly above it. The message
 * reports both depths in the user's unit system.
 */
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel.BusinessRules
{
  [RealisationOf("Interval_Top_Bottom")]
  public class BR_Interval_Top_Bottom : CustomBusinessRule
  {
    public override bool Check(Kernel.Description.BusinessRule aBusinessRule, object aDataSource)
    {
      // A missing bottom fails, and so does a top equal to the bottom, such as 100 to 100.
      if (aDataSource is IDepthInterval)
        return ((aDataSource as IDepthInterval).Bottom != null) && ((aDataSource as IDepthInterval).Top < (double)(aDataSource as IDepthInterval).Bottom);
      else
        throw new BRCantBeApliedException(aBusinessRule, aDataSource);
    }

    public override string GetMessage(Kernel.Description.BusinessRule aBusinessRule, object aDataSource)
    {
      UnitSystem us = (aDataSource as DMObject).DataManager.UnitSystem;

      return string.Format(aBusinessRule.Name,
                                   UnitSystem.GetValueInUS(us, DMConstants.domain_Depth_Length, (aDataSource as IDepthInterval).Top),
                                   UnitSystem.GetValueInUS(us, DMConstants.domain_Depth_Length, (aDataSource as IDepthInterval).Bottom));
    }
  }

}
