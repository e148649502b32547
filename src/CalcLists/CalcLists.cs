/*
 * Builds calculated object lists whose contents are regenerated by InternalCalculate from data
 * held by the owner or by the owner's owner. Most lists hand the filling to the
 * IWellConstructionOwner reached through Owner.Owner. Some then attach pressure-loss or
 * hole-cleaning result children to each section, but only when that same owner also implements the
 * matching calculator interface. Calculator exceptions are swallowed, so a failing section keeps
 * its result child and the loop moves on. WCAnnularSections reads the owning WellConstruction's
 * HoleSections and PipeSections lists, so its output depends on those lists' current contents.
 */
namespace DataModel.CalcLists
{
	using Kernel.Data;
	using CalcLibrary.WellDesign;
	using Kernel;

	[RealisationOf("MudReport_ReturnedMuds")]
	public class MudReport_ReturnedMuds : DMCalcObjectList
	{
		public MudReport_ReturnedMuds(DataManager aDatamanger,DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aDatamanger, aOwner, aDescriptor)
		{
		}

		/// <summary>
		/// Each mud operation of the owning report adds its own returned-mud entries to this list
		/// through its Detail, in the order of Owner.MudOperations.
		/// </summary>
		protected override void InternalCalculate()
		{
			foreach (MudAction lAction in Owner.MudOperations)
				lAction.Detail.AddToReturnedMuds(this);
		}

		/// <summary>
		/// Typed view of the owner, which is null when the owner is not a MudReport;
		/// InternalCalculate needs a MudReport owner.
		/// </summary>
		new public MudReport Owner
		{
			get { return base.Owner as MudReport; }
		}
	}

	[RealisationOf("WC_HoleSections")]
	public class WCHoleSections : DMCalcObjectList
	{
		public WCHoleSections(DataManager aDatamanger, DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aDatamanger, aOwner, aDescriptor)
		{
		}

		protected override void InternalCalculate()
		{
			// A fresh calculation-library WellConstruction is filled with the owner's details
			// first, and FillIntervals runs next, before Intervals is read.
			CalcLibrary.WellDesign.WellConstruction lWC = new CalcLibrary.WellDesign.WellConstruction();
			(Owner.Owner as IWellConstructionOwner).FillWCDetails(lWC);
			lWC.FillIntervals();

			
			foreach (WCDetail lItem in lWC.Intervals)
			{
				// New() adds one list entry per interval; Diameter takes the interval's ID, and
				// HSType stores the detail type cast to a byte.
				DMObject lObject = New();
				lObject.SetValue("Top", lItem.Top ,true);
				lObject.SetValue("Bottom", lItem.Bottom, true);
				lObject.SetValue("Diameter", lItem.ID, true);
				lObject.SetValue("HSType", (byte)lItem.DetailType);
			}
		}
	}

	[RealisationOf("WC_PipeSections")]
	public class WCPipeSections : DMCalcObjectList
	{
		public WCPipeSections(DataManager aDatamanger, DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aDatamanger, aOwner, aDescriptor)
		{
		}

		protected override void InternalCalculate()
		{
			(Owner.Owner as IWellConstructionOwner).FillPipeSections(this);

			// Pressure losses are added only when the owner also implements
			// IPressureLossCalculator. Each pipe section gets a new PS_PLData child, and the call
			// passes the pipe inner diameter, 0 as the second diameter, the section length and a
			// non-riser flag.
			if (Owner.Owner is IPressureLossCalculator)
			{
				foreach (PipesSection lSection in this)
				{
					PLData lPLData = lSection.Childs("PS_PLData").New() as PLData;
					// On an exception the PLData child stays attached with whatever Execute had
					// written, and the next section is still processed.
					try
					{
						(Owner.Owner as IPressureLossCalculator).Execute(lSection.Pipe.sIDm, 0, lSection.sLength, false, lPLData);
					}
					catch
					{
					}
				}
			}
		}
	}

	[RealisationOf("WC_AnnularSections")]
	public class WCAnnularSections : DMCalcObjectList
	{
		public WCAnnularSections(DataManager aDatamanger, DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aDatamanger, aOwner, aDescriptor)
		{
		}

		protected override void InternalCalculate()
		{
			// Hole sections become WCDetail items with 0 where pipes pass their outer diameter and
			// the hole diameter as the inner size, keeping their stored hole type.
			System.Collections.ArrayList holeSections = new System.Collections.ArrayList();
			foreach (HoleSection holeSection in (Owner as DataModel.WellConstruction).HoleSections)
			{
				WCDetail hole = new WCDetail(holeSection.sTop, holeSection.sBottom, 0, holeSection.sDiameter, null, (WCDetailType)holeSection.sHSType);
				holeSections.Add(hole);
			}

			System.Collections.ArrayList pipesSections = new System.Collections.ArrayList();
			foreach (PipesSection pipeSection in (Owner as DataModel.WellConstruction).PipeSections)
			{
				WCDetail pipe = new WCDetail(pipeSection.sTop, pipeSection.sBottom, pipeSection.Pipe.sODm, pipeSection.Pipe.sIDm, null, WCDetailType.Pipe);
				pipesSections.Add(pipe);
			}
			// BuildAnnulars combines the hole and pipe details into annular intervals; with none,
			// the list stays empty and no calculators run.
			System.Collections.Generic.List<WCDetail> annularSections = CalcLibrary.WellDesign.WellConstruction.BuildAnnulars(holeSections, pipesSections);
			if (annularSections.Count == 0) return;

			// Running state across sections: lTVDi is the TVD of the last section bottom that
			// supplied a cuttings mud weight, and lMWi is the effective mud weight averaged down
			// to that depth.
			double lTVDi = 0.0;
			double lMWi = 0.0;
			foreach (WCDetail lItem in annularSections)
			{
				AnnularSection lSection = New() as AnnularSection;
				lSection.sODm = lItem.OD;
				lSection.sIDm = lItem.ID;
				lSection.sBottom = lItem.Bottom;
				lSection.HoleType = (byte) lItem.DetailType;

				// The section midpoint picks the pipe used for naming, e.g. Top 1000 and Bottom
				// 1500 look up depth 1250 in PipeSections.
				double half = (lItem.Top + lItem.Bottom) / 2;
				PipesSection pipesection = DepthInterval.Find((Owner as DataModel.WellConstruction).PipeSections, half) as PipesSection;
				if (pipesection != null && pipesection.Pipe != null && pipesection.Pipe.PipeType != null)
				{
					lSection.Name = string.Format("{0} - {1}", lSection.GetAsString("HoleType"), pipesection.Pipe.PipeType);
				}
				if (Owner.Owner is IPressureLossCalculator)
				{
					PLData lData = lSection.Childs("AS_PLData").New() as PLData;
					try
					{
						(Owner.Owner as IPressureLossCalculator).Execute(lItem.OD, lItem.ID, lItem.Bottom - lItem.Top, lSection.HoleType == (byte)WCDetailType.Riser, lData);
					}
					catch
					{
					}
				}
				
				// True vertical depth of this section's bottom, taken from the owner and used by
				// the weighting below.
				double lTVD = (Owner.Owner as IWellConstructionOwner).GetTVD(lSection.sBottom);


				if (Owner.Owner is IHoleCleaningCalculator) 
				{
					HCData lData = lSection.Childs("AS_HCData").New() as HCData;
					try
					{
						(Owner.Owner as IHoleCleaningCalculator).Execute(lItem.OD, lItem.ID, lSection.HoleType == (byte)WCDetailType.Riser, lData);
					}
					catch
					{
					}
					
					if (lData.sMWWithCuttings.HasValue)
					{
						// TVD-weighted average, e.g. lTVDi 1000 with lMWi 1.2 and a section at
						// lTVD 1500 with 1.5 gives (1000*1.2 + 500*1.5)/1500 = 1.3. A zero lTVD
						// takes the section's value directly instead of dividing by zero. Sections
						// without a value leave lTVDi unchanged, so the next weighted section
						// covers that depth range.
						lMWi = lTVD != 0 ? (((lTVDi * lMWi) + ((lTVD - lTVDi) * lData.sMWWithCuttings.Value)) / lTVD) : 
							lData.sMWWithCuttings.Value;
						lData.sEffMudWeight = lMWi;
						lTVDi = lTVD;
					}
				}

			}




		}
	}

	[RealisationOf("WC_SESections")]
	public class WCSESections : DMCalcObjectList
	{
		public WCSESections(DataManager aDatamanger, DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aDatamanger, aOwner, aDescriptor)
		{
		}

		protected override void InternalCalculate()
		{
			(Owner.Owner as IWellConstructionOwner).FillSurfaceEquipment(this);

			if (Owner.Owner is IPressureLossCalculator)
			{
				foreach (SurfaceSection lSection in this)
				{
					// Same pattern as the pipe sections, with the surface section diameter as the
					// bore, 0 as the second diameter and its length.
					PLData lPLData = lSection.Childs("SS_PLData").New() as PLData;
					try
					{
						(Owner.Owner as IPressureLossCalculator).Execute(lSection.sDiameter, 0, lSection.sLength, false, lPLData);
					}
					catch
					{
					}
				}
			}
		}
	}

	[RealisationOf("WC_Profile")]
	public class WCProfile : DMCalcObjectList
	{
		public WCProfile(DataManager aDatamanger, DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aDatamanger, aOwner, aDescriptor)
		{
		}

		protected override void InternalCalculate()
		{
			(Owner.Owner as IWellConstructionOwner).FillProfile(this);
		}
	}
	
	[RealisationOf("WC_Details")]
	public class WCDetails : DMCalcObjectList
	{
		public WCDetails(DataManager aDatamanger, DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aDatamanger, aOwner, aDescriptor)
		{
		}

		protected override void InternalCalculate()
		{
			CalcLibrary.WellDesign.WellConstruction lWC = new CalcLibrary.WellDesign.WellConstruction();
			(Owner.Owner as IWellConstructionOwner).FillWCDetails(lWC);
			// The owner's details are filled into a fresh WellConstruction first, and FillList
			// then copies them into this list.
			DataModel.WCDetail.FillList(this, lWC);
		}
	}

	[RealisationOf("WC_LithologyStratigraphy")]
	public class WCLithologyStratigraphy : DMCalcObjectList
	{
		public WCLithologyStratigraphy(DataManager aDatamanger, DMObject aOwner, Kernel.Description.RelationShip aDescriptor)
			: base(aDatamanger, aOwner, aDescriptor)
		{
		}

		protected override void InternalCalculate()
		{
			(Owner.Owner as IWellConstructionOwner).FillLithology(this);
		}
	}

}
