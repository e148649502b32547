/*
 * Mud properties for a water-based mud that keep a solids analysis child only under the code
 * chosen by SolidsAnalysis. On creation, and whenever that attribute changes, UpdateSolidsAnalysis
 * clears the children under the other codes and creates one under the chosen code if it has none.
 * SA then returns that chosen child.
 */
using System;
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel {
	[RealisationOf( "MPWaterBase" )]
	public class MPWaterBase: DMObject {
		/// <summary>
		/// Order matters here, because SolidsAnalysis values 0, 1 and 2 select these codes by
		/// position. Any other value throws an index exception in UpdateSolidsAnalysis and in SA.
		/// </summary>
		private static string[] saRSCode = new string[ 3 ] { "WB_SAWeighted", "WB_SAUnweighted", "WB_SAFormate" };

		public MPWaterBase( DMObjectList aList ): base( aList ) {
		}

		private void UpdateSolidsAnalysis() {
			foreach( string lStr in saRSCode ) {
				// Every code other than the selected one loses its children, so switching the
				// method discards the earlier analysis.
				if( saRSCode[ SolidsAnalysis ] != lStr ) {
					Childs( lStr ).Clear();
				}
				else if( Childs( lStr ).First == null ) {
					Childs( lStr ).New();
				}
			}
		}

		protected override void InternalFillNew() {
			UpdateSolidsAnalysis();
		}

		protected override void OnValueChange( Kernel.Description.Attribute aAttribute, object aOldValue ) {
			if( ( ( CustomDescription )aAttribute ).Code.Equals( "SolidsAnalysis" ) ) {
				UpdateSolidsAnalysis();
			}
		}

		public double? sChlorides {
			get { return GetDouble( "Chlorides", true ); }
			set { SetValue( "Chlorides", value, true ); }
		}

		public double? sCECMud {
			get { return GetDouble( "CECMud", true ); }
			set { SetValue( "CECMud", value, true ); }
		}

		public double? sCECShale {
			get { return GetDouble( "CECShale", true ); }
			set { SetValue( "CECShale", value, true ); }
		}

		public double sBentoniteCEC {
			get {
				double? lValue = GetDouble( "BentoniteCEC", true );
				// An unset bentonite CEC reads as 185.445 rather than null, while the two CaCo3
				// values below read as 0.
				return lValue.HasValue ? lValue.Value : 185.445;
			}
			set { SetValue( "BentoniteCEC", value, true ); }
		}

		public double sCaCo3VolP {
			get {
				double? lValue = GetDouble( "CaCo3VolP", true );
				return lValue.HasValue ? lValue.Value : 0;
			}
			set { SetValue( "CaCo3VolP", value, true ); }
		}

		public double sCaCo3Conc {
			get {
				double? lValue = GetDouble( "CaCo3Conc", true );
				return lValue.HasValue ? lValue.Value : 0;
			}
			set { SetValue( "CaCo3Conc", value, true ); }
		}

		public byte SolidsAnalysis {
			get { return GetByte( "SolidsAnalysis" ).Value; }
			set { SetValue( "SolidsAnalysis", value ); }
		}

		public DMObject SA {
			get { return Childs( saRSCode[ SolidsAnalysis ] ).First; }
		}


		public MudProperties Owner {
			get { return base.Owner as MudProperties; }
		}
	}
}
