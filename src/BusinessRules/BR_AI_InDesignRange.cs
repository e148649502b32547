/*
 * Applies to the LowerBound or UpperBound attribute of a MudAttributeRange child of an
 * ActualInterval. IsApplicable selects those two attributes. Check finds the parent's range for
 * the same mud attribute ID and tests the child's value against it. GetMessage reports that parent
 * range.
 */
using System;
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel.BusinessRules
{
  [RealisationOf("BR_AI_InDesignRange")]
  public class BR_AI_InDesignRange : CustomBusinessRule, IChildAttributeBR
  {
    #region IChildAttributeBR Members

    public bool IsApplicable(DMObject aObject, DMObject aChild, Kernel.Description.Attribute aAttribute)
    {
      return (aChild is MudAttributeRange) && (aAttribute.Code.Equals("LowerBound") || aAttribute.Code.Equals("UpperBound"));
    }

    public bool Check(DMObject aObject, DMObject aChild, Kernel.Description.Attribute aAttribute)
    {
      MudAttributeRange childMR = aChild as MudAttributeRange;
      if (childMR.MudAttribute == null) // if corresponding attribute doesn't exist return true, so no message about change this value
        return true;

      // The parent range is looked up by the child's mud attribute ID, so both ranges describe the
      // same attribute.
      MudAttributeRange parentMR = (aObject as ActualInterval).GetAttributeRange(childMR.MudAttribute.ID);
      if (parentMR == null) // no corresponding parent - no check 
        return true;

      return parentMR.Check(childMR.GetValue(aAttribute, true));
    }

    public string GetMessage(BusinessRule aBR, DMObject aObject, DMObject aChild, Kernel.Description.Attribute aAttribute)
    {
      ActualInterval ai = aObject as ActualInterval;
      MudAttributeRange childMR = aChild as MudAttributeRange;

      // This repeats the lookup done in Check, and unlike Check it does not test for a missing mud
      // attribute or parent range.
      string range = ai.GetAttributeRange(childMR.MudAttribute.ID).GetRepresentation();

      return string.Format("Value must be {0}", range);
    }

    #endregion
  }
}
