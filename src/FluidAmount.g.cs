#pragma warning disable 1591
namespace DataModel {
	using global::System;
	using global::Kernel;
	using global::Kernel.Data;
	using global::Kernel.Description;
	
	/// <exclude/>
	[RealisationOf("FluidAmount")]
	public class FluidAmount : global::DataModel.ProductPackageQuantityCost {
		/// <summary>Количество продукта в заданном объеме</summary>
		protected override Object CalcQuantity() {
			this.CheckAttributeBusinesRulles("Volume", true);
			if (this.sVolume == 0) return 0.0;
			return global::DataModel.ProductPackagePair.GetQuantity(this, this.sVolume);
		}
		/// <summary>Объем</summary>
		public Double sVolume {
			get { return base.GetDouble("Volume", true).Value; }
			set { base.SetValue("Volume", value, true); }
		}
		/// <exclude/>
		public override Kernel.Data.DMLink ProductLink {
			get { return this.GetLink("FluidAmount_Product"); }
		}
		/// <exclude/>
		public override Kernel.Data.DMLink PackageLink {
			get { return this.GetLink("FluidAmount_ProductPackage"); }
		}
		/// <exclude/>
		public override DataModel.Links.PriceLink PriceLink {
			get { return this.GetLink("FluidAmount_ProductPrice") as DataModel.Links.PriceLink; }
		}
		/// <exclude/>
		public FluidAmount(Kernel.Data.DMObjectList aList) : 
				base(aList) {
		}
	}
}
