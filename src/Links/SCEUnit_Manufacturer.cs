/*
 * A link that only accepts organizations flagged as manufacturers.
 */
using Kernel;
using Kernel.Description;

namespace DataModel.Links
{
  [Kernel.RealisationOf("SCEUnit_Manufacturer")]
  public class SCEUnit_Manufacturer : Kernel.Data.DMLink
  {
    protected override bool InternalCanBeUsed(Kernel.Data.DMObject aObject)
    {
      // The candidate is cast to Organization without a type test, so only organizations are
      // expected here.
      return (aObject as Organization).IsManufacturer;
    }

    public SCEUnit_Manufacturer(Kernel.Data.DMObject aOwner, RelationShip aDescriptor)
      : base(aOwner, aDescriptor)
    {

    }
  }
}
