/*
 * Checks, for a design interval, that the Length of a pipe section in its own casing string stays
 * above zero. IsApplicable selects which child and attribute the rule covers, Check tests the
 * value, and GetMessage builds the out-of-bounds text for the section's Length.
 */
using System;
using Kernel;
using Kernel.Data;

namespace DataModel.BusinessRules
{
  /// <summary>
  /// Тип объекта: DesignInterval - PipesSection
  /// Событие: при вычислении
  /// Описание: Длина секции обсадных труб внутри колонны должна быть больше нуля
  /// </summary>
  [RealisationOf("BR_DesignInterval_CasingString_PipesSection_Length_GreaterThanZero")]
  public class BR_DesignInterval_CasingString_PipesSection_Length_GreaterThanZero : Kernel.Data.CustomBusinessRule, IChildAttributeBR
  {
    #region IChildAttributeBR Members

    public bool Check(Kernel.Data.DMObject aObject, Kernel.Data.DMObject aChild, Kernel.Description.Attribute aAttribute)
    {
      // The test is strictly greater, so a length of 0 fails.
      return ((aChild as PipesSection).sLength > 0);
 
    }

    public bool IsApplicable(Kernel.Data.DMObject aObject, Kernel.Data.DMObject aChild, Kernel.Description.Attribute aAttribute)
    {
      // Covers only the Length attribute of a PipesSection owned by a CasingString, and only when
      // that string is the one attached to aObject, which is cast to DesignInterval.
      return ((aChild is PipesSection) &&
          ((aChild as PipesSection).Owner is CasingString) &&
          ((aChild as PipesSection).Attribute("Length") == aAttribute) &&
          ((aObject as DesignInterval).CasingString == (aChild as PipesSection).Owner));
    }

    public string GetMessage(Kernel.Description.BusinessRule aBR, Kernel.Data.DMObject aObject, Kernel.Data.DMObject aChild, Kernel.Description.Attribute aAttribute)
    {
      PipesSection ps = aChild as PipesSection;
      // Uses a lower bound of 0.0, no upper bound (null) and BoundsRules.Greater, matching the
      // strict test in Check.
      return ObjectValueOutOfBoundsException.GetMessage(ps, ps.Attribute("Length"), 0.0, null, BoundsRules.Greater, true);
    }

    #endregion
  }
}
