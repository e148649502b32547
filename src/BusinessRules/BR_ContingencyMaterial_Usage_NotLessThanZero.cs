/*
 * Requires the sUsage of a contingency material to be zero or more; the message names the
 * attribute, the object and its Name.
 */
using System;
using Kernel;
using Kernel.Data;

namespace DataModel.BusinessRules
{
  [RealisationOf("BR_ContingencyMaterial_Usage_NotLessThanZero")]
  public class BR_ContingencyMaterial_Usage_NotLessThanZero : BR_ContingencyMaterial
  {
    public override bool DoCheck(ContingencyMaterial CM)
    {
      // Zero passes; only negative usage fails.
      return CM.sUsage >= 0;
    }

    public override string DoGetMessage(string brName, ContingencyMaterial CM)
    {
      return String.Format(
        "The {0} of {1} '{2}' should be not less than zero",
          CM.AttributeName("Usage"),
          CM,
          CM.Name
      );
    }
  }
}
