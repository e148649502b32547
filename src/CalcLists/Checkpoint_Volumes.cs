/*
 * Builds a checkpoint's volume summary as named rows. The rows are taken from the well
 * construction and the mud report's pits, and the combined rows are derived from those same
 * figures.
 */
using System;
using Kernel;
using Kernel.Description;
using Kernel.Data;
using DataModel;
using CalcLibrary;

namespace DataModel.CalcLists
{
	[RealisationOf("Checkpoint_Volumes")]
	public class Checkpoint_Volumes : DMCalcObjectList
	{
		public Checkpoint_Volumes(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : 
			base (aDatamanger, aOwner, aDescriptor)
		{
		}
		
		protected override void InternalCalculate()
		{
			Add("Hole", Owner.WellConstruction.sHoleVolume);
			double AnnVol = Owner.WellConstruction.sAnnularVolume;
			Add("Annulus", AnnVol);
			double DSCap = Owner.WellConstruction.sDSCapacity;
			Add("String", DSCap);
			Add("Annulus+String", DSCap + AnnVol);
			// The two pit calls differ only in their flags, and the first result is reused in
			// Total Circulation.
			double PitsVol = Pit.GetVolumeInPits(Owner.MudReport.CirculationSystem.Pits, true, false, false);
			Add("Pits", PitsVol);
			Add("Storage", Pit.GetVolumeInPits(Owner.MudReport.CirculationSystem.Pits, false, true, true));
			Add("Total Circulation", AnnVol + DSCap + PitsVol);
			// Uses sDSVolume rather than sDSCapacity. For example, a hole of 100, an annulus of 60
			// and a string volume of 10 leave 30.
			Add("Below Bit", Owner.WellConstruction.sHoleVolume - Owner.WellConstruction.sAnnularVolume - Owner.WellConstruction.sDSVolume);
		}
		
		private void Add(string aName, double aVolume)
		{
			VolumeData VD = (New() as VolumeData);
			VD.Name = aName;
			VD.sVolume = aVolume;
		}

		public Checkpoint Owner
		{
			get
			{
				return base.Owner as Checkpoint;
			}
		}
	}
}
