/*
 * A mud action whose ActionType byte selects one of eight detail child lists, in the order of the
 * details array, and keeps a detail only under the selected list. GetName delegates to that
 * detail. GetPitStatus replays earlier status changes to find a pit's status at this action's
 * position.
 */
using System;
using System.Collections.Generic;
using Kernel;
using Kernel.Data;
using Kernel.Description;
using System.Windows.Forms;

namespace DataModel {
	[RealisationOf( "MudAction" )]
	public class MudAction: DMObject {
		private static string[] details = new string[] { 
				"MudAction_FluidPreparation",
				"MudAction_PitStatusChange",
				"MudAction_FluidReceive",
				"MudAction_FluidTransfere",
				"MudAction_FluidLosses",
				"MudAction_FluidDump",
				"MudAction_FluidGain",
				"MudAction_FluidReturn"
			};

		public MudAction( DMObjectList aList ): base( aList ) {
		}

		protected override void OnValueChange( Kernel.Description.Attribute aAttribute, object aOldValue ) {
			if( ( ( CustomDescription )aAttribute ).Code.Equals( "ActionType" ) ) {
				// aOldValue holds the previous ActionType. Its detail is deleted before one for
				// the new type is created, so switching type discards the earlier entries.
				if( Childs( details[ ( byte )aOldValue ] ).First != null ) {
					Childs( details[ ( byte )aOldValue ] ).First.Delete();
				}
				if( Childs( details[ ActionType ] ).First == null ) {
					Childs( details[ ActionType ] ).New();
				}
			}
		}

		public object GetName() {
			return Detail.GetName();
		}

		protected override void InternalFillNew() {
			if( Childs( details[ ActionType ] ).First == null ) {
				Childs( details[ ActionType ] ).New();
			}
		}

		public byte ActionType {
			get { return GetByte( "ActionType", true ).Value; }
			set { SetValue( "ActionType", value ); }
		}

		public CustomActionDetail Detail {
			get { return Childs( details[ ActionType ] ).First as CustomActionDetail; }
		}

		public static PitStatus GetPitStatus( string aPitName, MudAction aAction ) {
			PitStatus lPitStatus = null;
			// When the owner is first in its list, the starting status comes from the AWD's rig
			// pits. Otherwise it comes from the circulation system of the previous MudReport in
			// that list.
			if( aAction.Owner.Index == 0 ) {
				lPitStatus = DataModel.Pit.Find( ( aAction.GetParent( "AWD" ) as AWD ).Rig.Pits, aPitName ).PitStatus;
			}
			else {
				lPitStatus = DataModel.Pit.Find( ( ( aAction.Owner.List[ aAction.Owner.Index - 1 ] as MudReport ).Childs( "MudReport_CirculationData" ).First as CirculationSystem ).Pits, aPitName ).PitStatus;
			}
			foreach( MudAction lAction in aAction.List ) {
				if( lAction == aAction ) {
					break;
				}
				// Type 1 picks the second details entry, the pit status change. The last matching
				// change before this action wins; for example, Active then Reserve gives Reserve.
				if( ( lAction.ActionType == 1 ) && ( lAction.Detail as MAPitStatusChange ).Pit != null && ( lAction.Detail as MAPitStatusChange ).Pit.Name == aPitName ) {
					lPitStatus = ( lAction.Detail as MAPitStatusChange ).NewStatus;
				}
			}
			return lPitStatus;
		}

		protected override bool CanBeUsed( DMLink aLink, DMObject aObject ) {
			if( aObject is Product ) {
				return ProductPriceSource.FindAlias( ProductPriceSource.Find( this ), aObject as Product ) != string.Empty;
			}
			return base.CanBeUsed( aLink, aObject );
		}
	}
}
