/*
 * Holds custom DMLink relations. Each class overrides some of four hooks: GetList to choose the
 * candidate list, InternalCanBeUsed to filter candidates, GetObject or DoGetObject to compute the
 * target, and OnLinkChanged to clear links that depend on this one. Dependent pairs work together:
 * changing a fluid base clears the fluid type, a country clears the state, and a formation clears
 * the member. In each pair the dependent link's candidate filter or list reads the parent link's
 * current value. Owners and candidates are mostly reached with `as` casts, so each link expects
 * the owner type its code names.
 */
namespace DataModel.Links
{
	using System;
	using Kernel;
	using Kernel.Data;
	using CalcLibrary.WellDesign;
	using CalcLibrary;

	[RealisationOf("ActivitySCU_SCEUnit")]
	public class ActivitySCU_SCEUnit : DMLink
	{
		/// <summary>
		/// Candidates are the SCUs of the rig belonging to the owning ActivitySCU's AWD. Null is
		/// returned when the owner is not an ActivitySCU or has no AWD or rig.
		/// </summary>
		public override DMObjectList GetList()
		{
			AWD lAWD = (Owner is ActivitySCU) ? (Owner as ActivitySCU).AWD : null;
			if (lAWD == null || lAWD.Rig == null) return null;
			return lAWD.Rig.SCUs;
		}

		/// <summary>
		/// Rejects a unit that any ActivitySCU in the owner's list already links to, so a unit
		/// appears once per list.
		/// </summary>
		protected override bool InternalCanBeUsed(DMObject aObject)
		{
			foreach (ActivitySCU lItem in (Owner as ActivitySCU).List)
				if (lItem.SCEUnit == aObject as SCEUnit)
					return false;

			return true;
		}

		public ActivitySCU_SCEUnit(DMObject aOwner,Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}
	}

	/// <summary>
	/// Base for links owned by an ActualInterval; Owner is null for any other owner type.
	/// </summary>
	public class CustomAILink : DMLink
	{
		public CustomAILink(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}

		new public ActualInterval Owner
		{
			get { return base.Owner as ActualInterval; }
		}
	}

    [RealisationOf("AI_FluidBaseType")]
    public class AI_FluidBaseType : CustomAILink
    {
		public AI_FluidBaseType(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
        {
        }

        /// <summary>
        /// Changing the base type clears FluidType, because AI_FluidType's filter depends on
        /// FluidBase.
        /// </summary>
        protected override void OnLinkChanged(DMObject aOldValue)
        {
			Owner.FluidType = null;
        }
    }

    [RealisationOf("AI_FluidType")]
    public class AI_FluidType : CustomAILink
    {
		public AI_FluidType(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
        {
        }

        /// <summary>
        /// An oil base admits only the oil-base fluid types group, and a water base only the water
        /// group. With no base, or any other base ID, every product is rejected.
        /// </summary>
        protected override bool InternalCanBeUsed(DMObject aObject)
        {
            return Owner.FluidBase != null &&
                (Owner.FluidBase.ID == DMConstants.fbt_Oil && (aObject as Product).GroupID == DMConstants.pg_OilBaseFluidTypes ||
                Owner.FluidBase.ID == DMConstants.fbt_Water && (aObject as Product).GroupID == DMConstants.pg_WaterBaseFluidTypes);
        }
    }

	[RealisationOf("AI_DesignData")]
	public class AI_DesignData : CustomAILink
	{
		public AI_DesignData(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}

		/// <summary>
		/// The target is computed, not stored: the first design interval in the program data whose
		/// hole size, fluid type and design well section all match the owner. It is null when the
		/// well section or its design data is missing.
		/// </summary>
		protected override DMObject GetObject()
		{
			if (Owner.WellSection == null) return null;
			if (Owner.WellSection.DesignData == null) return null;
			foreach (DesignInterval lItem in Owner.Owner.ProgramData.DesignIntervals)
				if ((lItem.HoleSize == Owner.HoleSize) && (lItem.FluidType == Owner.FluidType)
					&& (Owner.WellSection.DesignData == lItem.WellSection))
					return lItem;
			return null;
		}
	}

    [RealisationOf("AI_CasingString")]
    public class AI_CasingString : CustomAILink
    {
        public AI_CasingString(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
            : base(aOwner, aDescriptor)
        {
        }

        protected override DMObject GetObject()
        {
            if (Owner.WellSection == null) return null;

            // Either date missing yields no casing string.
            object lStart = Owner.GetStartDate();
            object lEnd = Owner.GetEndDate();
            if (lStart == null || lEnd == null) return null;
			RigActivity lResult = null;
			// The loop stops at the first activity that starts after the interval's end, so
			// RigActivities must be sorted by start date. The casing string of the last casing run
			// that starts on or after the interval's start is returned.
			foreach (RigActivity lItem in Owner.Owner.RigActivities)
			{
				if (lItem.StartDate > (DateTime)lEnd)
					break;

				if ((lItem.WellSection == Owner.WellSection) && (lItem.RunCasing != null) &&
					(lItem.StartDate >= (DateTime)lStart))
					lResult = lItem;
			}

			// Returns the casing string of the selected casing run, or null when no activity
			// qualified.
			return lResult == null ? null : lResult.RunCasing.CasingString;
        }
    }

	[RealisationOf("AdditionalChargeAmount_AdditionalCharge")]
	public class AdditionalChargeAmount_AdditionalCharge : DMLink
	{
		protected override bool InternalCanBeUsed(DMObject aObject)
		{
			// A charge is accepted when there is no price owner or it prices the charge, and when
			// no other entry in the owner's list already links it, since Find returns -1 for no
			// match.
			IAdditionalChargePrice lOwner = (Owner as AdditionalChargeAmount).AdditionalChargePriceOwner;
			return (lOwner == null || lOwner.GetChargePrice(aObject as AdditionalCharge) != null) &&
				(DMObject.Find(Owner.List, new string[] { "AdditionalChargeAmount_AdditionalCharge" }, new object[] { aObject }, 0) == -1);
		}

		public AdditionalChargeAmount_AdditionalCharge(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}
	}

    [RealisationOf("AWD_WellDraft")]
    public class AWD_WellDraft : DMLink
    {
		public AWD_WellDraft(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
        {
        }

        protected override DMObject GetObject()
        {
            // Target is the active draft among the well's DWD drafts, or null without a DWD.
            return (Owner.Well.DWD != null) ? WellDraft.FindActive(Owner.Well.DWD.WellDrafts) : null;
        }

        new public AWD Owner
        {
            get { return base.Owner as AWD; }
        }
    }

    [RealisationOf("BitModel_Manufacturer")]
    public class Bit_Manufacturer : DMLink
    {
        protected override bool InternalCanBeUsed(DMObject aObject)
        {
            // Only organisations whose type ID equals the manufacturer constant pass;
            // non-organisations and organisations without a type are rejected.
            OrganizationType lType = (aObject is Organization) ? (aObject as Organization).OrganizationType : null;
            return (lType != null && lType.ID == DMConstants.id_ot_Manufacturer);
        }

		public Bit_Manufacturer(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
        {
        }
    }
	
	[RealisationOf("ChargePrice_AdditionalCharge")]
	public class ChargePrice_AdditionalCharge : DMLink
	{
		protected override bool InternalCanBeUsed(DMObject aObject)
		{
			// A charge already present in the contract's charge prices is rejected, so each charge
			// is priced once per contract; Owner.Owner must be a Contract.
			return !(Owner.Owner as Contract).IsAdditionalChargeInChargePrices(aObject as AdditionalCharge);
		}

		public ChargePrice_AdditionalCharge(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}
	}

	[RealisationOf("Checkpoint_CurrentRA")]
	public class Checkpoint_CurrentRA : DMLink
	{
		public Checkpoint_CurrentRA(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}

		protected override DMObject GetObject()
		{
			// Target is the rig activity that RigActivity.Find selects for the checkpoint's
			// FullTime among its AWD's activities.
			return RigActivity.Find(Owner.AWD.RigActivities, Owner.FullTime);
		}

		new public Checkpoint Owner
		{
			get { return base.Owner as Checkpoint; }
		}
	}

	[RealisationOf("Concession_State")]
	public class Concession_State : DMLink
	{
		public override DMObjectList GetList()
		{
			// Candidates are the states of the concession's country; null when there is no
			// country.
			return (Owner is Concession && (Owner as Concession).Country != null)
				? (Owner as Concession).Country.States : null;
		}

		public Concession_State(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}
	}

	[RealisationOf("Concession_Country")]
	public class Concession_Country : DMLink
	{
		protected override void OnLinkChanged(DMObject aOldValue)
		{
			// Clearing State keeps it consistent with the new country, whose States list feeds
			// Concession_State.
			if (Owner is Concession) (Owner as Concession).State = null;
		}

		public Concession_Country(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}
	}

	[RealisationOf("Contract_Operator")]
	public class Contract_Operator : DMLink
	{
		protected override bool InternalCanBeUsed(DMObject aObject)
		{
			Contract lContract = Owner as Contract;
			Organization lObject = aObject as Organization;
			// The country comes from the organisation that owns the contract; it is null when the
			// contract's owner is not an Organization.
			Country lCountry = lContract != null && lContract.Owner is Organization ?
				(lContract.Owner as Organization).Country : null;
			return lObject != null && lObject.HasRoleInCountry(DMConstants.id_ot_Operator, lCountry);
		}

		public Contract_Operator(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}
	}

	[RealisationOf("DPU_Product")]
	public class DPU_Product : ProductLink
	{
		public DPU_Product(DMObject aOwner,Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}
	}

	[RealisationOf("DPU_ProductPackage")]
	public class DPU_ProductPackage : PackageLink
	{
		public DPU_ProductPackage(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}
	}

	[RealisationOf("DPU_ProductPrice")]
	public class DPU_ProductPrice : PriceLink
	{
		public DPU_ProductPrice(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}
	}

	public class DesignIntervalLink : DMLink
	{
		/// <summary>
		/// Typed access to an owning DesignInterval, null for other owners.
		/// </summary>
		public DesignInterval DesignInterval
		{
			get { return base.Owner as DesignInterval; }
		}

		public DesignIntervalLink(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}
	}

	[RealisationOf("DesignInterval_FluidType")]
	public class DesignInterval_FluidType : DesignIntervalLink
	{
		protected override bool InternalCanBeUsed(DMObject aObject)
		{
			// -1 marks "no usable fluid base", which rejects every candidate; oil and water bases
			// map to their fluid-type group IDs.
			long lGroupID = -1;
			Product lObject = aObject as Product;
			if (DesignInterval != null && DesignInterval.FluidBase != null)
			{
				if (DesignInterval.FluidBase.ID == DMConstants.fbt_Oil)
					lGroupID = DMConstants.ftg_OilBase;
				else if (DesignInterval.FluidBase.ID == DMConstants.fbt_Water)
					lGroupID = DMConstants.ftg_WaterBase;
			}

			return (lGroupID > -1) && (lObject != null) && (lObject.ProductsGroup != null) &&
				lObject.ProductsGroup.ID == lGroupID;
		}

        
		public DesignInterval_FluidType(DMObject aOwner,Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}
	}

	[RealisationOf("DesignInterval_FluidBaseType")]
	public class DesignInterval_FluidBaseType : DesignIntervalLink
	{
		protected override void OnLinkChanged(DMObject aOldValue)
		{
			// Clears the fluid type, since DesignInterval_FluidType filters by the base.
			if (DesignInterval != null) DesignInterval.FluidType = null;
		}
        
        public DesignInterval_FluidBaseType(DMObject aOwner,Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}
	}

	[RealisationOf("DesignWellSection_FirstDesignInterval")]
	public class DesignWellSection_FirstDesignInterval : DMCalcLink
	{
		protected WellDraft WellDraft
		{
			get { return (WellSection == null) ? null : WellSection.WellDraft; }
		}

		protected DesignWellSection WellSection
		{
			get { return Owner as DesignWellSection; }
		}

		/// <summary>
		/// Returns the first design interval of the section's draft that belongs to this section,
		/// following DesignIntervals order; null without a draft or a match.
		/// </summary>
		protected override DMObject DoGetObject()
		{
			if (WellDraft != null)
			{
				foreach (DesignInterval lItem in WellDraft.DesignIntervals)
					if (lItem.WellSection == WellSection)
						return lItem;
			}
				
			return null;
		}
        
        public DesignWellSection_FirstDesignInterval(DMObject aOwner,Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}
	}

	
	
	[RealisationOf("FluidAmount_Product")]
	public class FluidAmount_Product : ProductLink
	{
		protected override bool InternalCanBeUsed(DMObject aObject)
		{
			Product lProduct = aObject as Product;
			if (lProduct == null || lProduct.ProductsGroup == null) return false;

			// Only products in the oil-base or water-base fluid types groups are allowed.
			return lProduct.ProductsGroup.ID == DMConstants.pg_OilBaseFluidTypes ||
				lProduct.ProductsGroup.ID == DMConstants.pg_WaterBaseFluidTypes;
		}

		public FluidAmount_Product(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}
	}

	[RealisationOf("FPComponent_Product")]
	public class FPComponentProduct : ProductLink
	{
		public FPComponentProduct(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}
	}

	[RealisationOf("FPComponent_ProductPackage")]
	public class FPComponentProductPackage : PackageLink
	{
		public FPComponentProductPackage(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}
	}

	[RealisationOf("FPComponent_ProductPrice")]
	public class FPComponentProductPrice : PriceLink
	{
		public FPComponentProductPrice(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}
	}

	[RealisationOf("LithologyStratigraphy_Formation")]
	public class LithologyStratigraphy_Formation : DMLink
	{
		protected override void OnLinkChanged(DMObject aOldValue)
		{
			// A new formation invalidates the chosen member, which must come from that formation's
			// Members.
			if (Owner is LithologyStratigraphy)
				(Owner as LithologyStratigraphy).FormationMember = null;
		}

		protected override bool InternalCanBeUsed(DMObject aObject)
		{
			Formation lFormation = aObject as Formation;
			LithologyStratigraphy lStr = Owner as LithologyStratigraphy;
			State lState = (lStr != null && lStr.Well != null) ? lStr.Well.State : null;
			Country lCountry = (lStr != null && lStr.Well != null) ? lStr.Well.Country : null;

			// The formation must match both the well's country and state; a missing well, country
			// or state rejects all candidates.
			return lFormation != null && lCountry != null && lState != null &&
				lFormation.Country == lCountry && lFormation.State == lState;
		}

		public LithologyStratigraphy_Formation(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}
	}

	[RealisationOf("LithologyStratigraphy_FormationMember")]
	public class LithologyStratigraphy_FormationMember : DMLink
	{
		public override DMObjectList GetList()
		{
			LithologyStratigraphy lSource = Owner as LithologyStratigraphy;
			if (lSource == null || lSource.Formation == null) return null;

			// Candidates are the members of the selected formation; null until a formation is
			// chosen.
			return lSource.Formation.Members;
		}

		public LithologyStratigraphy_FormationMember(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}
	}

	[RealisationOf("MAFluidDump_Pit")]
	public class MAFluidDumpPit : CustomPitLink
	{
		public MAFluidDumpPit(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}
		/// <summary>
		/// Pit status is looked up by pit name in the context of the MudAction two owners up.
		/// </summary>
		protected override bool InternalCanBeUsed(DMObject aObject)
		{
			// Dump and return take only pits whose status is Reserve. Preparation takes any pit
			// except an Active one.
			return MudAction.GetPitStatus((aObject as Pit).Name, Owner.Owner as MudAction).ID == PitStatus.Reserve;
		}
	}

	[RealisationOf("MAFluidPreparation_Pit")]
	public class MAFluidPreparationPit : CustomPitLink
	{
		public MAFluidPreparationPit(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}

		protected override bool InternalCanBeUsed(DMObject aObject)
		{
			return MudAction.GetPitStatus((aObject as Pit).Name, Owner.Owner as MudAction).ID != PitStatus.Active;
		}
	}

	[RealisationOf("MAFluidReceive_MudType")]
	public class FRMudType : ProductLink
	{
		public FRMudType(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}

		protected override bool InternalCanBeUsed(DMObject aObject)
		{
			// Only oil-base or water-base fluid type products are allowed as mud type.
			return (aObject as Product).GroupID == DMConstants.pg_OilBaseFluidTypes ||
				(aObject as Product).GroupID == DMConstants.pg_WaterBaseFluidTypes;
		}

		/// <summary>
		/// After the mud type changes, a mud base that FRMudBase's filter no longer accepts is
		/// cleared, keeping the pair consistent.
		/// </summary>
		protected override void OnLinkChanged(DMObject aOldValue)
		{
			base.OnLinkChanged(aOldValue);
			if ((Owner as MAFluidReceive).MudBase != null && !Owner.GetLink("MAFluidReceive_MudBase").CanBeUsed((Owner as MAFluidReceive).MudBase))
				(Owner as MAFluidReceive).MudBase = null;
		}
	}

	[RealisationOf("MAFluidReceive_MudPackage")]
	public class FRMudPackage : PackageLink
	{
		public FRMudPackage(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}
	}

	[RealisationOf("MAFluidReceive_MudPrice")]
	public class FRMudPrice : PriceLink
	{
		public FRMudPrice(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}
	}

	[RealisationOf("MAFluidReceive_MudBase")]
	public class FRMudBase : DMLink
	{
		public FRMudBase(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}

		protected override bool InternalCanBeUsed(DMObject aObject)
		{
			MAFluidReceive lOwner = Owner as MAFluidReceive;
			// Requires a mud type, a non-empty price-source alias for the candidate, and a base
			// fluid whose group matches the mud: water-base mud takes water base fluids, oil-base
			// mud takes oil base fluids.
			return lOwner.MudType != null && ProductPriceSource.FindAlias(ProductPriceSource.Find(lOwner), aObject as Product) != string.Empty &&
				(lOwner.MudType.GroupID == DMConstants.pg_WaterBaseFluidTypes && (aObject as Product).GroupID == DMConstants.pg_BaseFluidsWater
			|| lOwner.MudType.GroupID == DMConstants.pg_OilBaseFluidTypes && (aObject as Product).GroupID == DMConstants.pg_BaseFluidsOil);
		}
	}

	[RealisationOf("MAFluidReturn_Mud")]
	public class MAFluidReturnMud : ProductLink
	{
		public MAFluidReturnMud(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}

		protected override bool InternalCanBeUsed(DMObject aObject)
		{
			return (aObject as Product).GroupID == DMConstants.pg_OilBaseFluidTypes ||
				(aObject as Product).GroupID == DMConstants.pg_WaterBaseFluidTypes;
		}
	}

	[RealisationOf("MAFluidReturn_MudPackage")]
	public class MAFluidReturnMudPackage : PackageLink
	{
		public MAFluidReturnMudPackage(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}
	}

	[RealisationOf("MAFluidReturn_MudPrice")]
	public class FRFluidPrice : PriceLink
	{
		public FRFluidPrice(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}
	}

	[RealisationOf("MAFluidReturn_Pit")]
	public class MAFluidReturnPit : CustomPitLink
	{
		public MAFluidReturnPit(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}

		protected override bool InternalCanBeUsed(DMObject aObject)
		{
			return MudAction.GetPitStatus((aObject as Pit).Name, Owner.Owner as MudAction).ID == PitStatus.Reserve;
		}
	}
	
	[RealisationOf("MAFluidTransfere_FromPit")]
	public class MAFluidTransfereFromPit : CustomPitLink
	{
		public MAFluidTransfereFromPit(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}
		protected override bool InternalCanBeUsed(DMObject aObject)
		{
			// Takes a reserve pit that is not already the transfer's destination, so source and
			// destination differ.
			return MudAction.GetPitStatus((aObject as Pit).Name, Owner.Owner as MudAction).ID == PitStatus.Reserve && ((Owner as MAFluidTransfere).ToPit != aObject);
		}
	}

	[RealisationOf("MAFluidTransfere_ToPit")]
	public class MAFluidTransfereToPit : CustomPitLink
	{
		public MAFluidTransfereToPit(DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aOwner, aDescriptor)
		{
		}
		protected override bool InternalCanBeUsed(DMObject aObject)
		{
			// Mirror of the source link: a reserve pit other than the chosen source pit.
			return MudAction.GetPitStatus((aObject as Pit).Name, Owner.Owner as MudAction).ID == PitStatus.Reserve && ((Owner as MAFluidTransfere).FromPit != aObject);
		}
	}
}
