/*
 * Rules for BitNozzle objects. Unlike the other rule bases here, the base Check accepts only a
 * BitNozzle source and does not resolve a DMLink owner. The two subclasses require a positive Size
 * and a positive Quantity. Both keep the default message, which is the rule name unchanged.
 */
using Kernel.Data;
using Kernel.Description;
using Kernel;

namespace DataModel.BusinessRules
{
  public class BR_BitNozzle : CustomBusinessRule
  {
    protected virtual bool DoCheck(BitNozzle BitNozzle)
    {
      return true;
    }

    protected virtual string DoGetMessage(string brName, BitNozzle BitNozzle)
    {
      return brName;
    }

    public override bool Check(BusinessRule aBusinessRule, object aDataSource)
    {
      // Any other source, including a link, is reported as not applicable.
      if (aDataSource is BitNozzle)
        return DoCheck(aDataSource as BitNozzle);
      else
        throw new BRCantBeApliedException(aBusinessRule, aDataSource);
    }

    public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
    {
      return DoGetMessage(aBusinessRule.Name, aDataSource as BitNozzle);
    }
  }


  [RealisationOf("BitNozzle_Size")]
  public class BR_BitNozzle_Size : BR_BitNozzle
  {
    protected override bool DoCheck(BitNozzle BitNozzle)
    {
      // Zero fails as well as negative values.
      return BitNozzle.Size > 0;
    }
  }

  [RealisationOf("BitNozzle_Quantity")]
  public class BR_BitNozzle_Quantity : BR_BitNozzle
  {
    protected override bool DoCheck(BitNozzle BitNozzle)
    {
      return BitNozzle.Quantity > 0;
    }
  }
}
