/*
 * Rules on AdditionalChargeAmount objects. The base class resolves the data source, either the
 * object itself or the owner of a DMLink, and hands it to the overridable DoCheck and
 * DoGetMessage. The base hooks pass everything and give an empty message. The subclasses require
 * Price, when it is set, to be above zero, and Quantity to be zero or more.
 */
using Kernel.Data;
using Kernel.Description;
using Kernel;

namespace DataModel.BusinessRules
{
  public class BR_AdditionalChargeAmount : CustomBusinessRule
  {
    public virtual bool DoCheck(AdditionalChargeAmount ACA)
    {
      return true;
    }

    public virtual string DoGetMessage(string brName, AdditionalChargeAmount ACA)
    {
      return "";
    }

    public override bool Check(BusinessRule aBusinessRule, object aDataSource)
    {
      AdditionalChargeAmount ACA = aDataSource as AdditionalChargeAmount;
      // When the rule fires on a link rather than on the object, the link's owner is checked
      // instead.
      ACA = (ACA == null) && (aDataSource is DMLink) ? (aDataSource as DMLink).Owner as AdditionalChargeAmount : ACA;
      if (ACA != null) 
        return DoCheck(ACA);
        
      // A source that resolves to no AdditionalChargeAmount is reported as not applicable rather
      // than passing or failing.
      throw new BRCantBeApliedException(aBusinessRule, aDataSource);
    }

    public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
    {
      AdditionalChargeAmount ACA = aDataSource as AdditionalChargeAmount;
      ACA = (ACA == null) && (aDataSource is DMLink) ? (aDataSource as DMLink).Owner as AdditionalChargeAmount : ACA;
      // Unlike Check, nothing is thrown here, so ACA reaches DoGetMessage as null when the source
      // could not be resolved.
      return DoGetMessage(aBusinessRule.Name, ACA);
    }
  }


  [RealisationOf("BR_AdditionalChargeAmount_Price_GreaterThanZero")]
  public class BR_AdditionalChargeAmount_Price_GreaterThanZero : BR_AdditionalChargeAmount
  {
    public override bool DoCheck(AdditionalChargeAmount ACA)
    {
      // An unset Price passes. For example, null passes, 0 fails and 0.5 passes.
      if (!ACA.Price.HasValue)
      {
        return true;
      }
      else
      {
        return (double)ACA.Price > 0;
      }
    }

    public override string DoGetMessage(string brName, AdditionalChargeAmount ACA)
    {
      // The message names the Price attribute, the AdditionalCharge relationship and the object,
      // and it ignores brName.
      return string.Format("The {0} of {1} '{2}' should be greater than zero", ACA.AttributeName("Price"), ACA.Descriptor.GetRS("AdditionalChargeAmount_AdditionalCharge").Name, ACA);
    }
  }


  [RealisationOf("BR_AdditionalChargeAmount_Quantity_NotLessThanZero")]
  public class BR_AdditionalChargeAmount_Quantity_NotLessThanZero : BR_AdditionalChargeAmount
  {
    public override bool DoCheck(AdditionalChargeAmount ACA)
    {
      // Zero is allowed, so a quantity of 0 passes and -1 fails.
      return ACA.Quantity >= 0;
    }

    public override string DoGetMessage(string brName, AdditionalChargeAmount ACA)
    {
      return string.Format("The {0} of {1} '{2}' should be not less than zero", ACA.AttributeName("Quantity"), ACA.Descriptor.GetRS("AdditionalChargeAmount_AdditionalCharge").Name, ACA);
    }
  }
}
