/*
 * A mud action detail that returns a volume of fluid either into the active system or into one
 * linked pit. ApplyToCS moves the volume. AddToVolumeAccounting and AddToReturnedMuds record the
 * same volume. The IProductPackagePrice members expose the product, package and price links, so
 * the shared ProductPackagePrice and ProductPackagePair helpers can work out quantity, price and
 * cost from them.
 */
using System;
using System.Linq;
using Kernel;
using Kernel.Data;
using Kernel.Description;
using DataModel.Links;

namespace DataModel {
	[RealisationOf( "MAFluidReturn" )]
	public class MAFluidReturn: CustomActionDetail, IProductPackagePrice, IProductPackagePair {
		public MAFluidReturn( DMObjectList aList ): base( aList ) {
		}

		public double sVolume {
			get { return GetDouble( "Volume", true ).Value; }
			set { SetValue( "Volume", value, true ); }
		}

		public bool AddToCost {
			get { return GetBoolean( "AddToCost" ).Value; }
			set { SetValue( "AddToCost", value ); }
		}

		public double Cost { get { return GetDouble( "Cost", true ).Value; } }
		public double Quantity { get { return GetDouble( "Quantity", true ).Value; } }

		public Pit Pit {
			get { return GetLink( "MAFluidReturn_Pit" ).Object as Pit; }
			set { GetLink( "MAFluidReturn_Pit" ).Object = value; }
		}

		public Product Fluid {
			get { return GetLink( "MAFluidReturn_Mud" ).Object as Product; }
			set { GetLink( "MAFluidReturn_Mud" ).Object = value; }
		}

		public ProductPackage FluidPackage {
			get { return GetLink( "MAFluidReturn_MudPackage" ).Object as ProductPackage; }
			set { GetLink( "MAFluidReturn_MudPackage" ).Object = value; }
		}

		public ProductPrice FluidPrice { get { return GetLink( "MAFluidReturn_MudPrice" ).Object as ProductPrice; } }

		public override void ApplyToCS( CirculationSystem aSystem ) {
			// No pit, or a pit whose status is Active, sends the volume into the active system,
			// after which the active tanks' levels are recalculated.
			if( Pit == null || Pit.PitStatus.ID == PitStatus.Active ) {
				aSystem.ActiveSytem.TransfereVolume( sVolume, null, Owner );
				aSystem.RecalculateActiveTanksLevel();
			}
			else {
				// The pit is looked up by name in aSystem.Pits, so the volume lands in that
				// system's pit of the same name and not in the linked object itself.
				Pit pit = DataModel.Pit.Find( aSystem.Pits, Pit.Name );
				pit.TransfereVolume( sVolume, null, Owner );
			}
		}

		public override void AddToVolumeAccounting( VolumeAccounting aVolumeAccounting ) {
			aVolumeAccounting.sMudReturned += sVolume;
		}

		public override void AddToReturnedMuds( DMObjectList aReturnedMuds ) {
			if( Fluid != null && FluidPackage != null && sVolume > 0 ) {
				// AddToCost decides which argument receives Quantity. When it is true, Quantity
				// goes fourth and 0 goes fifth; when it is false, the two swap. For example, a
				// Quantity of 20 with AddToCost false adds 0 and 20. Nothing is added without a
				// fluid, a package and a positive volume.
				DailyProductUsage.Add( aReturnedMuds, Fluid, FluidPackage, AddToCost ? Quantity : 0, AddToCost ? 0 : Quantity, 0, 0 );
			}
		}

		public override string GetName() {
			return string.Format( "Return {0} ({1}) of {2} from {3}", GetAsString( "Volume" ), DataManager.GetMUAbreviation( DMConstants.domain_Volume ), ProductPackagePrice.GetProductName( this ),
				Pit == null ? "Active System" : Pit.Name );
		}

		#region IProductPackagePrice Members

		public PriceLink PriceLink { get { return GetLink( "MAFluidReturn_MudPrice" ) as PriceLink; } }
		public DMLink ProductLink { get { return GetLink( "MAFluidReturn_Mud" ); } }
		public DMLink PackageLink { get { return GetLink( "MAFluidReturn_MudPackage" ); } }

		public object GetQuantity() {
			// The quantity comes from the helper and is derived from the returned volume.
			return ProductPackagePair.GetQuantity( this, sVolume );
		}

		public object GetCost() {
			// With AddToCost false the cost is a boxed 0. Otherwise GetQuantity is unboxed to a
			// double and priced by the helper.
			return AddToCost ? ProductPackagePrice.GetCost( this, ( double )GetQuantity() ) : 0d;
		}

		#endregion
		#region IProductPackagePrice Members

		public object GetPrice() {
			return ProductPackagePrice.GetPrice( this );
		}

		#endregion
	}
}
