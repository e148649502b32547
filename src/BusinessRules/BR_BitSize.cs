/*
 * A rule base for BitSize objects that resolves the source as the object itself or a DMLink's
 * owner and delegates to DoCheck and DoGetMessage. Its one subclass requires a diameter greater
 * than zero.
 */
using Kernel.Data;
using Kernel.Description;
using Kernel;

namespace DataModel.BusinessRules
{
  public class BR_BitSize : CustomBusinessRule
  {
    public virtual bool DoCheck(BitSize BS)
    {
      return true;
    }

    public virtual string DoGetMessage(string brName, BitSize BS)
    {
      return "";
    }

    public override bool Check(BusinessRule aBusinessRule, object aDataSource)
    {
      BitSize BS = aDataSource as BitSize;
      BS = (BS == null) && (aDataSource is DMLink) ? (aDataSource as DMLink).Owner as BitSize : BS;
      if (BS != null) 
        return DoCheck(BS);
        
      // A source that cannot be resolved throws rather than passing.
      throw new BRCantBeApliedException(aBusinessRule, aDataSource);
    }

    public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
    {
      BitSize BS = aDataSource as BitSize;
      BS = (BS == null) && (aDataSource is DMLink) ? (aDataSource as DMLink).Owner as BitSize : BS;
      return DoGetMessage(aBusinessRule.Name, BS);
    }
  }


  [RealisationOf("BR_BitSize_Diameter_GreaterThanZero")]
  public class BR_BitSize_Diameter_GreaterThanZero : BR_BitSize
  {
    public override bool DoCheck(BitSize BS)
    {
      // A diameter of 0 fails, and any positive value passes.
      return BS.sDiameter > 0;
    }

    public override string DoGetMessage(string brName, BitSize BS)
    {
      // The message is built from the Diameter attribute name and the descriptor name, and brName
      // is not used.
      return string.Format("{0} of {1} should be greater than zero", BS.AttributeName("Diameter"), BS.Descriptor.Name);
    }
  }
}
