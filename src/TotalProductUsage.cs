/*
 * Tracks a product's usage per category (mix, maintenance, FR and FC) and prices each category by
 * multiplying its usage by the linked price. Total usage adds mix, maintenance and FR and
 * subtracts FC. Total cost applies the price to the stored total usage. The price lookup runs only
 * for nonzero usage, so a row with zero usage never fails on a missing price. Concentration
 * attributes take their domain from the linked product.
 */
using System;
using Kernel;
using Kernel.Data;
using Kernel.Description;
using DataModel.Links;

namespace DataModel
{
	[RealisationOf("TotalProductUsage")]
	public class TotalProductUsage: ProductPackageQuantityCost
	{
		/// <summary>
		/// Each cost getter returns 0 for zero usage before touching the price; otherwise it
		/// returns price times usage, e.g. 12.5 × 4 = 50.
		/// </summary>
		public object GetFRCost() { if(this.sFRUsage == 0) return 0.0d; else return this.InternalGetPrice() * this.sFRUsage; }
		public object GetFCCost() { if(this.sFCUsage == 0) return 0.0d; else return this.InternalGetPrice() * this.sFCUsage; }
		public object GetMixCost() { if(this.sMixUsage == 0) return 0.0d; else return this.InternalGetPrice() * this.sMixUsage; }
		public object GetMaintCost() { if(this.sMaintUsage == 0) return 0.0d; else return this.InternalGetPrice() * this.sMaintUsage; }
		public object GetTotalCost()
		{
            // Uses the stored TotalUsage rather than calling GetTotalUsage.
            if (this.sTotalUsage == 0) return 0.0d; 
            else return this.InternalGetPrice() * this.sTotalUsage; 
        }
		/// <summary>
		/// FC is subtracted, e.g. mix 10 + maint 5 + FR 2 - FC 3 = 14.
		/// </summary>
		public object GetTotalUsage() { return this.sMixUsage + this.sMaintUsage + this.sFRUsage - this.sFCUsage; }

		private double InternalGetPrice()
		{
			// A missing price throws with the descriptor name and this object's text; the
			// business-rule check runs only once a price exists.
			double? price = (double?)GetPrice();
			if(price == null) throw new ApplicationException(string.Format("The price of {0} '{1}' is not defined", Descriptor.Name, this));
			CheckAttributeBusinesRulles("Price", true);
			return (double)price;
		}

		public double sMixConc
		{
			get { return GetDouble("MixConc").Value; }
			set { SetValue("MixConc", value, true); }
		}
		
		public double sMixUsage { get { return GetDouble("MixUsage").Value; } set { SetValue("MixUsage", value, true); } }
		public double sMixCost { get { return GetDouble("MixCost").Value; } }
		
		public double sMaintConc
		{
			get { return GetDouble("MaintConc").Value; }
			set { SetValue("MaintConc", value, true); }
		}
		
		public double sMaintUsage { get { return GetDouble("MaintUsage").Value; } set { SetValue("MaintUsage", value, true); } }
		public double sMaintCost { get { return GetDouble("MaintCost").Value; } }
		
		public double sFRUsage { get { return GetDouble("FRUsage").Value; } set { SetValue("FRUsage", value, true); } }
		public double sFRCost { get { return GetDouble("FRCost").Value; } }
		public double sFCUsage { get { return GetDouble("FCUsage").Value; } set { SetValue("FCUsage", value, true); } }
		public double sFCCost { get { return GetDouble("FCCost").Value; } }

		public double sTotalUsage { get { return GetDouble("TotalUsage").Value; } set { SetValue("TotalUsage", value, true); } }
		public double sTotalCost { get { return GetDouble("TotalCost").Value; } set { SetValue("TotalCost", value, true); } }
		
		public override Kernel.Description.Domain GetDomain(Kernel.Description.Attribute aAttr)
		{
			// Both concentration attributes take the product's concentration domain, and have no
			// domain while no product is linked.
			if(aAttr.Code.Equals("MixConc") | aAttr.Code.Equals("MaintConc"))
			{
				if(this.Product != null) return DataModel.Product.GetConcentrationDomain(Product);	
				else return null;
			}
			return base.GetDomain(aAttr);
		}

		public override DMLink ProductLink { get { return this.GetLink("TotalProductUsage_Product"); } }
		public override DMLink PackageLink { get { return this.GetLink("TotalProductUsage_ProductPackage"); } }
		public override Links.PriceLink PriceLink { get { return this.GetLink("TotalProductUsage_ProductPrice") as Links.PriceLink; } }

		public string GetConcMUAbr(Kernel.Description.Attribute aAttr)
		{
			// Returns the unit abbreviation of the concentration domain, or an empty string for
			// other attributes, for no product, or for no domain.
			if((aAttr.Code.Equals("MixConc") || aAttr.Code.Equals("MaintConc")) && Product != null)
			{
				Kernel.Description.Domain d = GetDomain(aAttr);
				
				if(d == null) return "";
				else return DataManager.GetMUAbreviation(d.ID);
			}
			return "";
		}
		#region Construção
		
		public TotalProductUsage(DMObjectList aList):base(aList){}
		
		#endregion
	}
}
