/*
 * Computes the solids analysis of a formate-based water mud with no weighting material, through
 * Get methods that return boxed values. Inputs come from two levels: chlorides and CEC readings
 * from the owning MPWaterBase, and oil, water, mud weight and the various SGs from that owner's
 * own owner. Most results are delegated to NewCalculations, FormateMud or WBM in CalcLibrary. The
 * stored SaltType byte is cast to whichever enum each library expects. Several getters build on
 * others: CaCO3 volume feeds the drilled-solids results, and brine volume feeds salt volume and
 * total solids.
 */
using System;
using Kernel;
using Kernel.Data;
using Kernel.Description;
using CalcLibrary;
using static CalcLibrary.SolidsAnalysis;
using static CalcLibrary.Converter;

namespace DataModel
{
	/// <summary>
	/// Solids Analysis - Formate Mud without weighting.
	/// </summary>
	[RealisationOf("SolidsAnalysisFMUW")]
	public class SolidsAnalysisFMUW : DMObject
	{
		/// <summary>
		/// Stored as a byte and reinterpreted per library by GetSaltType and Get_SaltType.
		/// </summary>
		public byte SaltType
		{
			get { return GetByte("SaltType", false).Value; }
			set { SetValue("SaltType", value); }
		}

        // Properties of Solids Analysis - fields
		public double WaterDensity { get { return GetDouble("WaterDensity").Value; } set { SetValue("WaterDensity", value, true); } }
		public double? LGSCorrected { get { return GetDouble("LGSCorrected"); } }

		public static double sCaCo3VolP = 0;
		public static double sCaCo3Conc = 0;

        //without weighting
        public object GetCaCo3VolP()
        {
            // Scales the carbonate SG by 8.345 to get the ppg density used as the divisor below.
            double caCo3DensityPpg = 8.345 * Owner.Owner.CaCO3SG;
            double CaCo3Conc = Converter.Density.kgm3_to_ppb(this.CaCo3Conc);//converting value from kg/m3 to ppb
            // Percent = 100 × (ppb ÷ 42) ÷ density; e.g. 42 ppb with SG 2.7 gives a density of
            // 22.53 and 100 × 1 ÷ 22.53 ≈ 4.44. A zero SG yields 0 instead of dividing by zero.
            return caCo3DensityPpg != 0 ? (((100 * (CaCo3Conc / 42D)) / caCo3DensityPpg)) : 0;
        }
        /// <summary>
        /// Unboxes GetCaCo3VolP so the drilled-solids calls can pass it as a double; it is
        /// recomputed on every read.
        /// </summary>
        public double lCaCo3VolP { get { return (double)GetCaCo3VolP(); } }
        /// <summary>
        /// A missing stored value reads as 0, which in turn makes GetCaCo3VolP return 0.
        /// </summary>
        public double CaCo3Conc { get { return GetDouble("CaCo3Conc") ?? 0; } set { SetValue("CaCo3Conc", value); } }


        // Formate Mud Solids Analysis Calculations
        public object GetDSSG()
		{
			// All three owner values are read through .Value below, so each is checked before the
			// calculation call.
			ObjectValueIsNullException.Check(this.Owner, "Chlorides");
			ObjectValueIsNullException.Check(this.Owner, "CECMud");
			ObjectValueIsNullException.Check(this.Owner, "CECShale");
            // Drilled-solids SG from the CaCO3 volume percent plus the fluid, salt, CEC and
            // density inputs; bentonite CEC is passed as is, without .Value.
            return NewCalculations.DrilledSolidsSG_UnWeighted(lCaCo3VolP, Owner.Owner.OilContent, this.Get_SaltType(), this.Owner.sChlorides.Value, Owner.Owner.WaterContent, this.Owner.sCECMud.Value, this.Owner.sBentoniteCEC, this.Owner.sCECShale.Value, Owner.Owner.BentoniteSG, Owner.Owner.MudWeight, Owner.Owner.BOSG, Owner.Owner.CaCO3SG);
		}

		public object GetWaterInBrineVolP()
		{
			ObjectValueIsNullException.Check(this.Owner, "Chlorides");
			FormateMud.WaterContent(this.GetSaltType(), (double)this.GetSaltInBrineWeightP());
			return NewCalculations.WaterInBrine(this.Get_SaltType(), this.Owner.sChlorides.Value);
		}

		/// <summary>
		/// Calls GetWaterInBrineVolP first, so its chloride check and library calls run before the
		/// salt value is computed.
		/// </summary>
		public object GetSaltInBrineVolP()
		{
			ObjectValueIsNullException.Check(this.Owner, "Chlorides");
			FormateMud.SaltContent((double)this.GetWaterInBrineVolP());
			return NewCalculations.SaltInBrine(this.Get_SaltType(), this.Owner.sChlorides.Value);
		}

		public object GetSaltInBrineWeightP()
		{
			ObjectValueIsNullException.Check(this.Owner, "Chlorides");
			// Salt weight percent from the FormateMud library, which takes the FormateMud variant
			// of the salt type.
			return FormateMud.SaltWeightPercent(this.GetSaltType(), this.Owner.sChlorides.Value);
		}

        public object GetBrineDensity()
        {
            ObjectValueIsNullException.Check(this.Owner, "Chlorides");
            // BrineSpGr gives a specific gravity; multiplying by 8.345 turns it into ppg before
            // the kg/m3 conversion, e.g. SG 1.5 gives 12.52 ppg.
            return Converter.Density.ppg_to_kgm3(NewCalculations.BrineSpGr(this.Get_SaltType(), this.Owner.sChlorides.Value) * 8.345);//converting ppg to kg/m3 
        }

		public object GetLGSCorrected()
		{
			ObjectValueIsNullException.Check(this.Owner, "Chlorides");
			// Low-gravity solids volume percent corrected for dissolved salt, computed from oil
			// content, salt type, chlorides and water content.
			return NewCalculations.CorrectedSolidsVolP(Owner.Owner.OilContent, this.Get_SaltType(), this.Owner.sChlorides.Value, Owner.Owner.WaterContent);
		}

		public object GetLGSConc()
        {
			ObjectValueIsNullException.Check(this.Owner, "Chlorides");
			return NewCalculations.LGS_Conc_UWeighted(Owner.Owner.OilContent, Get_SaltType(), this.Owner.sChlorides.Value, Owner.Owner.WaterContent, Owner.Owner.LGSSG);
		}

		/// <summary>
		/// Both aliases return the corrected LGS volume percent unchanged, so the three names
		/// always agree.
		/// </summary>
		public object GetLGSVolP() 
		{ 
			return this.GetLGSCorrected(); 
		} 
		
		public object GetCorrectedSolids() 
		{ 
			return this.GetLGSCorrected(); 
		} 
		 
		/// <summary>
		/// High-gravity solids are reported as zero for every input in this unweighted analysis.
		/// </summary>
		public object GetHGSVolP()
		{
			return 0d;
		}

		public object GetHGSConc()
		{
			return 0d;
		}
		 
		public object GetBrineVolP() 
		{ 
			ObjectValueIsNullException.Check(this.Owner, "Chlorides");
			// Brine volume percent from salt type, chlorides and water content; GetSaltVolP
			// subtracts water from it.
			return NewCalculations.BrineVolP(this.Get_SaltType(), this.Owner.sChlorides.Value, this.Owner.Owner.WaterContent); 
		} 

		public object GetWaterVolP() 
		{ 
			return this.Owner.Owner.WaterContent; 
		} 
		 
		/// <summary>
		/// Salt volume is brine minus water; e.g. 30 % brine and 27 % water give 3 %.
		/// </summary>
		public object GetSaltVolP() 
		{ 
			return (double)this.GetBrineVolP() - (double)this.GetWaterVolP(); 
		} 
		 
		/// <summary>
		/// Adds salt volume to corrected LGS; with 3 % salt and 5 % LGS the result is 8 %. Both
		/// terms need chlorides.
		/// </summary>
		public object GetTotalSolids() 
		{ 
			return (double)this.GetSaltVolP() + (double)this.GetLGSCorrected(); 
		}

		/// <summary>
		/// Uses the WBM library, which takes only chlorides and water content, so SaltType has no
		/// effect here or in GetSaltWaterSG.
		/// </summary>
		public object GetSaltWaterVolP()
		{
			ObjectValueIsNullException.Check(this.Owner, "Chlorides");
			return WBM.SaltWaterContent(this.Owner.sChlorides.Value, this.Owner.Owner.WaterContent);
		}

		public object GetSaltWaterSG()
		{
			ObjectValueIsNullException.Check(this.Owner, "Chlorides");
			return WBM.SaltWaterSpGr(this.Owner.sChlorides.Value);
		}

		public object GetSolidsAvgSG()
		{
			ObjectValueIsNullException.Check(this.Owner, "Chlorides");
            return NewCalculations.CorrectedSolidsSG_avgSGOfSolids(Get_SaltType(), Owner.Owner.OilContent, Owner.Owner.MudWeight, Owner.sChlorides.Value, Owner.Owner.BOSG, Owner.Owner.WaterContent);
		}

		/// <summary>
		/// Needs only the two CEC values; chlorides are not read.
		/// </summary>
		public object GetBentoniteVolP()
		{
            ObjectValueIsNullException.Check(Owner, "CECMud");
			ObjectValueIsNullException.Check(Owner, "CECShale");
            return NewCalculations.BentoniteVolP(Owner.sCECMud.Value, Owner.sBentoniteCEC, Owner.sCECShale.Value, Owner.Owner.BentoniteSG);
		}

		public object GetBentoniteConc()
		{
            ObjectValueIsNullException.Check(Owner, "CECMud");
				ObjectValueIsNullException.Check(Owner, "CECShale");
            return NewCalculations.BentoniteConc(Owner.sCECMud.Value, Owner.sBentoniteCEC, Owner.sCECShale.Value, Owner.Owner.BentoniteSG);
		}

		public object GetDSolidsVolP()
		{
            // Same inputs as GetDSSG without the density terms, again using the CaCO3 volume
            // percent.
            ObjectValueIsNullException.Check(Owner, "Chlorides");
            ObjectValueIsNullException.Check(Owner, "CECMud");
			ObjectValueIsNullException.Check(Owner, "CECShale");
            return NewCalculations.DrilledSolidsVolP_UnWeighted(lCaCo3VolP, Owner.Owner.OilContent, Get_SaltType(), Owner.sChlorides.Value, Owner.Owner.WaterContent, Owner.sCECMud.Value, Owner.sBentoniteCEC, Owner.sCECShale.Value, Owner.Owner.BentoniteSG);
		}

		public object GetDSolidsConc()
		{
			ObjectValueIsNullException.Check(Owner, "Chlorides");
            ObjectValueIsNullException.Check(Owner, "CECMud");
			ObjectValueIsNullException.Check(Owner, "CECShale");
            // Also needs the drilled-solids SG stored two levels up, read from Owner.Owner rather
            // than from GetDSSG.
            ObjectValueIsNullException.Check(Owner.Owner, "DSSG"); 
            return NewCalculations.DrilledSolidsConc_UnWeighted( lCaCo3VolP, Owner.Owner.OilContent, Get_SaltType(), Owner.sChlorides.Value, Owner.Owner.WaterContent, Owner.sCECMud.Value, Owner.sBentoniteCEC, Owner.sCECShale.Value, Owner.Owner.BentoniteSG,  Owner.Owner.DSSG.Value);
		}

		/// <summary>
		/// GetSaltType and Get_SaltType cast the same stored byte by numeric value into two
		/// different enums, one per library, so one code selects a member in each.
		/// </summary>
		public CalcLibrary.SolidsAnalysis.FormateMud.SaltType GetSaltType()
		{
			return (CalcLibrary.SolidsAnalysis.FormateMud.SaltType)this.SaltType;
		}

		public CalcLibrary.SolidsAnalysis.NewCalculations.SaltType Get_SaltType()
		{
			return (CalcLibrary.SolidsAnalysis.NewCalculations.SaltType)this.SaltType;
		}

		#region Construction and Initializations

		public SolidsAnalysisFMUW(DMObjectList aList) : base(aList){}

		#endregion

		/// <summary>
		/// Hides the base Owner with an as-cast; an owner of another type gives null, and every
		/// getter that reads Owner members then throws NullReferenceException.
		/// </summary>
		public MPWaterBase Owner { get { return base.Owner as MPWaterBase; } }
	}
}
