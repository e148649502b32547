/*
 * Holds a quantity of one AdditionalCharge inside an owner's list. Its cost is quantity times a
 * price, taken from the nearest ancestor that implements IAdditionalChargePrice. Add merges
 * quantities for a charge already in the list, so rows added only through Add stay unique per
 * charge; Find reads such a row.
 */
namespace DataModel
{
	using System;
	using Kernel.Description;
	using Kernel.Data;
	
	[Kernel.RealisationOf("AdditionalChargeAmount")]
	public class AdditionalChargeAmount : DMObjectEx
	{
		public AdditionalChargeAmount(DMObjectList aList) : base(aList) {}
		
		/// <summary>
		/// A zero quantity returns 0 before the charge link or price is checked, so a row without a
		/// charge can still cost 0. Otherwise the charge must be set and the price must pass its
		/// rules. Example: 3 × 150 = 450.
		/// </summary>
		public object GetCost()
		{
			CheckAttributeBusinesRulles("Quantity", true);
			if (Quantity == 0)
				return 0d;
			
			ObjectRSNotSpecifiedException.Check(this, "AdditionalChargeAmount_AdditionalCharge");
			double price = (double)GetPrice();
			CheckAttributeBusinesRulles("Price", true);
			return Quantity * price;
		}
		
		/// <summary>
		/// Null without a charge; otherwise the price owner supplies it, and that lookup throws if
		/// no ancestor holds prices.
		/// </summary>
		public object GetPrice()
		{
			return AdditionalCharge == null ? null : (object)AdditionalChargePriceOwner.GetPrice(AdditionalCharge);
		}
		
		public double? Cost { get { return GetDouble("Cost", true); } }
		
		public double? Price { get { return GetDouble("Price", true); } }
		
		public double Quantity { get { return GetDouble("Quantity", true).Value; } set { SetValue("Quantity", value); } }
		
		public string Name
		{
			get { return AdditionalCharge == null ? "" :AdditionalCharge.Name; }
		}
		
		public string UnitName
		{
			get { return AdditionalCharge == null ? "" :AdditionalCharge.Unit; }
		}
		
		public override string ToString()
		{
			return AdditionalCharge == null ? "" :AdditionalCharge.Name;
		}
		
		public DMLink AdditionalChargeLink
		{
			get { return GetLink(0); }
		}
		
		public AdditionalCharge AdditionalCharge
		{
			get { return AdditionalChargeLink.Object as AdditionalCharge; }
			set { AdditionalChargeLink.Object = value; }
		}
		
		/// <summary>
		/// Walks up the owner chain and returns the first ancestor implementing the interface. If
		/// none is found it throws ObjectCustomException.
		/// </summary>
		public IAdditionalChargePrice AdditionalChargePriceOwner
		{
			get
			{
				DMObject obj = this.Owner;
				while (obj != null)
				{
					if (obj is IAdditionalChargePrice)
						return obj as IAdditionalChargePrice;

					obj = obj.Owner;
				}

				throw new ObjectCustomException(this, "There is not owner which content information about price");
			}
		}
		
		public ChargePrice GetChargePrice(AdditionalCharge aCharge)
		{
			return AdditionalChargePriceOwner.GetChargePrice(aCharge);
		}
		
		/// <summary>
		/// Matches rows by link ID. When none matches, it creates a new row and sets its charge.
		/// Either way it adds the quantity, so an existing 2 plus 3 becomes 5.
		/// </summary>
		public static AdditionalChargeAmount Add(DMObjectList aList, AdditionalCharge aCharge, double aQuantity)
		{
			AdditionalChargeAmount aca = null;
			foreach (AdditionalChargeAmount tmp in aList)
			{
				if (tmp.AdditionalChargeLink.ObjectID == aCharge.ID)
				{
					aca = tmp;
					break;
				}
			}
			
			if (aca == null)
			{
				aca = aList.New() as AdditionalChargeAmount;
				aca.AdditionalCharge = aCharge;
			}
			aca.Quantity += aQuantity;
			return aca;
		}
		
		/// <summary>
		/// First row whose charge link ID equals the charge's ID, or null.
		/// </summary>
		public static AdditionalChargeAmount Find(DMObjectList aList, AdditionalCharge aCharge)
		{
			foreach (AdditionalChargeAmount tmp in aList)
			{
				if (tmp.AdditionalChargeLink.ObjectID == aCharge.ID)
					return tmp;
			}
			
			return null;
		}
	}
}
