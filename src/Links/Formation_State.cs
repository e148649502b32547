/*
 * A link from a Formation to its state that offers only the states of the formation's current
 * country. It offers no list when no country is set.
 */
using Kernel;
using Kernel.Description;
using Kernel.Data;

namespace DataModel.Links
{
  [RealisationOf("Formation_State")]
  public class Formation_State : DMLink
  {
    public override DMObjectList GetList()
    {
      if ((Owner is Formation) && ((Owner as Formation).Country != null))
        return (Owner as Formation).Country.States;
      return null;
    }


    public Formation_State(DMObject aOwner, RelationShip aDescriptor)
      : base(aOwner, aDescriptor)
    {

    }
  }
}
