/*
 * Six calculated lists, each describing one of three well constructions held by the owning
 * DesignInterval: the final one, the initial one and the final one with casing. For each
 * construction, one list is filled by WCDetail.FillList with that construction's detail rows.
 * Another list gets lithology items from the interval's well section, down to that construction's
 * depth. The lithology lists add nothing unless both the construction and the well section exist.
 */
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel.CalcLists
{
	[RealisationOf("DesignInterval_FinalWCDetails")]
	public class DesignInterval_FinalWCDetails : DMCalcObjectList
	{
		public DesignInterval_FinalWCDetails(DataManager DM, DMObject aOwner, RelationShip aDescriptor) : base(DM, aOwner, aDescriptor) {}
		public DesignInterval DI { get { return Owner as DesignInterval; } }

		protected override void InternalCalculate()
		{
			WCDetail.FillList(this, DI.GetFinalWC(false));
		}
	}


	//--------------------------------------------------
	[RealisationOf("DesignInterval_InitialWCDetails")]
	public class DesignInterval_InitialWCDetails : DMCalcObjectList
	{
		public DesignInterval_InitialWCDetails(DataManager DM, DMObject aOwner, RelationShip aDescriptor) : base(DM, aOwner, aDescriptor) {}
		public DesignInterval DI { get { return Owner as DesignInterval; } }

		protected override void InternalCalculate()
		{
			WCDetail.FillList(this, DI.GetInitWC(false));
		}
	}
	
	//--------------------------------------------------
	[RealisationOf("DesignInterval_FinalWithCasingWCDetails")]
	public class DesignInterval_FinalWithCasingWCDetails : DMCalcObjectList
	{
		public DesignInterval_FinalWithCasingWCDetails(DataManager DM, DMObject aOwner, RelationShip aDescriptor) : base(DM, aOwner, aDescriptor) {}
		public DesignInterval DI { get { return Owner as DesignInterval; } }

		protected override void InternalCalculate()
		{
			WCDetail.FillList(this, DI.GetFinalWithCasingWC(false));
		}
	}

	//--------------------------------------------------
	[RealisationOf("DesignInterval_FinalWCLithStratItems")]
	public class DesignInterval_FinalWCLithStratItems : DMCalcObjectList
	{
		public DesignInterval_FinalWCLithStratItems(DataManager DM, DMObject aOwner, RelationShip aDescriptor) : base(DM, aOwner, aDescriptor) {}
		public DesignInterval DI { get { return Owner as DesignInterval; } }

		protected override void InternalCalculate()
		{
			// Nothing is added when the interval has no final construction or no well section, so
			// the list stays empty instead of failing on a null.
			DIWellConstruction wc = DI.GetFinalWC(false);
			if (wc != null && DI.WellSection != null)
				DI.WellSection.AddLithology(this, wc.Depth);
		}
	}


	//--------------------------------------------------
	[RealisationOf("DesignInterval_InitialWCLithStratItems")]
	public class DesignInterval_InitialWCLithStratItems : DMCalcObjectList
	{
		public DesignInterval_InitialWCLithStratItems(DataManager DM, DMObject aOwner, RelationShip aDescriptor) : base(DM, aOwner, aDescriptor) {}
		public DesignInterval DI { get { return Owner as DesignInterval; } }

		protected override void InternalCalculate()
		{
			// Same guard as the final variant, but the depth limit comes from the initial
			// construction.
			DIWellConstruction wc = DI.GetInitWC(false);
			if (wc != null && DI.WellSection != null)
				DI.WellSection.AddLithology(this, wc.Depth);
		}
	}
	
	//--------------------------------------------------
	[RealisationOf("DesignInterval_FinalWithCasingWCLithStratItems")]
	public class DesignInterval_FinalWithCasingWCLithStratItems : DMCalcObjectList
	{
		public DesignInterval_FinalWithCasingWCLithStratItems(DataManager DM, DMObject aOwner, RelationShip aDescriptor) : base(DM, aOwner, aDescriptor) {}
		public DesignInterval DI { get { return Owner as DesignInterval; } }

		protected override void InternalCalculate()
		{
			// Same guard again, with the depth taken from the final construction that includes
			// casing.
			DIWellConstruction wc = DI.GetFinalWithCasingWC(false);
			if (wc != null && DI.WellSection != null)
				DI.WellSection.AddLithology(this, wc.Depth);
		}
	}

}
