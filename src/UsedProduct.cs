/*
 * Derives how much of a product is used from its owner's fluid volume and concentration. The owner
 * must implement IUsedProductOwner, which supplies the concentration. Weight is fluid volume times
 * concentration, volume comes from the product for that weight, and quantity comes from the
 * package for that volume. Each step returns 0 early when its input is zero.
 */
using System;
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel
{
	/// <summary>
	/// Contract an owner implements to supply the initial fluid volume and per-product
	/// concentrations.
	/// </summary>
	public interface IUsedProductOwner
	{
		double GetInitialFluidVolume();
		double GetConcentration(UsedProduct aUsedProduct);
		double GetTotalConcentration(UsedProduct aUsedProduct);
	}

	[RealisationOf("UsedProduct")]
	public class UsedProduct : ProductPackageQuantityCost
	{
		#region Calculations
		
		public object GetVolume()
		{
			double weight = (double)GetWeight();
			//pode disparar uma exceçăo se năo estiver preenchido
			CheckAttributeBusinesRulles("Weight", true);
			// Zero weight returns before the product link check, so an empty row needs no product.
			if(weight == 0) return 0.0;
			ObjectRSNotSpecifiedException.Check(this, "UsedProduct_Product");
			return DataModel.Product.GetVolume(Product, weight);
		}

		public object GetWeight()
		{
			double concentration = (double)GetConcentration();
			//pode disparar uma exceçăo se năo estiver preenchido
			CheckAttributeBusinesRulles("Concentration", true);
			if(concentration == 0) return 0.0;
			// Weight = initial fluid volume × concentration, e.g. 100 × 3 = 300.
			return this.UsedProductOwner.GetInitialFluidVolume() * concentration;
		}

		public object GetFluidVolume()
		{
			return this.UsedProductOwner.GetInitialFluidVolume();
		}

		public object GetConcentration()
		{
			return this.UsedProductOwner.GetConcentration(this);
		}

		public object GetTotalConcentration()
		{
			return this.UsedProductOwner.GetTotalConcentration(this);
		}

		protected override object CalcQuantity()
		{
			double volume = (double)GetVolume();
			//pode disparar uma exceçăo se năo estiver preenchido
			CheckAttributeBusinesRulles("Volume", true);
			if(volume == 0) return 0.0;
			// Converts the product volume to a package quantity through ProductPackagePair.
			return ProductPackagePair.GetQuantity(this, (double)GetVolume());
		}

		#endregion
		
		/// <summary>
		/// These four pass false as the second argument to GetDouble; the s-prefixed ones below use
		/// the single-argument overload.
		/// </summary>
		public double? Weight { get { return GetDouble("Weight", false); } }
		public double? Volume { get { return GetDouble("Volume", false); } }
		public double? FluidVolume { get { return GetDouble("FluidVolume", false); } }
		public double? Concentration { get { return GetDouble("Concentration", false); } }	    
		
		public double? sWeight { get { return GetDouble("Weight"); } }
		public double? sVolume { get { return GetDouble("Volume"); } }
		public double? sFluidVolume { get { return GetDouble("FluidVolume"); } }
		public double? sConcentration { get { return GetDouble("Concentration"); } }
		public double? sTotalConcentration { get { return GetDouble("TotalConcentration"); } }

		public override DMLink ProductLink { get { return this.GetLink("UsedProduct_Product"); } }
		public override DMLink PackageLink { get { return this.GetLink("UsedProduct_ProductPackage"); } }
		public override Links.PriceLink PriceLink { get { return this.GetLink("UsedProduct_ProductPrice") as Links.PriceLink; } }

		public IUsedProductOwner UsedProductOwner
		{
			get
			{
				// Every calculation that goes through the owner fails here when the owner lacks
				// the interface.
				if(!(Owner is IUsedProductOwner)) throw new ObjectCustomException(Owner, "Object not support interface IUsedProductOwner");
				return Owner as IUsedProductOwner;
			}
		}
		
		#region Construction

		public UsedProduct(DMObjectList aList):base(aList){}

		#endregion
	}
}
