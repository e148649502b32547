/*
 * Calculated lists for a mud report, each built from the report's own operations and, where
 * balances carry over, from the report before it in the owning list. Inventory seeds rows from the
 * previous report's stock, then adds received, returned, operation and held amounts. Circulation
 * data either copies the previous circulation system or builds the first one from the rig's pits,
 * then replays the mud operations and checks capacities. The daily and accumulated volume
 * accounting lists chain volumes across reports. The used-chemicals and received-muds lists split
 * the same unheld products by whether they are base fluids.
 */
using System;

using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel.CalcLists
{
	[RealisationOf("MudReport_Inventory")]
	public class MudReport_Inventory : DMCalcObjectList
	{
		public MudReport_Inventory(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : base(aDatamanger, aOwner, aDescriptor) { }
		public MudReport MudReport { get { return Owner as MudReport; }}

		protected override void InternalCalculate()
		{
			ProductSummary q = null;
			// Reading every earlier report's inventory first ensures the previous report's stock,
			// used below, has been read; the walk stops on reaching this report.
			foreach(MudReport m in MudReport.List)
			{
				if (m == MudReport)
					break;
				m.Inventory.ReadData();
			}
			
			// Each row of the previous report's inventory starts a row here, with that row's stock
			// as the initial amount; the first report gets no seeded rows.
			if (MudReport != MudReport.List.First)
				foreach(ProductSummary y in (MudReport.List[MudReport.Index-1] as MudReport).Inventory)
				{
					q = New() as ProductSummary;
					q.SetProductPackagePair(y.Product,y.Package);
					q.Initial = y.Stock;
				}

			foreach(ProductAmount z in MudReport.RecievedProducts)
			{
				q = Add(z.Product, z.Package);
				if (q != null)
					q.Recieved += z.sQuantity;
			}

			foreach(ProductAmount z in MudReport.ReturnedProducts)
			{
				q = Add(z.Product, z.Package);
				if (q != null)
					q.Returned += z.sQuantity;
			}

			foreach(MudAction z in MudReport.MudOperations)
				z.Detail.AddToInventory(this);
			
			// Products held in nonactive pits are counted, except oil- and water-base fluids. The
			// row is looked up in MudReport.Inventory and, if it is absent, created in this list.
			foreach(Pit p in MudReport.CirculationSystem.Pits)
				if (p.PitStatus.ID == PitStatus.Nonactive)
					foreach(ProductAmount z in p.HoldProducts)
						if (z.Product.GroupID != DMConstants.pg_OilBaseFluidTypes && z.Product.GroupID != DMConstants.pg_WaterBaseFluidTypes)
						{
							ProductSummary s = ProductPackagePair.Find(MudReport.Inventory, z.Product.ID, z.Package.ID) as ProductSummary;
							if (s == null)
							{
								s = New() as ProductSummary;
								s.Product = z.Product;
								s.Package = z.Package;
							}
							s.Holded += z.sQuantity;
						}
			
		}

		/// <summary>
		/// Finds or creates the row for a product/package pair, and returns null when either is
		/// missing so the caller skips that amount.
		/// </summary>
		ProductSummary Add(Product p, ProductPackage pp)
		{
			if (p != null && pp != null)
			{
				ProductSummary res = ProductPackagePair.Find(this, p.ID, pp.ID) as ProductSummary;
				if (res == null)
				{
					res = New() as ProductSummary;
					res.SetProductPackagePair(p,pp);
				}
				return res;
			}
			return null;
		}
				
	}


	//--------------------------------------------------
	[RealisationOf("MudReport_CirculationData")]
	public class MudReport_CirculationData : DMCalcObjectList
	{
		public MudReport_CirculationData(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : base(aDatamanger, aOwner, aDescriptor) { }

		/// <summary>
		/// Performs calculation of circulation system to specifyd mud operation
		/// </summary>
		/// <param name="aIndex">Index of the mud operation up to which circ. data will be calculated</param>
		public void RecalculateTo(int aIndex)
		{
			// The single CirculationSystem item is created on first use; afterwards it is reused
			// and reset in place below.
			if (First == null)
				New();

			CirculationSystem aCS = First as CirculationSystem;
			try
			{
				// The first report builds its system from scratch. The well volume is the hole
				// volume with pipe plus sSEVolume, and the active capacity is that volume plus
				// every active pit's capacity, e.g. 300 + 80 + 120 = 500.
				if (Owner.Index == 0)
				{
					aCS.sWellVolume = Owner.DataAtReportTime.WellConstruction.sHoleVolumeWithPipe + Owner.DataAtReportTime.WellConstruction.sSEVolume;
					
					if (aCS.ActiveSytem == null)
					{
						aCS.Childs("CirculationSystem_Active").New();
						aCS.ActiveSytem.Name = "Active System";
						aCS.ActiveSytem.PitStatus = DataManager.GetObjects("DM_PitStatuses").GetObject(PitStatus.Active) as PitStatus;
					}
					else
					{
						aCS.ActiveSytem.Products.Clear();
						aCS.ActiveSytem.Cost = 0; 
					}
					aCS.ActiveSytem.sCapacity = aCS.sWellVolume;
					
					if (aCS.UnholdVolumes == null)
						aCS.Childs("CirculationSystem_UnholdVolumes").New();
					else
						aCS.UnholdVolumes.Clear();
					aCS.UnholdedProducts.Clear();
					
					// Report pits mirror the rig's pits by position. Missing pits are created,
					// each takes the rig pit's capacity, status, type and name with its contents
					// cleared, and surplus pits are deleted afterwards.
					for(int i=0;i<Owner.AWD.Rig.Pits.Count; i++)
					{
						if (aCS.Pits.Count - 1 < i)
							aCS.Pits.New();
						(aCS.Pits[i] as Pit).sCapacity = (Owner.AWD.Rig.Pits[i] as Pit).sCapacity;
						(aCS.Pits[i] as Pit).Cost = 0; 
						(aCS.Pits[i] as Pit).PitStatus = (Owner.AWD.Rig.Pits[i] as Pit).PitStatus;
						(aCS.Pits[i] as Pit).PitType = (Owner.AWD.Rig.Pits[i] as Pit).PitType;
						(aCS.Pits[i] as Pit).Name = (Owner.AWD.Rig.Pits[i] as Pit).Name;
						(aCS.Pits[i] as Pit).Products.Clear();
						(aCS.Pits[i] as Pit).HoldProducts.Clear();
						(aCS.Pits[i] as Pit).Childs("Pit_HoldVolume").Clear();
						// Active pits count toward the active system's capacity on top
						// of the well volume.
						if ((aCS.Pits[i] as Pit).PitStatus.ID == PitStatus.Active)
							aCS.ActiveSytem.sCapacity += (aCS.Pits[i] as Pit).sCapacity;
					}
					while(aCS.Pits.Count > Owner.AWD.Rig.Pits.Count)
						aCS.Pits.Last.Delete();
				}
				else
				{
					(Owner.List[Owner.Index-1] as MudReport).CirculationSystem.CopyTo(aCS,true);
					aCS.UnholdedProducts.Clear();
					aCS.UnholdVolumes.Clear();

					// If the previous report's circulation calculation stored an error, its inner
					// exception is thrown here, so later reports never build on a failed state.
					if ((((Owner.List[Owner.Index-1] as MudReport).Childs("MudReport_CirculationData")) as DMCalcObjectList).Exception != null)
						throw (((Owner.List[Owner.Index-1] as MudReport).Childs("MudReport_CirculationData")) as DMCalcObjectList).Exception.InnerException;

					// The capacity above the well volume is the pit part, and it is kept while the
					// well volume changes. E.g. 500 - 300 = 200, so a new well volume of 350 gives
					// a capacity of 550.
					double AddBulk = aCS.ActiveSytem.sCapacity - aCS.sWellVolume;

					aCS.sWellVolume = Owner.DataAtReportTime.WellConstruction.sHoleVolumeWithPipe + Owner.DataAtReportTime.WellConstruction.sSEVolume;
					aCS.ActiveSytem.sCapacity = aCS.sWellVolume + AddBulk;
					
					aCS.RecalculateActiveTanksLevel();
					// This check applies only when the report has no operations; otherwise the
					// per-operation check below reports any overflow.
					if (aCS.ActiveSytem.Volume > aCS.ActiveSytem.Capacity && Owner.MudOperations.Count == 0)
						throw new ObjectCustomException(Owner, "In the new well geometry volume of mud exceeds the capacity of active circulation system");
				}
			}
			finally
			{
				// Runs even when setup throws, so fluid type labels are always reset and then
				// reapplied from the drilling interval and the pit comments.
				foreach(Pit p in aCS.Pits)
					p.FluidType = string.Empty;
				aCS.ActiveSytem.FluidType = (Owner.DrillingInterval != null && Owner.DrillingInterval.FluidType != null) ? Owner.DrillingInterval.FluidType.Name : string.Empty;
					foreach(PitComment pc in Owner.PitMudSpecs)
						if (pc.Pit != null)
							Pit.Find(aCS.Pits, pc.Pit.Name).FluidType = pc.Comment;
			}
			
			// Operations are applied in order up to aIndex inclusive. InternalCalculate passes the
			// operation count, so with 3 operations i runs 0, 1, 2 and all are applied. Capacities
			// are checked after each step so the error names the operation that caused it.
			for(int i = 0; i <= aIndex && i < Owner.MudOperations.Count; i++)
			{
				(Owner.MudOperations[i] as MudAction).Detail.ApplyToCS(aCS);
				if (aCS.ActiveSytem.Volume > aCS.ActiveSytem.Capacity)
					throw new ObjectCustomException(Owner.MudOperations[i], "As a result of the volume of mud exceeds the capacity of active circulation system");
				foreach(Pit p in aCS.Pits)
					if (p.Volume - p.Capacity > 1e-9)	// a pit filled to its capacity passes despite rounding
						throw new ObjectCustomException(Owner.MudOperations[i], string.Format("Volume of mud inside {0} exceeds its capacity", p.Name));
			}
		}

		protected override void InternalCalculate()
		{
			RecalculateTo(Owner.MudOperations.Count);
		}

		public override bool ClearOld { get { return false; } }
		public MudReport Owner { get { return base.Owner as MudReport; } }

	}

	[RealisationOf("MudReport_CirculationDataTemp")]
	public class MudReport_CirculationDataTemp : MudReport_CirculationData
	{
		public MudReport_CirculationDataTemp(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : base(aDatamanger, aOwner, aDescriptor) { }

		protected override void InternalCalculate()
		{
			RecalculateTo(ActionIndex);
		}
				

		/// <summary>
		/// Defaults to 0, so until it is set, the temporary list applies only the first operation.
		/// </summary>
		int actionIndex = 0;
		public int ActionIndex 
		{
			get { return actionIndex; }
			// Setting the index recalculates at once. A CalcObjectListException is stored in
			// Exception instead of propagating, while other exceptions still reach the caller.
			set 
			{ 
				actionIndex = value;
				try{
				Calculate();
					}
				catch(CalcObjectListException e)
				{
					Exception = e;
				}
			}
		}

	}


	//--------------------------------------------------
	[RealisationOf("MudReport_DailyVA")]
	public class MudReport_DailyVA : DMCalcObjectList
	{
		public MudReport_DailyVA(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : base(aDatamanger, aOwner, aDescriptor) { }
		public MudReport Owner { get { return base.Owner as MudReport; } }

		protected override void InternalCalculate()
		{
			// The first run creates the accounting item; later runs clear
			// Owner.DailyVolumeAccounting before refilling it.
			if (First == null)
				New();
			else
				Owner.DailyVolumeAccounting.Clear();

			// The day starts from the previous report's final volume, or from 0 for the first
			// report, so volumes chain from report to report.
			Owner.DailyVolumeAccounting.sInitialVolume = Owner.Index == 0 ? 0 : (double)(Owner.List[Owner.Index - 1] as MudReport).DailyVolumeAccounting.GetFinalVolume();

			foreach (MudAction mao in Owner.MudOperations)
				mao.Detail.AddToVolumeAccounting(Owner.DailyVolumeAccounting);
			
			Owner.CirculationSystem.UnholdVolumes.AddTo(Owner.DailyVolumeAccounting);
		}

	}

	[RealisationOf("MudReport_AccumulatedVA")]
	public class MRVAAccumulated : DMCalcObjectList
	{
		public MRVAAccumulated(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : base(aDatamanger, aOwner, aDescriptor) { }
		public MudReport Owner { get { return base.Owner as MudReport; } }

		protected override void InternalCalculate()
		{
			if (First == null)
				New();
			else
				Owner.AccumulatedVolumeAccounting.Clear();

			// Walks back from this report, adding each daily accounting while the drilling
			// interval matches. The first report from another interval supplies the initial
			// volume, clamped at 0, and ends the walk. E.g. with reports 0-1 in one interval and
			// 2-4 in the next, report 4 adds 4, 3 and 2 and starts from report 1's final volume.
			for(int i = Owner.Index; i >= 0; i--)
			{
				MudReport currentMR = Owner.List[i] as MudReport;
				if (currentMR.DrillingInterval != Owner.DrillingInterval)
				{
					double IV = (double)currentMR.DailyVolumeAccounting.GetFinalVolume();
					Owner.AccumulatedVolumeAccounting.sInitialVolume = IV >= 0 ? IV : 0;
					return;
				}

				currentMR.DailyVolumeAccounting.AddTo(Owner.AccumulatedVolumeAccounting);
			}
		}

	}

	//--------------------------------------------------
	[RealisationOf("MudReport_UsedChemicals")]
	public class MudReport_UsedChemicals : DMCalcObjectList
	{
		public MudReport_UsedChemicals(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : base(aDatamanger, aOwner, aDescriptor) { }
		public MudReport Owner { get { return base.Owner as MudReport; } }

		protected override void InternalCalculate()
		{
			foreach (MudAction mao in Owner.MudOperations)
				mao.Detail.AddToProductsCost(this);

			// Unheld products count here only when they are not oil- or water-base fluids;
			// MudReport_ReceivedMuds takes exactly those base fluids. Each amount goes to the
			// costed or free total according to AddToCost.
			foreach(ProductAmountEx pae in Owner.CirculationSystem.UnholdedProducts)
				if (pae.Product.GroupID != DMConstants.pg_OilBaseFluidTypes && pae.Product.GroupID != DMConstants.pg_WaterBaseFluidTypes)
				{
					DailyProductUsage dpu = ProductPackagePair.Add(this, pae.Product, pae.Package) as DailyProductUsage;
					if (pae.AddToCost)
						dpu.FromNAWithCost += pae.sQuantity;
					else
						dpu.FromNAFree += pae.sQuantity;
				}
		}

	}

	[RealisationOf("MudReport_ReceivedMuds")]
	public class MudReport_ReceivedMuds : DMCalcObjectList
	{
		public MudReport_ReceivedMuds(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : base(aDatamanger, aOwner, aDescriptor) { }
		public MudReport Owner { get { return base.Owner as MudReport; } }

		protected override void InternalCalculate()
		{
			foreach (MudAction mao in Owner.MudOperations)
				mao.Detail.AddToReceivedMuds(this);

			foreach(ProductAmountEx pae in Owner.CirculationSystem.UnholdedProducts)
				if (pae.Product.GroupID == DMConstants.pg_OilBaseFluidTypes || pae.Product.GroupID == DMConstants.pg_WaterBaseFluidTypes)
				{
					DailyProductUsage dpu = ProductPackagePair.Add(this, pae.Product, pae.Package) as DailyProductUsage;
					if (pae.AddToCost)
						dpu.FromNAWithCost += pae.sQuantity;
					else
						dpu.FromNAFree += pae.sQuantity;
				}
		}
	}

}
