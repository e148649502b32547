/*
 * Builds one value range per mud attribute for an actual interval and widens each range with every
 * value read from the interval's mud reports. InternalCalculate first creates the ranges in the
 * order of Parameters, and then the base walks the reports. Each report feeds its checkpoints and
 * its report-time properties through GetFromMudProperties. The slot numbers passed to AddValue are
 * positions in that creation order, so reordering Parameters or the calls changes which attribute
 * receives which value.
 */
using System;
using Kernel;
using Kernel.Description;
using Kernel.Data;
using DataModel;
using DataModel;
using System.Windows.Forms;
using CalcLibrary;

namespace DataModel.CalcLists
{
	[RealisationOf("AI_MudProperties")]
	public class AI_MudProperties : CollectDataFromReports
	{
		/// <summary>
		/// Object IDs looked up in DM_MudAttributes. Position i here is slot i in AddValue, so the
		/// 40 entries give slots 0 to 39.
		/// </summary>
		private static long[] Parameters = {6000, 1000, 8000, 22000, 2000, 3000, 9000, 10000, 77000, 4000, 5000, 13000, 76000, 14000, 15000, 16000, 21000, 43000, 27000, 35000, 29000, 30000, 31000, 32000, 33000, 59000, 26000, 68000, 25000, 23000, 12000, 11000, 62000, 51000, 52000, 47000, 28000, 45000, 46000, 58000};

		public AI_MudProperties(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : 
			base (aDatamanger, aOwner, aDescriptor)
		{
		}
		
		/// <summary>
		/// Widens the slot's range to include aValue. A null value changes nothing, an empty bound
		/// takes the value, and otherwise the lower bound keeps the minimum and the upper bound
		/// keeps the maximum. For example, a range of 9.5..10 with value 10.4 becomes 9.5..10.4.
		/// </summary>
		private void AddValue(int aIndex, double? aValue)
		{
			MudAttributeRange MAR = this[aIndex] as MudAttributeRange;

			if (MAR.sLowerBound.HasValue && aValue.HasValue)
				MAR.sLowerBound = Math.Min(MAR.sLowerBound.Value, aValue.Value);
			else
				if (!MAR.sLowerBound.HasValue && aValue.HasValue)
					MAR.sLowerBound = aValue;

			if (MAR.sUpperBound.HasValue && aValue.HasValue)
				MAR.sUpperBound = Math.Max(MAR.sUpperBound.Value, aValue.Value);
			else
				if (!MAR.sUpperBound.HasValue && aValue.HasValue)
					MAR.sUpperBound = aValue;
		}
		
		private void GetFromMudProperties(MudProperties lMP)
		{
			if (lMP != null)
			{
				AddValue(0, lMP.GetDouble("SuctionTemperature", true));
				AddValue(1, lMP.GetDouble("MudWeight", true));
				AddValue(2, lMP.GetDouble("FunnelViscosity", true));
				AddValue(3, lMP.MudRheology.GetDouble("PV", true));
				AddValue(4, lMP.MudRheology.GetDouble("YP", true));
				AddValue(5, lMP.MudRheology.GetDouble("LSYP", true));
				AddValue(6, lMP.GetDouble("GS10sec", true));
				AddValue(7, lMP.GetDouble("GS10min", true));
				AddValue(8, lMP.GetDouble("GS30min", true));
				AddValue(9, lMP.GetDouble("APIFluidLoss", true));
				AddValue(10, lMP.GetDouble("HTHP", true));
				AddValue(11, lMP.GetDouble("APICake", true));
				AddValue(12, lMP.GetDouble("HTHPCake", true));
				AddValue(13, lMP.GetDouble("SandContent", true));
				AddValue(14, lMP.GetDouble("OilContent", true));
				AddValue(15, lMP.GetDouble("WaterContent", true));
				AddValue(16, lMP.GetDouble("SolidsContent", true));

				// Water-based details fill slots 17 to 24, 27, 33 and 34. The oil branch also
				// writes slots 17 and 27, but from its own source.
				if (Owner.FluidBaseLink.ObjectID == DMConstants.fbt_Water)
				{
					MPWaterBase MPWB = MudProperties.SolidsAnalysisAdapter.GetDetail(lMP) as MPWaterBase;
					
					if (MPWB != null)
					{
						// Solids figures are read only when the analysis is a SolidsAnalysisWBMT.
						// The other water values are read regardless.
						if (MPWB.SA is SolidsAnalysisWBMT)
						{
							AddValue(17, MPWB.SA.GetDouble("CorrectedSolids", true));
							AddValue(33, MPWB.SA.GetDouble("BentoniteVolP", true));
							AddValue(34, MPWB.SA.GetDouble("BentoniteConc", true));
						}
						
						AddValue(18, MPWB.GetDouble("PH", true));
						AddValue(19, MPWB.GetDouble("CECMud", true));
						AddValue(20, MPWB.GetDouble("Pm", true));
						AddValue(21, MPWB.GetDouble("Pf", true));
						AddValue(22, MPWB.GetDouble("Mf", true));
						AddValue(23, MPWB.GetDouble("Chlorides", true));
						AddValue(24, MPWB.GetDouble("TotalHardness", true));
						AddValue(27, MPWB.GetDouble("ExcessLime", true));
					}
				}
				
				if (Owner.FluidBaseLink.ObjectID == DMConstants.fbt_Oil)
				{
					SolidsAnalysisOBM SAO = MudProperties.SolidsAnalysisAdapter.GetDetail(lMP) as SolidsAnalysisOBM;
					if (SAO != null)
					{
						AddValue(17, SAO.GetDouble("CorrectedSolids", true));
						AddValue(26, SAO.GetDouble("Alkalinity", true));
						AddValue(27, SAO.GetDouble("ExcessLime", true));
						AddValue(28, SAO.GetDouble("EmulsionStability", true));
						AddValue(29, SAO.GetDouble("OilRatio", true));
						AddValue(30, SAO.GetDouble("WaterRatio", true));
						AddValue(31, SAO.GetDouble("CaCl2Conc", true));
						AddValue(32, SAO.GetDouble("ClBrineConc", true));
						AddValue(35, SAO.GetDouble("LGSVolP", true));
						AddValue(36, SAO.GetDouble("LGSConc", true));
						AddValue(37, SAO.GetDouble("HGSVolP", true));
						AddValue(38, SAO.GetDouble("HGSConc", true));
					}
				}
			}
		}

		protected override void GetDataFromReport(MudReport aMudReport)
		{
			foreach (Checkpoint C in aMudReport.Checkpoints)
				GetFromMudProperties(C.MudProperties);

			// Report-time properties are added after all checkpoints. The order does not change
			// the result, since ranges only widen.
			GetFromMudProperties(aMudReport.DataAtReportTime.MudProperties);
		}
		
		protected override void InternalCalculate()
		{
			DMObjectList lPV = base.DataManager.GetObjects("DM_MudAttributes");
			
			for (int i = 0; i < Parameters.Length; i++)
				(New() as MudAttributeRange).MudAttribute = lPV.GetObject(Parameters[i]) as MudAttribute;
			
			base.InternalCalculate();
			
			// Slots 25 and 39 never receive a value. The last item is deleted first so that index
			// 25 still refers to the same item when it is deleted.
			base.Last.Delete();
			base[25].Delete();
		}
	}
}
