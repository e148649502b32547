using System;
using System.Linq;
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel {
	/// <summary>
	/// Changes a pit's status; status IDs 1000, 2000 and 3000 are compared directly, and any other
	/// pair of statuses is left unchanged.
	/// </summary>
	[RealisationOf( "MAPitStatusChange" )]
	public class MAPitStatusChange: CustomActionDetail {
		public MAPitStatusChange( DMObjectList aList ): base( aList ) {
		}

		public Pit Pit {
			get { return GetLink( "MAPitStatusChange_Pit" ).Object as Pit; }
			set { GetLink( "MAPitStatusChange_Pit" ).Object = value; }
		}

		public PitStatus NewStatus {
			get { return GetLink( "MAPitStatusChange_NewStatus" ).Object as PitStatus; }
			set { GetLink( "MAPitStatusChange_NewStatus" ).Object = value; }
		}

		public PitStatus OldStatus { get { return GetLink( "MAPitStatusChange_OldStatus" ).Object as PitStatus; } }

		public override string GetName() {
			return string.Format( "Status of {0} changed to {1}", Pit == null ? "Unknown" : Pit.Name, NewStatus == null ? "Unknown" : NewStatus.ToString() );
		}

		public override void ApplyToCS( CirculationSystem aSystem ) {
			ObjectRSNotSpecifiedException.Check( this, "MAPitStatusChange_Pit" );
			ObjectRSNotSpecifiedException.Check( this, "MAPitStatusChange_NewStatus" );

			// Status rules act on the circulation system's copy of the pit, looked up by name, not
			// on the linked object.
			Pit pit = DataModel.Pit.Find( aSystem.Pits, Pit.Name );

			/// Changing status from Inactive to Active
			if( pit.PitStatus.ID == PitStatus.Reserve && NewStatus.ID == PitStatus.Active ) {
				/// restore capacity
				aSystem.ActiveSytem.sCapacity += pit.sCapacity;
				// restore fluid
				pit.TransfereVolume( pit.sVolume, aSystem.ActiveSytem, Owner );
				// clear products list
				pit.Products.Clear();
				// set new status
				pit.PitStatus = NewStatus;
				// redistribute fluid between active tanks
				aSystem.RecalculateActiveTanksLevel();
			} /// Changing status from Active to Inactive
			else if( pit.PitStatus.ID == PitStatus.Active && NewStatus.ID == PitStatus.Reserve ) {
				// recalculate pit cost
				pit.Cost = aSystem.ActiveSytem.sVolume == 0 ? 0 : ( aSystem.ActiveSytem.Cost * pit.sVolume ) / aSystem.ActiveSytem.sVolume;
				// set new status
				pit.PitStatus = NewStatus;
				// transfere fluid to active system
				aSystem.ActiveSytem.TransfereVolume( pit.sVolume, null, Owner );
				// reduce capacity
				aSystem.ActiveSytem.sCapacity -= pit.sCapacity;
			} /// Changing status from Active directly to Nonactive
			else if( pit.PitStatus.ID == PitStatus.Active && NewStatus.ID == PitStatus.Nonactive ) {
				// Active pits must first become inactive (2000) before going nonactive.
				throw new ObjectCustomException( this, "Impossable to change pit status from Active to Nonactive" );
			} /// Changing status from Inactive to Nonactive
			else if( pit.PitStatus.ID == PitStatus.Reserve && NewStatus.ID == PitStatus.Nonactive ) {
				// Only an empty inactive pit may go nonactive; a hold-volume child is created once
				// if it is missing.
				if( pit.sVolume > 0 ) {
					throw new ObjectCustomException( this, "Impossable to set status Nonactive for pit with volume greater than 0.0" );
				}
				else {
					// create new MUDPitHoldVolume
					if( pit.HoldVolume == null ) {
						pit.Childs( "Pit_HoldVolume" ).New();
					}
					// set new status
					pit.PitStatus = NewStatus;
				}
			} /// Changing status from Nonactive
			else if( pit.PitStatus.ID == PitStatus.Nonactive ) {
				// From nonactive only non-active targets are allowed; held products and volumes
				// move to the system's unheld totals before the hold-volume object is deleted.
				if( NewStatus.ID == PitStatus.Active ) {
					throw new ObjectCustomException( this, "Pit status can't be changed directly from Nonactive to Active" );
				}
				else {
					// transfer products to unholded products
					ProductAmountEx.AddProductAmount( aSystem.UnholdedProducts, pit.HoldProducts );
					// clear Products list
					pit.HoldProducts.Clear();
					// transfere volume values to Unholded volumes
					pit.HoldVolume.AddTo( aSystem.UnholdVolumes );
					// remove Pit Volume object 
					pit.HoldVolume.Delete();
					// set new status
					pit.PitStatus = NewStatus;
				}
			}
		}
	}
}
