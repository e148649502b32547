/*
 * Exposes solids-analysis results for oil-based, water-based and formate muds as Get* methods on
 * three DMObject classes. Each method reads stored values through GetDouble/GetByte or the owner
 * chain and passes them to the static CalcLibrary.SolidsAnalysis routines, returning a boxed
 * double. SolidsAnalysisOBM works out its own brine composition: EDTA and silver-nitrate titration
 * volumes become calcium and chloride mg/L, then CaCl2 and NaCl mg/L, then capped weight
 * percentages (MF_CaCl2, MF_NaCl) that feed most of its calculations. The WBM and formate classes
 * take chlorides and CEC values from Owner, and mud weight and SGs from Owner.Owner, after running
 * ObjectValueIsNullException.Check on them. Several getters build on other getters, so each call
 * recomputes the whole chain below it.
 */
using System;
using Kernel;
using Kernel.Data;

namespace DataModel
{
	/// <summary>
	/// used for new calculations - dill solid sg and dst soild spga added
	/// old calculations for compatiblity with older reports
	/// </summary>
	[RealisationOf("SolidsAnalysisOBM")]
	public class SolidsAnalysisOBM : DataModel.SolidsAnalysis
	{
		public object GetDSSG()
		{
			// The WMSG check runs before the mode switch, so the unweighted branch needs WMSG as
			// well, even though it does not use it.
			ObjectValueIsNullException.Check(this.MudProperties, "WMSG");
			double SGMD = 0;

			// SolidsAnalysis 0 picks the weighted formula, which splits the solids with the
			// weighting-material SG. 1 picks the unweighted one. Any other byte leaves SGMD at 0.
			if (SolidsAnalysis == 0)
			{
				SGMD = CalcLibrary.SolidsAnalysis.NewCalculations_OBM.DrilledSolidsSG_Weighted(this.MF_NaCl, this.MF_CaCl2, this.lCaCo3VolP, this.OilContent, this.WaterContent, this.MudProperties.MudWeight, this.MudProperties.BOSG, this.MudProperties.CaCO3SG, this.MudProperties.WMSG.Value, this.MudProperties.LGSSG);
			}
			else if (SolidsAnalysis == 1)
			{
				SGMD = CalcLibrary.SolidsAnalysis.NewCalculations_OBM.DrilledSolidsSG_UnWeighted(this.MF_NaCl, this.MF_CaCl2, this.lCaCo3VolP, this.OilContent, this.WaterContent, this.MudProperties.MudWeight, this.MudProperties.BOSG, this.MudProperties.CaCO3SG);
			}

			return (SGMD);
		}
		/// <summary>
		/// CalcLibrary throws ArgumentException when oil plus water is zero or less. That
		/// exception, and any other, is rethrown as an ObjectCustomException tied to this object,
		/// keeping only the message.
		/// </summary>
		public object GetOilRatio()
		{
			try
			{
				return (CalcLibrary.SolidsAnalysis.OilRatio(this.OilContent, this.WaterContent));
			}
			catch (System.Exception ex)
			{
				throw new Kernel.Data.ObjectCustomException(this, ex.Message);
			}
		}
		public object GetWaterRatio()
		{
			try
			{
				return (CalcLibrary.SolidsAnalysis.WaterRatio(this.OilContent, this.WaterContent));

			}
			catch (System.Exception ex)
			{
				throw new Kernel.Data.ObjectCustomException(this, ex.Message);
			}
		}
		/// <summary>
		/// The brine SG times 8.345 gives ppg, which is then converted to kg/m3. The result is
		/// roughly the SG times 1000, rounded to two decimals.
		/// </summary>
		public object GetBrineDensity()
		{
			return (Math.Round(CalcLibrary.Converter.Density.ppg_to_kgm3((CalcLibrary.SolidsAnalysis.NewCalculations_OBM.BrineSpGr(this.MF_NaCl, this.MF_CaCl2)) * 8.345), 2));
		}
		/// <summary>
		/// Uncorrected retort solids with no salt correction. Example: 60 % oil and 20 % water give
		/// 20. Compare GetCorrectedSolids, which also takes out the volume the dissolved salt adds.
		/// </summary>
		public object GetSolidsContent()
		{
			return (100 - this.WaterContent - this.OilContent);
		}
		/// <returns>Brine Vol %</returns>
		public object GetBrineVolP()
		{
			// Brine volume is larger than the retort water volume, because the dissolved salt adds
			// volume. It comes from the capped MF_NaCl and MF_CaCl2 values.
			return (CalcLibrary.SolidsAnalysis.NewCalculations_OBM.BrineVolP(this.MF_NaCl, this.MF_CaCl2, this.WaterContent));
		}
		/// <returns>BrineSG</returns>
		public object GetBrineSG()
		{
			// Follows the same SG to ppg to kg/m3 path as GetBrineDensity, then divides by 1000 to
			// get back to SG, with no rounding. The PPM getters multiply by this value.
			return (CalcLibrary.SolidsAnalysis.kgm3_to_SpGr(CalcLibrary.Converter.Density.ppg_to_kgm3(CalcLibrary.SolidsAnalysis.NewCalculations_OBM.BrineSpGr(this.MF_NaCl, this.MF_CaCl2) * 8.345)));
		}

		/// <summary>
		/// CaCo3Conc in kg/m3 (0 when unset) becomes lb/bbl. Dividing by 42 gives lb/gal, and
		/// dividing by the CaCO3 density in ppg (8.345 x SG) gives the volume fraction, which is
		/// then scaled to %. Example: 42 ppb at SG 2.7 gives 100 x 1 / 22.53, about 4.44 %. A
		/// CaCO3SG of 0 returns 0 instead of dividing.
		/// </summary>
		public object GetCaCo3VolP()
		{
			double div = 8.345 * this.MudProperties.CaCO3SG;
			double ppb = CalcLibrary.Converter.Density.kgm3_to_ppb(this.CaCo3Conc);

			return div != 0 ? (100.0 * (ppb / 42.0)) / div : 0;
		}

		/// <returns>CaCO3VolP - needed for DSSG Calc</returns>
		public double lCaCo3VolP
		{
			// The ternary's int 0 is converted to double, so GetCaCo3VolP always boxes a double
			// and this unboxing cast holds.
			get { return (double)this.GetCaCo3VolP(); }
		}

		/// <returns>CaCl2 VolP</returns>
		public object GetCaCl2VolP()
		{
			// GetCaCl2Conc uses the same product, passed through ppb_to_kgm3.
			return (0.0009707 * this.WM_Calcium);
		}
		/// <returns>CorrectedSolids VolP</returns>
		public object GetCorrectedSolids()
		{
			// Computes 100 minus oil minus brine volume, floored at 0 by CalcLibrary, with brine
			// volume capped at 100 minus oil.
			return (CalcLibrary.SolidsAnalysis.NewCalculations_OBM.CorrectedSolidsVolP(this.OilContent, this.MF_NaCl, this.MF_CaCl2, this.WaterContent));
		}
		/// <returns>Average SG of Solids</returns>
		public object GetSolidsAvgSG()
		{
			// Taken from the mud-weight balance, with MudWeight in kg/m3 and BOSG as the oil SG.
			// The result is 0 when no corrected solids are left.
			return (CalcLibrary.SolidsAnalysis.NewCalculations_OBM.CorrectedSolidsSG_avgSGOfSolids(this.MF_NaCl, this.MF_CaCl2, this.WaterContent, this.OilContent, this.MudProperties.MudWeight, this.MudProperties.BOSG));
		}

		/// <summary>
		/// Mode 0 splits the corrected solids into low- and high-gravity parts. CalcLibrary throws
		/// if WMSG is not above LGSSG. Mode 1 counts all corrected solids as LGS. Any other mode
		/// returns 0.
		/// </summary>
		public object GetLGSVolP()
		{
			double LGSVolP = 0.0;

			if (this.SolidsAnalysis == 0)
			{
				ObjectValueIsNullException.Check(this.MudProperties, "WMSG");
				LGSVolP = CalcLibrary.SolidsAnalysis.NewCalculations_OBM.LGS_VolP_Weighted(this.MF_NaCl, this.MF_CaCl2, this.WaterContent, this.OilContent, this.MudProperties.MudWeight, this.MudProperties.BOSG, this.MudProperties.LGSSG, this.MudProperties.WMSG.Value);
			}
			else if (this.SolidsAnalysis == 1)
			{
				LGSVolP = CalcLibrary.SolidsAnalysis.NewCalculations_OBM.CorrectedSolidsVolP(this.OilContent, this.MF_NaCl, this.MF_CaCl2, this.WaterContent);
			}

			return (LGSVolP);
		}

		/// <returns>LGS_Conc</returns>
		public object GetLGSConc()
		{
			// Concentration is volume % x 10 x LGSSG. Example: 5 % at SG 2.6 gives 130 kg/m3. The
			// unweighted mode uses the whole corrected-solids volume.
			double lgsConc = 0.0;

			if (this.SolidsAnalysis == 0)
			{
				ObjectValueIsNullException.Check(this.MudProperties, "WMSG");
				lgsConc = CalcLibrary.SolidsAnalysis.NewCalculations_OBM.LGS_Conc_Weighted(this.MF_NaCl, this.MF_CaCl2, this.WaterContent, this.OilContent, this.MudProperties.MudWeight, this.MudProperties.BOSG, this.MudProperties.LGSSG, this.MudProperties.WMSG.Value);
			}
			else if (this.SolidsAnalysis == 1)
			{
				lgsConc = CalcLibrary.SolidsAnalysis.NewCalculations_OBM.LGS_Conc_UWeighted(this.OilContent, this.MF_NaCl, this.MF_CaCl2, this.MudProperties.LGSSG, this.WaterContent );
			}
		
			return (lgsConc);
		}

		/// <returns>HGS_Vol</returns>
		public object GetHGSVolP()
		{
			// Only mode 0 has a high-gravity share, so every other mode returns 0.
			double HGSVolP = 0.0;

			if (this.SolidsAnalysis == 0)
			{
				ObjectValueIsNullException.Check(this.MudProperties, "WMSG");
				HGSVolP = CalcLibrary.SolidsAnalysis.NewCalculations_OBM.HGS_VolP_Weighted(this.MF_NaCl, this.MF_CaCl2, this.WaterContent, this.OilContent, this.MudProperties.MudWeight, this.MudProperties.BOSG, this.MudProperties.LGSSG, this.MudProperties.WMSG.Value);
			}

			return (HGSVolP);
		}

		/// <returns>HGS_Conc</returns>
		public object GetHGSConc()
		{
			// Uses the weighted HGS volume, priced at WMSG instead of LGSSG. Every mode other than
			// 0 returns 0.
			double hgsConc = 0.0;

			if (this.SolidsAnalysis == 0)
			{
				ObjectValueIsNullException.Check(this.MudProperties, "WMSG");
				hgsConc = CalcLibrary.SolidsAnalysis.NewCalculations_OBM.HGS_Conc_Weighted(this.MF_NaCl, this.MF_CaCl2, this.WaterContent, this.OilContent, this.MudProperties.MudWeight, this.MudProperties.BOSG, this.MudProperties.LGSSG, this.MudProperties.WMSG.Value);
			}

			return (hgsConc);
		}

		/// <returns>excess lime conc</returns>
		public object GetExcessLime()
		{
			// CalcLibrary converts 1.295 lb/bbl per mL of alkalinity to kg/m3.
			return (CalcLibrary.SolidsAnalysis.OBM.ExcessLime(this.Alkalinity));
		}
		/// <summary>
		/// Turns whole-mud salinity into salinity per brine volume. Example: 30000 with 25 % brine
		/// gives 120000. With WaterContent 0 the brine fraction is 0, and the double division gives
		/// infinity, or NaN for zero salinity, rather than an exception.
		/// </summary>
		public object GetClBrineConc()
		{
			double BrineVol = 1;
			BrineVol = CalcLibrary.SolidsAnalysis.NewCalculations_OBM.BrineVolP(this.MF_NaCl, this.MF_CaCl2, this.WaterContent) / 100;
			return ((double)this.GetSalinity() / BrineVol);
		}
		public object GetCaCl2Conc()
		{
			return CalcLibrary.Converter.Density.ppb_to_kgm3(0.0009707 * this.WM_Calcium);
		}
		public object GetCaCl2WeightP()
		{
			return (Math.Round(this.MF_CaCl2, 2));
		}
		/// <summary>
		/// Brine SG x weight % gives mass per volume, and CalcLibrary multiplies by 10000. Example:
		/// SG 1.2 and 20 % give 240000, rounded to a whole number.
		/// </summary>
		public object GetCaCl2PPM()
		{
			return (Math.Round(CalcLibrary.SolidsAnalysis.WeightPercent_to_PPM((double)this.GetBrineSG() * this.MF_CaCl2)));
		}
		public object GetNaClWeightP()
		{
			return (Math.Round(this.MF_NaCl, 2));
		}
		public object GetNaClPPM()
		{
			return (Math.Round(CalcLibrary.SolidsAnalysis.WeightPercent_to_PPM((double)this.GetBrineSG() * this.MF_NaCl)));
		}
		public object GetSalinity()
		{
			// Same formula as WM_Chlorides, but rounded and without its SilverNitrate check. An
			// unset SilverNitrate fails on the nullable .Value in the property.
			return (Math.Round((10000 * this.SilverNitrate / this.MudSampleVolume)));
		}
		/// <summary>
		/// A separate route that counts all chloride as CaCl2. The local brineVolP holds the CaCl2
		/// weight % of the water phase returned by CaCl2WaterPhase. The brine density is converted
		/// to ppg and scaled by 0.12 before it is passed as the brine SG.
		/// </summary>
		public double Chlorides
		{
			get
			{
				// A negative water content or silver-nitrate volume returns 0 without calling
				// CalcLibrary.
				if (this.WaterContent >= 0 && this.SilverNitrate >= 0)
				{

					double brineVolP = Math.Round(CalcLibrary.SolidsAnalysis.OBM.CaCl2WaterPhase(this.SilverNitrate, this.WaterContent), 2);
					double brineSpgGrInPPGs = CalcLibrary.Converter.Density.kgm3_to_ppg(CalcLibrary.SolidsAnalysis.OBM.BrineDensity(brineVolP)) * 0.12;
					return (CalcLibrary.SolidsAnalysis.OBM.Salinity(brineVolP, brineSpgGrInPPGs));

				}
				else return 0;
			}
		}
		/// <summary>
		/// Drilld Solids logic
		/// </summary>
		/// <returns></returns>
		public object GetDSolidsVolP()
		{
			// Any mode other than 0, including values above 1, takes the unweighted path. This
			// differs from the LGS and HGS getters, which return 0 for unknown modes.
			if (this.SolidsAnalysis == 0)
			{
				return GetDSolidsVolP_W();
			}
			else
			{
				return GetDSolidsVolP_UW();
			}
		}
		public object GetDSolidsConc()
		{
			if (this.SolidsAnalysis == 0)
			{
				return GetDSolidsConc_W();
			}
			else
			{
				return GetDSolidsConc_UW();
			}
		}
		/// <summary>
		/// The weighted LGS volume less the CaCO3 volume, floored at 0.
		/// </summary>
		public object GetDSolidsVolP_W()
		{
			ObjectValueIsNullException.Check(this.MudProperties, "WMSG");
			return CalcLibrary.SolidsAnalysis.NewCalculations_OBM.DrilledSolidsVolP_Weighted(this.MF_NaCl, this.MF_CaCl2, this.WaterContent, this.lCaCo3VolP, this.OilContent, this.MudProperties.MudWeight, this.MudProperties.BOSG, this.MudProperties.LGSSG, this.MudProperties.WMSG.Value);
		}
		/// <summary>
		/// Needs no WMSG: the corrected solids less the CaCO3 volume, floored at 0.
		/// </summary>
		public object GetDSolidsVolP_UW()
		{
			return CalcLibrary.SolidsAnalysis.NewCalculations_OBM.DrilledSolidsVolP_UnWeighted(this.MF_NaCl, this.MF_CaCl2, this.lCaCo3VolP, this.OilContent, this.WaterContent);
		}
		public object GetDSolidsConc_W()
		{
			ObjectValueIsNullException.Check(this.MudProperties, "WMSG");
			// GetDSSG picks its formula from SolidsAnalysis, not from the caller. The
			// concentration is the drilled-solids volume x 10 x this SG.
			double DsSG = Convert.ToDouble(this.GetDSSG());
			return CalcLibrary.SolidsAnalysis.NewCalculations_OBM.DrilledSolidsConc_Weighted(this.MF_NaCl, this.MF_CaCl2, this.WaterContent, this.lCaCo3VolP, this.OilContent, this.MudProperties.MudWeight, this.MudProperties.BOSG, this.MudProperties.LGSSG, this.MudProperties.WMSG.Value, DsSG);
		}
		public object GetDSolidsConc_UW()
		{
			// GetDSSG checks WMSG in every mode, so this check fails at the same point before any
			// work is done.
			ObjectValueIsNullException.Check(this.MudProperties, "WMSG");
			double DsSG = Convert.ToDouble(this.GetDSSG());
			return CalcLibrary.SolidsAnalysis.NewCalculations_OBM.DrilledSolidsConc_UnWeighted(this.MF_NaCl, this.MF_CaCl2, this.lCaCo3VolP, this.OilContent, DsSG, this.WaterContent);
		}
		/// <returns>%weight CaCl2</returns>
		public double MF_CaCl2
		{
			get
			{
				// Weight % is salt mg/L over salts plus water mg/L, with the water term 10000 x
				// WaterContent. Example: Ca 8000, Cl 30000 and water 20 give CaCl2 22152 and NaCl
				// 23322.5 mg/L, so MF_CaCl2 is 9.02 and MF_NaCl is 9.50. Inside this getter,
				// MF_NaCl and MF_CaCl2 name the locals, not the properties, so there is no
				// recursion.
				double MF_NaCl = 100.0 * this.WM_NaCl_mgpl / (this.WM_CaCl2_mgpl + this.WM_NaCl_mgpl + 10000 * this.WaterContent);
				double MF_CaCl2 = 100.0 * this.WM_CaCl2_mgpl / (this.WM_CaCl2_mgpl + this.WM_NaCl_mgpl + 10000 * this.WaterContent);

				// The cubic gives the NaCl limit for the current CaCl2 %: 26.43 at 0 % and about
				// 9.10 at 20 %. It must stay identical to the copy in MF_NaCl, because the two
				// properties switch together.
				double Sol_Limit_3p = 26.432 - 1.0472 * MF_CaCl2 + 0.00798191 * System.Math.Pow(MF_CaCl2, 2) + 0.0000522380 * System.Math.Pow(MF_CaCl2, 3);

				if (MF_NaCl > Sol_Limit_3p)
				{
					// Only when NaCl exceeds the limit is CaCl2 recalculated from TCCl, which is
					// 100 x calcium / WaterContent. A WaterContent of 0 makes TCCl infinite.
					double TCCl = 100 * WM_Calcium / WaterContent;
					MF_CaCl2 = -0.2134 + 0.00022567 * TCCl - 0.00000000024708 * System.Math.Pow(TCCl, 2);
				}

				return MF_CaCl2;
			}
		}
		/// <returns>%weight NaCl</returns>
		public double MF_NaCl
		{
			get
			{
				double MF_NaCl = 100.0 * this.WM_NaCl_mgpl / (this.WM_CaCl2_mgpl + this.WM_NaCl_mgpl + 10000 * this.WaterContent);
				double MF_CaCl2 = 100.0 * this.WM_CaCl2_mgpl / (this.WM_CaCl2_mgpl + this.WM_NaCl_mgpl + 10000 * this.WaterContent);

				double Sol_Limit_3p = 26.432 - 1.0472 * MF_CaCl2 + 0.00798191 * System.Math.Pow(MF_CaCl2, 2) + 0.0000522380 * System.Math.Pow(MF_CaCl2, 3);

				// When NaCl is over the limit it is capped at the limit itself, and at that point
				// MF_CaCl2 uses its TCCl formula.
				if (MF_NaCl > Sol_Limit_3p)
				{
					MF_NaCl = Sol_Limit_3p;
				}
				return MF_NaCl;
			}
		}

		/// <returns>PPM Chloride</returns>
		public double WM_Chlorides
		{
			get
			{
				ObjectValueIsNullException.Check(this, "SilverNitrate");
				// Example: 3 mL of silver nitrate on a 1 mL sample gives 30000 mg/L.
				return 10000 * this.SilverNitrate / this.MudSampleVolume;
			}
		}
		/// <returns>PPM Calcium</returns>
		public double WM_Calcium
		{
			get
			{
				ObjectValueIsNullException.Check(this, "EDTAVolume");
				// Example: 2 mL of EDTA on a 1 mL sample gives 8000 mg/L.
				return 4000 * this.EDTAVolume / this.MudSampleVolume;
			}
		}
		/// <returns>WM_Chlorides_Calcium</returns>
		public double WM_Chlorides_Calcium
		{
			get
			{
				return (1.769 * this.WM_Calcium);
			}
		}
		/// <returns>NaCl_Chlorides</returns>
		public double NaCl_Chlorides
		{
			get
			{
				// This goes negative when the calcium share is larger than the total chlorides.
				// The NaCl weight % then turns negative, and CalcLibrary's oil-mud brine clamps it
				// to 0.
				return (this.WM_Chlorides - this.WM_Chlorides_Calcium);
			}
		}
		/// <returns>M CaCl2 or WM_CaCl2_mgpl</returns>
		public double WM_CaCl2_mgpl
		{
			get
			{
				return (2.769 * this.WM_Calcium);
			}
		}
		/// <returns>NaCl WM_NaCl_mgpl</returns>
		public double WM_NaCl_mgpl
		{
			get
			{
				return (1.648 * this.NaCl_Chlorides);
			}
		}

		/// <summary>
		/// Alkalinity, EDTAVolume and SilverNitrate read the nullable with .Value, so reading an
		/// unset value throws InvalidOperationException.
		/// </summary>
		public double Alkalinity
		{
			get
			{
				return this.GetDouble("Alkalinity", true).Value;
			}
			set
			{
				this.SetValue("Alkalinity", value, true);
			}
		}
		public double EDTAVolume
		{
			get
			{
				return this.GetDouble("EDTAVolume", true).Value;
			}
			set
			{
				this.SetValue("EDTAVolume", value, true);
			}
		}
		public double SilverNitrate
		{
			get
			{
				return this.GetDouble("SilverNitrate", true).Value;
			}
			set
			{
				this.SetValue("SilverNitrate", value, true);
			}
		}
		/// <summary>
		/// This is the stored value, separate from the one GetLGSVolP computes.
		/// </summary>
		public double? LGSVolP
		{
			get
			{
				return this.GetDouble("LGSVolP", true);
			}
		}
		/// <summary>
		/// GetCaCo3VolP reads MudProperties.CaCO3SG, not this value.
		/// </summary>
		public double? CaCO3SG
		{
			get
			{
				return this.GetDouble("CaCO3SG", true);
			}
		}
		public byte SolidsAnalysis
		{
			get
			{
				return this.GetByte("SolidsAnalysis", false).Value;
			}
			set
			{
				this.SetValue("SolidsAnalysis", value);
			}
		}
		/// <summary>
		/// When unset this returns 0, which makes the CaCO3 volume 0 in every drilled-solids
		/// formula.
		/// </summary>
		public double CaCo3Conc
		{
			get
			{
				double? dValue = this.GetDouble("CaCo3Conc", true);
				if (dValue.HasValue)
				{
					return dValue.Value;
				}
				else
				{
					return 0;
				}
			}
			set
			{
				this.SetValue("CaCo3Conc", value);
			}
		}
		/// <summary>
		/// Defaults to 1 when unset. A stored 0 makes every titration value infinite or NaN.
		/// </summary>
		public double MudSampleVolume
		{
			get
			{
				double? dValue = this.GetDouble("MudSampleVolume", true);
				if (dValue.HasValue)
				{
					return dValue.Value;
				}
				else
				{
					return 1;
				}
			}
			set
			{
				this.SetValue("MudSampleVolume", value);
			}
		}

		public SolidsAnalysisOBM(DMObjectList aList): base (aList)
		{

		}
	}

	/// <summary>
	/// The water-based variant stores only the salt type, BentoniteDet and the CaCO3 concentration
	/// itself. Chlorides and CEC values come from Owner, and retort and SG values from Owner.Owner.
	/// If the parent is not an MPWaterBase, Owner is null and every getter throws
	/// NullReferenceException.
	/// </summary>
	[RealisationOf("SolidsAnalysisWBM")]
	public class SolidsAnalysisWBMT : Kernel.Data.DMObject
	{
		public SolidsAnalysisWBMT(Kernel.Data.DMObjectList aList)
			: base(aList)
		{
		}
		public object GetDSSG()
		{
			ObjectValueIsNullException.Check(this.Owner, "Chlorides");
			ObjectValueIsNullException.Check(this.Owner, "CECMud");
			ObjectValueIsNullException.Check(this.Owner, "CECShale");
			ObjectValueIsNullException.Check(this.Owner.Owner, "WMSG");
			// LGS less bentonite and CaCO3, taken as a mass over the remaining volume. It returns
			// 0 when that volume is 1e-9 or less, and CalcLibrary throws when sBentoniteCEC is
			// zero or less.
			return (CalcLibrary.SolidsAnalysis.NewCalculations.DrilledSolidsSG_Weighted(this.lCaCo3VolP, this.Owner.Owner.OilContent, this.Get_SaltType(), Owner.sChlorides.Value, this.Owner.Owner.WaterContent, this.Owner.sCECMud.Value, this.Owner.sBentoniteCEC, this.Owner.sCECShale.Value, this.Owner.Owner.BentoniteSG, this.Owner.Owner.MudWeight, this.Owner.Owner.BOSG, this.Owner.Owner.CaCO3SG, this.Owner.Owner.WMSG.Value, this.Owner.Owner.LGSSG));
		}

		public object GetSaltWaterVolP()
		{
			ObjectValueIsNullException.Check(this.Owner, "Chlorides");
			// Water volume % of the brine, not of the mud, computed as 100 x brine SG x (1 - salt
			// fraction).
			return (CalcLibrary.SolidsAnalysis.NewCalculations.WaterInBrine((CalcLibrary.SolidsAnalysis.NewCalculations.SaltType)this.Get_SaltType(), Owner.sChlorides.Value));
		}
		public object GetCorrectedSolids()
		{
			ObjectValueIsNullException.Check(this.Owner, "Chlorides");
			return (CalcLibrary.SolidsAnalysis.NewCalculations.CorrectedSolidsVolP(this.Owner.Owner.OilContent, (CalcLibrary.SolidsAnalysis.NewCalculations.SaltType)this.Get_SaltType(), Owner.sChlorides.Value, this.Owner.Owner.WaterContent));
		}
		public object GetSaltWaterSG()
		{
			ObjectValueIsNullException.Check(this.Owner, "Chlorides");
			return (CalcLibrary.SolidsAnalysis.kgm3_to_SpGr(CalcLibrary.Converter.Density.ppg_to_kgm3(CalcLibrary.SolidsAnalysis.NewCalculations.BrineSpGr((CalcLibrary.SolidsAnalysis.NewCalculations.SaltType)this.Get_SaltType(), Owner.sChlorides.Value) * 8.345)));
		}
		public object GetSolidsAvgSG()
		{
			ObjectValueIsNullException.Check(this.Owner, "Chlorides");
			return (CalcLibrary.SolidsAnalysis.NewCalculations.CorrectedSolidsSG_avgSGOfSolids((CalcLibrary.SolidsAnalysis.NewCalculations.SaltType)this.Get_SaltType(), this.Owner.Owner.OilContent, this.Owner.Owner.MudWeight, Owner.sChlorides.Value, this.Owner.Owner.BOSG, this.Owner.Owner.WaterContent));
		}
		/// <summary>
		/// This class has no mode byte, so LGS, HGS and drilled solids always use the weighted
		/// formulas and need WMSG.
		/// </summary>
		public object GetLGSVolP()
		{
			ObjectValueIsNullException.Check(this.Owner, "Chlorides");
			ObjectValueIsNullException.Check(this.Owner.Owner, "WMSG");
			return (CalcLibrary.SolidsAnalysis.NewCalculations.LGS_VolP_Weighted((CalcLibrary.SolidsAnalysis.NewCalculations.SaltType)this.Get_SaltType(), this.Owner.Owner.OilContent, this.Owner.Owner.MudWeight, Owner.sChlorides.Value, this.Owner.Owner.BOSG, this.Owner.Owner.LGSSG, this.Owner.Owner.WMSG.Value, this.Owner.Owner.WaterContent));
		}
		public object GetLGSConc()
		{
			ObjectValueIsNullException.Check(this.Owner, "Chlorides");
			ObjectValueIsNullException.Check(this.Owner.Owner, "WMSG");
			return (CalcLibrary.SolidsAnalysis.NewCalculations.LGS_Conc_Weighted((CalcLibrary.SolidsAnalysis.NewCalculations.SaltType)this.Get_SaltType(), this.Owner.Owner.OilContent, this.Owner.Owner.MudWeight, Owner.sChlorides.Value, this.Owner.Owner.BOSG, this.Owner.Owner.LGSSG, this.Owner.Owner.WMSG.Value, this.Owner.Owner.WaterContent));
		}
		public object GetHGSVolP()
		{
			ObjectValueIsNullException.Check(this.Owner, "Chlorides");
			ObjectValueIsNullException.Check(this.Owner.Owner, "WMSG");
			return (CalcLibrary.SolidsAnalysis.NewCalculations.HGS_VolP_Weighted((CalcLibrary.SolidsAnalysis.NewCalculations.SaltType)this.Get_SaltType(), this.Owner.Owner.OilContent, this.Owner.Owner.MudWeight, Owner.sChlorides.Value, this.Owner.Owner.BOSG, this.Owner.Owner.LGSSG, this.Owner.Owner.WMSG.Value, this.Owner.Owner.WaterContent));
		}

		public object GetHGSConc()
		{
			ObjectValueIsNullException.Check(this.Owner, "Chlorides");
			ObjectValueIsNullException.Check(this.Owner.Owner, "WMSG");
			return (CalcLibrary.SolidsAnalysis.NewCalculations.HGS_Conc_Weighted((CalcLibrary.SolidsAnalysis.NewCalculations.SaltType)this.Get_SaltType(), this.Owner.Owner.OilContent, this.Owner.Owner.MudWeight, Owner.sChlorides.Value, this.Owner.Owner.BOSG, this.Owner.Owner.LGSSG, this.Owner.Owner.WMSG.Value, this.Owner.Owner.WaterContent));
		}
		public object GetBentoniteVolP()
		{
			ObjectValueIsNullException.Check(this.Owner, "CECMud");
			ObjectValueIsNullException.Check(this.Owner, "CECShale");
			// Concentration is 1000 x (CECMud - CECShale) / BentoniteCEC, floored at 0, and volume
			// is concentration / (10 x SG). Example: 20, 5 and 70 give 214 kg/m3, which is 8.24 %
			// at SG 2.6.
			return (CalcLibrary.SolidsAnalysis.NewCalculations.BentoniteVolP(this.Owner.sCECMud.Value, this.Owner.sBentoniteCEC, this.Owner.sCECShale.Value, this.Owner.Owner.BentoniteSG));
		}
		public object GetBentoniteConc()
		{
			ObjectValueIsNullException.Check(this.Owner, "CECMud");
			ObjectValueIsNullException.Check(this.Owner, "CECShale");
			return (CalcLibrary.SolidsAnalysis.NewCalculations.BentoniteConc(this.Owner.sCECMud.Value, this.Owner.sBentoniteCEC, this.Owner.sCECShale.Value, this.Owner.Owner.BentoniteSG));
		}

		/// <returns>Drilled Solid VolP</returns>
		public object GetDSolidsVolP()
		{
			ObjectValueIsNullException.Check(this.Owner, "Chlorides");
			ObjectValueIsNullException.Check(this.Owner, "CECMud");
			ObjectValueIsNullException.Check(this.Owner, "CECShale");
			ObjectValueIsNullException.Check(this.Owner.Owner, "WMSG");
			return (CalcLibrary.SolidsAnalysis.NewCalculations.DrilledSolidsVolP_Weighted(this.lCaCo3VolP, this.Owner.Owner.OilContent, this.Get_SaltType(), Owner.sChlorides.Value, this.Owner.Owner.WaterContent, this.Owner.sCECMud.Value, this.Owner.sBentoniteCEC, this.Owner.sCECShale.Value, this.Owner.Owner.BentoniteSG, this.Owner.Owner.MudWeight, this.Owner.Owner.BOSG, this.Owner.Owner.LGSSG, this.Owner.Owner.WMSG.Value));
		}
		public object GetDSolidsConc()
		{
			ObjectValueIsNullException.Check(this.Owner, "Chlorides");
			ObjectValueIsNullException.Check(this.Owner, "CECMud");
			ObjectValueIsNullException.Check(this.Owner, "CECShale");
			ObjectValueIsNullException.Check(this.Owner.Owner, "WMSG");
			// Unlike the oil-mud class, this uses the DSSG stored on Owner.Owner rather than
			// GetDSSG.
			ObjectValueIsNullException.Check(this.Owner.Owner, "DSSG");
			return (CalcLibrary.SolidsAnalysis.NewCalculations.DrilledSolidsConc_Weighted(this.lCaCo3VolP, this.Owner.Owner.OilContent, this.Get_SaltType(), Owner.sChlorides.Value, this.Owner.Owner.WaterContent, this.Owner.sCECMud.Value, this.Owner.sBentoniteCEC, this.Owner.sCECShale.Value, this.Owner.Owner.BentoniteSG, this.Owner.Owner.MudWeight, this.Owner.Owner.BOSG, this.Owner.Owner.LGSSG, this.Owner.Owner.WMSG.Value, this.Owner.Owner.DSSG.Value));
		}

		/// <summary>
		/// The byte is cast to CalcLibrary's SaltType (0 NaCl, 1 CaCl2, 2 KCl). CalcLibrary's salt
		/// lookup falls back to NaCl data for any other value.
		/// </summary>
		public byte SaltType
		{
			get
			{
				return this.GetByte("SaltType", false).Value;
			}
			set
			{
				this.SetValue("SaltType", value);
			}
		}
		public byte BentoniteDet
		{
			get
			{
				return this.GetByte("BentoniteDet", true).Value;
			}
			set
			{
				this.SetValue("BentoniteDet", value);
			}
		}
		public double? LGSVolP
		{
			get
			{
				return this.GetDouble("LGSVolP", true);
				
			}
		}

		public double? CorrectedSolids
		{
			get { return this.GetDouble("CorrectedSolids", true); }
		}

		/// <returns>CaCO3VolP</returns>
		public object GetCaCo3VolP()
		{
			// Same formula as the oil-mud version, with CaCO3SG taken from Owner.Owner.
			double div = 8.345 * this.Owner.Owner.CaCO3SG;
			double ppb = CalcLibrary.Converter.Density.kgm3_to_ppb(this.CaCo3Conc);

			return div != 0 ? (100.0 * (ppb / 42.0)) / div : 0;
		}

		/// <returns>CaCO3VolP - needed for Drilled Solids vol calc</returns>
		public double lCaCo3VolP
		{
			get { return (double)this.GetCaCo3VolP(); }
		}
		public double CaCo3Conc
		{
			get
			{
				double? dValue = this.GetDouble("CaCo3Conc", true);
				if (dValue.HasValue)
				{
					return dValue.Value;
				}
				else
				{
					return 0;
				}
			}
			set
			{
				this.SetValue("CaCo3Conc", value);
			}
		}

		/// <summary>
		/// Hides the base Owner with a typed cast. The as operator yields null for any other parent
		/// type.
		/// </summary>
		public MPWaterBase Owner
		{
			get
			{
				return base.Owner as MPWaterBase;
			}
		}

		public CalcLibrary.SolidsAnalysis.NewCalculations.SaltType Get_SaltType()
		{
			return (CalcLibrary.SolidsAnalysis.NewCalculations.SaltType)this.SaltType;
		}

	}

	/// <summary>
	/// Formate mud: the filtrate SG and the formate system fix the brine. Mud volumes then chain
	/// from the LGS-corrected volume: brine is 100 - LGS, water is brine x filtrate water % / 100,
	/// salt is the rest, and total solids is LGS + salt.
	/// </summary>
	[RealisationOf("SolidsAnalysisFMW")]
	public class SolidsAnalysisFMW : Kernel.Data.DMObject
	{
		public SolidsAnalysisFMW(DMObjectList aList): base (aList)
		{

		}
		public object GetFiltrateWaterVolP()
		{
			// FormateSystem 0, 1 and 2 select sodium, potassium and caesium data, and any other
			// byte falls back to sodium. The salt fraction comes from inverting the SG fit and is
			// capped at saturation.
			return CalcLibrary.SolidsAnalysis.FormateMud.WaterContent((CalcLibrary.SolidsAnalysis.FormateMud.WeightedSystem)this.FormateSystem, this.FiltrateSG);
		}
		public object GetFiltrateSaltVolP()
		{
			return CalcLibrary.SolidsAnalysis.FormateMud.SaltContent((double)this.GetFiltrateWaterVolP());
		}
		public object GetFiltrateSaltWeightP()
		{
			return CalcLibrary.SolidsAnalysis.FormateMud.SaltWeightPercent((CalcLibrary.SolidsAnalysis.FormateMud.WeightedSystem)this.FormateSystem, this.FiltrateSG);
		}
		public object GetFiltrateSaltConc()
		{
			// Formate salt in kg per m3 of filtrate: fraction x SG x 1000.
			return CalcLibrary.SolidsAnalysis.FormateMud.SaltConcentration((CalcLibrary.SolidsAnalysis.FormateMud.WeightedSystem)this.FormateSystem, this.FiltrateSG);
		}
		public object GetLGSCorrected()
		{
			ObjectValueIsNullException.Check(this.Owner.Owner, "DSSG");
			// Computes 100 x (MudWeight/1000 - FiltrateSG) / (DSSG - FiltrateSG), clamped to
			// 0..100, and throws if DSSG is not above FiltrateSG. Example: 1500, 1.3 and 2.6 give
			// 15.38 %. Brine is then 84.62, water 67.69 at 80 % filtrate water, salt 16.92 and
			// total solids 32.31.
			return CalcLibrary.SolidsAnalysis.FormateMud.LGSCorrectedVolume(this.Owner.Owner.MudWeight, this.FiltrateSG, this.Owner.Owner.DSSG.Value);
		}
		public object GetLGSConc()
		{
			ObjectValueIsNullException.Check(this.Owner.Owner, "DSSG");
			return CalcLibrary.SolidsAnalysis.FormateMud.LGSConcentration((double)this.GetLGSCorrected(), this.Owner.Owner.DSSG.Value);
		}
		public object GetBrineVolP()
		{
			return CalcLibrary.SolidsAnalysis.FormateMud.BrineContentInMud((double)this.GetLGSCorrected());
		}
		public object GetWaterVolP()
		{
			return CalcLibrary.SolidsAnalysis.FormateMud.WaterContentInMud((double)this.GetBrineVolP(), (double)this.GetFiltrateWaterVolP());
		}
		public object GetSaltVolP()
		{
			// The other-volume argument is 0, because no oil volume is taken into account for this
			// mud.
			return CalcLibrary.SolidsAnalysis.FormateMud.SaltContentInMud((double)this.GetLGSCorrected(), (double)this.GetWaterVolP(), 0.0);
		}
		public object GetTotalSolids()
		{
			return CalcLibrary.SolidsAnalysis.FormateMud.TotalSolidsContent((double)this.GetLGSCorrected(), (double)this.GetSaltVolP());
		}

		/// <summary>
		/// Reading an unset FiltrateSG throws at .Value, and every formate getter depends on it.
		/// </summary>
		public double FiltrateSG
		{
			get
			{
				return this.GetDouble("FiltrateSG", true).Value;
			}
			set
			{
				this.SetValue("FiltrateSG", value, true);
			}
		}
		public byte FormateSystem
		{
			get
			{
				return this.GetByte("FormateSystem", false).Value;
			}
			set
			{
				this.SetValue("FormateSystem", value);
			}
		}
		public double WaterDensity
		{
			get
			{
				return this.GetDouble("WaterDensity", true).Value;
			}
			set
			{
				this.SetValue("WaterDensity", value, true);
			}
		}
		/// <summary>
		/// This is the stored value, separate from the one GetLGSCorrected computes.
		/// </summary>
		public double? LGSCorrected
		{
			get
			{
				return this.GetDouble("LGSCorrected", true);
			}
		}

		public MPWaterBase Owner
		{
			get
			{
				return base.Owner as MPWaterBase;
			}

		}


	}

}//end of namespace
