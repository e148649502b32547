/*
 * A link from a Formation to its country that clears the formation's state whenever the country
 * changes, because states are offered per country.
 */
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel.Links
{
  [RealisationOf("Formation_Country")]
  public class Formation_Country : DMLink
  {
    protected override void OnLinkChanged(DMObject aOldValue)
    {
      if (Owner is Formation) 
        (Owner as Formation).State = null;
    }


    public Formation_Country(DMObject aOwner, RelationShip aDescriptor)
      : base(aOwner, aDescriptor)
    {

    }

  }
}
