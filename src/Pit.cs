/*
 * Models a pit that holds product contents. Its volume is the sum of its Products' volumes, and it
 * carries cost, capacity, fluid type and links to a PitStatus and a PitType. TransfereVolume moves
 * a share of every product and of the cost to another pit, or simply removes it. GetVolumeInPits
 * adds up volumes of pits chosen by status. HoldProducts and HoldVolume expose further child
 * lists.
 */
using System;
using System.Linq;
using Kernel.Data;
using Kernel;

namespace DataModel
{
  [RealisationOf("Pit")]
  public class Pit : DMObject
  {
    public Pit(DMObjectList aList)
      : base(aList)
    {
    }

    public object GetVolume()
    {
      // Uses the true-flag Volume of every product content child; the result backs sVolume.
      return Products.SumDouble("Volume", true);
    }

    public double sCapacity { get { return GetDouble("Capacity", true).Value; } set { SetValue("Capacity", value, true); } }

    public double sVolume { get { return GetDouble("Volume", true).Value; } }

    public string Name { get { return GetAsString("Name"); } set { SetValue("Name", value); } }

    public double Cost { get { return GetDouble("Cost", false).Value; } set { SetValue("Cost", value, false); } }

    public string FluidType { get { return GetAsString("FluidType"); } set { SetValue("FluidType", value); } }

    public double Capacity { get { return GetDouble("Capacity", false).Value; } set { SetValue("Capacity", value, false); } }

    public double Volume { get { return GetDouble("Volume", false).Value; } }

    public DMLink PitStatusLink { get { return GetLink("Pit_PitStatus"); } }

    public PitStatus PitStatus
    {
      get { return PitStatusLink.Object as PitStatus; }
      set { PitStatusLink.Object = value; }
    }

    public DMLink PitTypeLink { get { return GetLink("Pit_PitType"); } }

    public PitType PitType
    {
      get { return PitTypeLink.Object as PitType; }
      set { PitTypeLink.Object = value; }
    }
    
    public DMObjectList Products
    {
      get { return Childs("Pit_Products"); }
    }

    public DMObjectList HoldProducts
    {
      get { return Childs("Pit_HoldProducts"); }
    }

    public VolumeAccounting HoldVolume
    {
      get { return Childs("Pit_HoldVolume").First as VolumeAccounting; }
    }

    /// <summary>
    /// Matches with string.Equals, which is case-sensitive; returns the first pit with that name,
    /// or null.
    /// </summary>
    public static Pit Find(DMObjectList aList, string aName)
    {
      foreach (Pit x in aList)
        if (x.Name.Equals(aName))
          return x;
      return null;
    }

    public void TransfereVolume(double aVolume, Pit aDestination, MudAction aAction)
    {
      // A zero transfer changes nothing, so the method leaves before any conversion or check.
      if (aVolume == 0) return;
      // aVolume is converted with UnitSystem.GetValueInUS and checked against the false-flag
      // Volume; a larger request throws ObjectCustomException tied to aAction before anything is
      // moved.
      double volume_US = (double)UnitSystem.GetValueInUS(DataManager.UnitSystem, DMConstants.domain_Volume, aVolume);
      double thisVolume = Volume;
      if (volume_US > thisVolume)
        throw new ObjectCustomException(aAction, "Volume of the mud in the tank is less than subtracted");
      double thisSourceVolume = sVolume;
      // The share to move is aVolume over the true-flag sVolume, capped at 1. Example: sVolume 40
      // and aVolume 10 give 0.25, so a product of 20 sends 5 and keeps 15, and a cost of 100 sends
      // 25.
      double relation = Math.Min(1, aVolume / thisSourceVolume);
      // Shares this close to 1 are snapped to 1, so the product list is cleared below instead of
      // keeping tiny leftovers.
      if (relation > 0.99999)
        relation = 1;
      // переносим продукта
      foreach (ProductContent x in Products)
      {
        // With no destination the product share is simply removed; the source is reduced in either
        // case.
        if (aDestination != null)
          ProductContent.Add(aDestination.Products, x.Product, x.sVolume * relation);
        x.sVolume -= x.sVolume * relation;
      }
      if (relation == 1)
        Products.Clear();

      // Cost follows the same share as volume, so cost per unit of volume is kept on both sides.
      if (aDestination != null)
        aDestination.Cost += Cost * relation;
      Cost -= Cost * relation;
    }

    

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so each status is paired with its own flag. A pit counts
    /// when its status link ID matches a selected flag, and negative volumes count as 0. Example:
    /// an active pit of 30 and a reserve pit of −5 give 30 with aActive and aReserve set.
    /// </summary>
    public static double GetVolumeInPits(DMObjectList aList, bool aActive, bool aReserve, bool aNonactive)
    {
      double sum = 0;
      foreach (Pit x in aList)
      {
        if (x.PitStatusLink.ObjectID == PitStatus.Active && aActive ||
            x.PitStatusLink.ObjectID == PitStatus.Reserve && aReserve ||
            x.PitStatusLink.ObjectID == PitStatus.Nonactive && aNonactive)
          sum += Math.Max(0, x.sVolume);
      }
      return sum;
    }
  }
}
