/*
 * Keeps one volume balance: stored additions, a starting volume, gains and a set of loss
 * categories. GetTotalAdded and GetTotalLoss sum the inputs. GetTotalHandled and GetFinalVolume
 * work on the stored TotalAdded, TotalHandled and TotalLoss values rather than calling those
 * getters, so those stored totals must be current first. Clear zeroes every settable input, and
 * AddTo accumulates this record's inputs into another, which lets several records be rolled into
 * one.
 */
using System.ComponentModel;
using Kernel;
using Kernel.Data;
using Kernel.Description;
using System.Windows.Forms;

namespace DataModel
{
	/// <summary>
	/// Description of VolumeAccountingRecord.
	/// </summary>
	[RealisationOf("VolumeAccounting")]
	public class VolumeAccounting : DMObject
	{
		#region Values
		
		/// <summary>
		/// Every input is written with true as the third SetValue argument; the getters call .Value
		/// and so throw InvalidOperationException if the stored value is absent.
		/// </summary>
		public double sInitialVolume {get{ return GetDouble("InitialVolume").Value; } set{ SetValue("InitialVolume", value, true); }}
		public double sMudMixed {get{ return GetDouble("MudMixed").Value; } set{ SetValue("MudMixed", value, true); }}
		public double sWaterAdded {get{ return GetDouble("WaterAdded").Value; } set{ SetValue("WaterAdded", value, true); }}
		public double sWaterAddedMixing {get{ return GetDouble("WaterAddedMixing").Value; } set{ SetValue("WaterAddedMixing", value, true); }}
		public double sWaterAddedMixingDilution {get{ return GetDouble("WaterAddedMixingDilution").Value; } set{ SetValue("WaterAddedMixingDilution", value, true); }}
		public double sOilAdded {get{ return GetDouble("OilAdded").Value; } set{ SetValue("OilAdded", value, true); }}
		public double sChemicalsAddedMixing {get{ return GetDouble("ChemicalsAddedMixing").Value; } set{ SetValue("ChemicalsAddedMixing", value, true); }}
		public double sChemicalsAdded {get{ return GetDouble("ChemicalsAdded").Value; } set{ SetValue("ChemicalsAdded", value, true); }}
		public double sChemicalsAddedTotal {get{ return GetDouble("ChemicalsAddedTotal").Value; } set{ SetValue("ChemicalsAddedTotal", value, true); }}
		public double sMudRecieved {get{ return GetDouble("MudRecieved").Value; } set{ SetValue("MudRecieved", value, true); }}
		public double sGain {get{ return GetDouble("Gain").Value; } set{ SetValue("Gain", value, true); }}
		/// <summary>
		/// Read-only stored totals; this class only reads them.
		/// </summary>
		public double sTotalAdded {get{ return GetDouble("TotalAdded").Value; } }

		public double sTotalHandled {get{ return GetDouble("TotalHandled").Value; } }

		public double sMudReturned {get{ return GetDouble("MudReturned").Value; } set{ SetValue("MudReturned", value, true); }}
		public double sOilInCuttings {get{ return GetDouble("OilInCuttings").Value; } set{ SetValue("OilInCuttings", value, true); }}
		public double sSeepage {get{ return GetDouble("Seepage").Value; } set{ SetValue("Seepage", value, true); }}
		public double sMudDumped {get{ return GetDouble("MudDumped").Value; } set{ SetValue("MudDumped", value, true); }} //Dump
		public double sShakerLosses {get{ return GetDouble("ShakerLosses").Value; } set{ SetValue("ShakerLosses", value, true); }}
		public double sCentrifuge {get{ return GetDouble("Centrifuge").Value; } set{ SetValue("Centrifuge", value, true); }}
		public double sSpills {get{ return GetDouble("Spills").Value; } set{ SetValue("Spills", value, true); }}
		public double sPitCleaning {get{ return GetDouble("PitCleaning").Value; } set{ SetValue("PitCleaning", value, true); }} //Pit Clean Out
		public double sSCELosses {get{ return GetDouble("SCELosses").Value; } set{ SetValue("SCELosses", value, true); }}
		public double sTripLosses {get{ return GetDouble("TripLosses").Value; } set{ SetValue("TripLosses", value, true); }}
		public double sLossesInHole {get{ return GetDouble("LossesInHole").Value; } set{ SetValue("LossesInHole", value, true); }}
		public double sFormationLosses {get{ return GetDouble("FormationLosses").Value; } set{ SetValue("FormationLosses", value, true); }}
		public double sOtherLosses {get{ return GetDouble("OtherLosses").Value; } set{ SetValue("OtherLosses", value, true); }}
		public double sLosses {get{ return GetDouble("Losses").Value; } }
		public double sTotalLoss { get { return GetDouble("TotalLoss").Value; } }

		public object GetTotalAdded()
        {
			// Mixing water, dilution water and the mixing and total chemical fields are not added
			// here; e.g. 100 mixed + 20 water + 0 oil + 5 chemicals + 50 received = 175.
			return    sMudMixed
					+ sWaterAdded
					+ sOilAdded
					+ sChemicalsAdded
					+ sMudRecieved;
		}

		public object GetTotalHandled()
        {
			// Adds the start volume and gain to the stored added volume, e.g. 175 + 300 + 0 = 475.
			return    sTotalAdded
					+ sInitialVolume
					+ sGain;
		}

		#endregion

		#region Construction
		
		public VolumeAccounting(DMObjectList aList) : base(aList){}
		
		#endregion

		public object GetTotalLoss()
		{
			// Sums all 13 loss fields, including mud dumped and mud returned.
			return sShakerLosses
				+ sSCELosses 
				+ sCentrifuge 
				+ sMudDumped 
				+ sTripLosses 
				+ sLossesInHole 
				+ sMudReturned 
				+ sOilInCuttings 
				+ sSeepage 
				+ sSpills 
				+ sPitCleaning 
				+ sFormationLosses 
				+ sOtherLosses;
		}

		public object GetFinalVolume()
        {
			// Handled minus loss from the stored totals, e.g. 475 - 60 = 415.
			return this.sTotalHandled - this.sTotalLoss;
		}

		public double GetLosses()
		{
			// Sums 11 of the loss fields, leaving out mud dumped and mud returned, so the result
			// is below the total loss whenever either of those is nonzero.
			return sOilInCuttings
				+ sSeepage
				+ sShakerLosses
				+ sCentrifuge
				+ sSpills
				+ sPitCleaning
				+ sSCELosses
				+ sTripLosses
				+ sLossesInHole
				+ sFormationLosses
				+ sOtherLosses;
		}

		public void Clear()
		{
			// Sets the 24 settable inputs to zero; the read-only totals are not touched.
			this.sInitialVolume = 0;
			this.sMudMixed = 0;
			this.sWaterAdded = 0;
			this.sWaterAddedMixing = 0;
			this.sWaterAddedMixingDilution = 0;
			this.sOilAdded = 0;
			this.sChemicalsAddedMixing = 0;
			this.sChemicalsAdded = 0;
			this.sChemicalsAddedTotal = 0;
			this.sMudRecieved = 0;
			this.sGain = 0;
			this.sShakerLosses = 0;
			this.sSCELosses = 0;
			this.sCentrifuge = 0;
			this.sMudDumped = 0;
			this.sTripLosses = 0;
			this.sLossesInHole = 0;
			this.sMudReturned = 0;
			this.sOilInCuttings = 0;
			this.sSeepage = 0;
			this.sSpills = 0;
			this.sPitCleaning = 0;
			this.sFormationLosses = 0;
			this.sOtherLosses = 0;
		}

		public void AddTo(VolumeAccounting aVolumeAccounting)
		{
		 	// Adds 23 inputs into the target. InitialVolume is left out, so the target keeps its
		 	// own start volume, and the target's totals are not recomputed here.
		 	aVolumeAccounting.sMudMixed += sMudMixed;
		 	aVolumeAccounting.sWaterAdded += sWaterAdded;
		 	aVolumeAccounting.sWaterAddedMixing += sWaterAddedMixing;
		 	aVolumeAccounting.sWaterAddedMixingDilution += sWaterAddedMixingDilution;
		 	aVolumeAccounting.sOilAdded += sOilAdded;
		 	aVolumeAccounting.sChemicalsAddedMixing += sChemicalsAddedMixing;
		 	aVolumeAccounting.sChemicalsAdded += sChemicalsAdded;
		 	aVolumeAccounting.sChemicalsAddedTotal += sChemicalsAddedTotal;
		 	aVolumeAccounting.sMudRecieved += sMudRecieved;
		 	aVolumeAccounting.sGain += sGain;
		 	aVolumeAccounting.sShakerLosses += sShakerLosses;
		 	aVolumeAccounting.sSCELosses += sSCELosses;
		 	aVolumeAccounting.sCentrifuge += sCentrifuge;
		 	aVolumeAccounting.sMudDumped += sMudDumped;
		 	aVolumeAccounting.sTripLosses += sTripLosses;
		 	aVolumeAccounting.sLossesInHole += sLossesInHole;
		 	aVolumeAccounting.sMudReturned += sMudReturned;
		 	aVolumeAccounting.sOilInCuttings += sOilInCuttings;
		 	aVolumeAccounting.sSeepage += sSeepage;
		 	aVolumeAccounting.sPitCleaning += sPitCleaning;
		 	aVolumeAccounting.sSpills += sSpills;
		 	aVolumeAccounting.sFormationLosses += sFormationLosses;
		 	aVolumeAccounting.sOtherLosses += sOtherLosses;
		}

        public double GetLossesForDilution()
        {
            // Returns the same 11-field sum as GetLosses.
            return sOilInCuttings
                + sSeepage
                + sShakerLosses
                + sCentrifuge
                + sSpills
                + sPitCleaning
                + sSCELosses
                + sTripLosses
                + sLossesInHole
                + sFormationLosses
                + sOtherLosses;
        }
	}
}
