/*
 * Records usage of one product and package pair, with daily and FromNA quantities each split into
 * with-cost and free parts, plus stored totals for each. The Get* methods combine these values.
 * Price and cost are computed by the static helpers in ProductPackagePrice. Links are read by
 * position: product at 0, package at 1 and price at 2. Add obtains an object through
 * ProductPackagePair.Add and adds the given quantities to whatever that object already holds.
 */
using System;
using System.Data;
using Kernel;
using Kernel.Description;
using Kernel.Data;
using DataModel.Links;

namespace DataModel
{
	[RealisationOf("DailyProductUsage")]
	public class DailyProductUsage : ProductPackagePrice
	{
		public object GetDailyTotal()
		{
			return DailyWithCost + DailyFree;
		}

		public object GetFromNATotal()
		{
			return FromNAFree + FromNAWithCost;
		}

		public object GetCost()
		{
			// Only the with-cost quantities are charged. For example, DailyWithCost 3 and
			// FromNAWithCost 2 pass a quantity of 5.
			return ProductPackagePrice.GetCost(this, DailyWithCost + FromNAWithCost);
		}

		public object GetTotal()
		{
			// Adds the stored DailyTotal and FromNATotal attributes, not the sums calculated by
			// GetDailyTotal and GetFromNATotal.
			return DailyTotal + FromNATotal;
		}

		public object GetTotalFree()
		{
			return DailyFree + FromNAFree;
		}

		public object GetPrice()
		{
			return ProductPackagePrice.GetPrice(this);
		}

		public double DailyWithCost
		{
			// Reading .Value throws InvalidOperationException if GetDouble returns null. The same
			// applies to every quantity property below.
			get { return GetDouble("DailyWithCost", true).Value; }
			set { SetValue("DailyWithCost", value, true); }
		}

		public double DailyFree
		{
			get { return GetDouble("DailyFree", true).Value; }
			set { SetValue("DailyFree", value, true); }
		}

		public double DailyTotal
		{
			get { return GetDouble("DailyTotal", true).Value; }
			set { SetValue("DailyTotal", value, true); }
		}

		public double FromNAWithCost
		{
			get { return GetDouble("FromNAWithCost", true).Value; }
			set { SetValue("FromNAWithCost", value, true); }
		}

		public double FromNAFree
		{
			get { return GetDouble("FromNAFree", true).Value; }
			set { SetValue("FromNAFree", value, true); }
		}

		public double FromNATotal
		{
			get { return GetDouble("FromNATotal", true).Value; }
			set { SetValue("FromNATotal", value, true); }
		}

		/// <summary>
		/// Unlike the quantity properties, _Price and Cost return the raw nullable value without
		/// unwrapping it.
		/// </summary>
		public Double? _Price
		{
			get { return this.GetDouble("Price", true); }
		}

		public Double? Cost
		{
			get { return this.GetDouble("Cost", true); }
		}

		public override PriceLink PriceLink
		{
			// Returns null if the link at index 2 is not a PriceLink.
			get { return GetLink(2) as PriceLink; }
		}

		public override DMLink ProductLink
		{
			get { return this.GetLink(0); }
		}

		public override DMLink PackageLink
		{
			get { return this.GetLink(1); }
		}

		public static DailyProductUsage Add(DMObjectList aList, Product aProduct, ProductPackage aPackage, double aDailyWithCost, double aDailyFree, double aFromNAWithCost, double aFromNAFree)
		{
			// The list must produce DailyProductUsage objects, because the "as" cast yields null
			// for any other type.
			DailyProductUsage lPPP = ProductPackagePair.Add(aList, aProduct, aPackage) as DailyProductUsage;

			// Each amount is added to the stored value rather than replacing it.
			lPPP.DailyWithCost = lPPP.DailyWithCost + aDailyWithCost;
			lPPP.DailyFree = lPPP.DailyFree + aDailyFree;
			lPPP.FromNAWithCost = lPPP.FromNAWithCost + aFromNAWithCost;
			lPPP.FromNAFree = lPPP.FromNAFree + aFromNAFree;

			return lPPP;
		}

		public DailyProductUsage(DMObjectList aList)
			: base(aList) { }
	}
}
