/*
 * A mud action detail that moves a volume of mud between two pits, where a null or active pit
 * stands for the active system. ApplyToCS follows one of three routes: a pit into the active
 * system, the active system into a pit, or one pit to another. It recalculates active tank levels
 * only on the first two routes.
 */
using System;
using System.Linq;
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel {
	[RealisationOf( "MAFluidTransfere" )]
	public class MAFluidTransfere: CustomActionDetail {
		public MAFluidTransfere( DMObjectList aList ): base( aList ) {
		}

		public double sVolume {
			get { return GetDouble( "Volume", true ).Value; }
			set { SetValue( "Volume", value, true ); }
		}

		public Pit FromPit {
			get { return GetLink( "MAFluidTransfere_FromPit" ).Object as Pit; }
			set { GetLink( "MAFluidTransfere_FromPit" ).Object = value; }
		}

		public Pit ToPit {
			get { return GetLink( "MAFluidTransfere_ToPit" ).Object as Pit; }
			set { GetLink( "MAFluidTransfere_ToPit" ).Object = value; }
		}

		public override string GetName() {
			return string.Format( "Transfere {0} ({1}) of mud from {2} to {3}", GetAsString( "Volume" ), DataManager.GetMUAbreviation( DMConstants.domain_Volume ),
				FromPit == null ? "Active System" : FromPit.Name, ToPit == null ? "Active System" : ToPit.Name );
		}

		public override void ApplyToCS( CirculationSystem aSystem ) {
			// The same source and target, including both being null, moves nothing.
			if( FromPit == ToPit ) {
				return;
			}
			// A target in the active system takes volume from a non-active source pit; a source
			// that is itself active (PitStatus.Active) is skipped, since the fluid stays in the active
			// system.
			if( ToPit == null || ToPit.PitStatus.ID == PitStatus.Active ) {
				if( FromPit != null ) {
					if( FromPit.PitStatus.ID == PitStatus.Active ) {
						return;
					}
					Pit pit = DataModel.Pit.Find( aSystem.Pits, FromPit.Name );
					pit.TransfereVolume( sVolume, aSystem.ActiveSytem, Owner );
					aSystem.RecalculateActiveTanksLevel();
					return;
				}
			}
			// A null or active source feeds the target pit from the active system, which then
			// rebalances its tanks.
			if( FromPit == null || FromPit.PitStatus.ID == PitStatus.Active ) {
				if( ToPit != null ) {
					Pit pit = DataModel.Pit.Find( aSystem.Pits, ToPit.Name );
					aSystem.ActiveSytem.TransfereVolume( sVolume, pit, Owner );
					aSystem.RecalculateActiveTanksLevel();
					return;
				}
			}
			// Only two non-null, non-active pits reach this point. Both are looked up by name in
			// aSystem.Pits, and the active tank levels are left unchanged.
			Pit pFrom = DataModel.Pit.Find( aSystem.Pits, FromPit.Name );
			Pit pTo = DataModel.Pit.Find( aSystem.Pits, ToPit.Name );
			pFrom.TransfereVolume( sVolume, pTo, Owner );
		}
	}
}
