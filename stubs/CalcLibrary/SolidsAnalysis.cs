// Part of the small working replacement of the missing CalcLibrary engineering library
// (stand-in, written from its callers in src/).
// Retort-based solids analysis (API RP 13B style). The retort gives oil and water volume %;
// the water holds dissolved salt, so the brine volume is the water volume times
// 1 / (SG_brine . (1 - w)) with w the salt mass fraction. What is left is the suspended
// (corrected) solids volume Vs, whose average SG follows from the mud weight balance
// 100.SG_mud = Vb.SG_brine + Vo.SG_oil + Vs.SG_solids. With a weighting material (SG wmsg) the
// solids split into low- and high-gravity parts: LGS = Vs.(wmsg - SG_solids)/(wmsg - lgssg).
// Bentonite comes from the methylene-blue test, drilled solids = LGS - bentonite - CaCO3.
// Units: volumes in % of mud (or of brine where stated), concentrations kg/m3 (vol% x 10 x SG),
// chlorides mg/L of filtrate, mud weight kg/m3, all other densities as SG (water = 1),
// salt mass fractions in weight % where the callers pass them so.
// Brine densities: quadratic fits SG = 1 + a.w + b.w2 to handbook data at 20 degC for NaCl,
// CaCl2, KCl and (approximate) sodium, potassium and caesium formate.
using System;

namespace CalcLibrary
{
	public static class SolidsAnalysis
	{
		/// <summary>Oil share of the liquid phase, %.</summary>
		public static double OilRatio(double oilContent, double waterContent)
		{
			return 100 * oilContent / Liquid(oilContent, waterContent);
		}

		/// <summary>Water share of the liquid phase, %.</summary>
		public static double WaterRatio(double oilContent, double waterContent)
		{
			return 100 * waterContent / Liquid(oilContent, waterContent);
		}

		static double Liquid(double oil, double water)
		{
			if (oil + water <= 0)
				throw new ArgumentException("Oil and water content are both zero.");
			return oil + water;
		}

		/// <summary>Density in kg/m3 to specific gravity (water = 1000 kg/m3).</summary>
		public static double kgm3_to_SpGr(double value) { return value / 1000; }

		/// <summary>Weight % to parts per million (1 % = 10000 ppm).</summary>
		public static double WeightPercent_to_PPM(double value) { return value * 10000; }

		/// <summary>Salt data: brine SG fit coefficients, salt per chloride mass ratio, saturation mass fraction.</summary>
		sealed class Salt
		{
			public readonly double A, B, PerChloride, Saturation;
			public Salt(double a, double b, double perChloride, double saturation) { A = a; B = b; PerChloride = perChloride; Saturation = saturation; }
			public static readonly Salt NaCl = new Salt(0.7025, 0.235, 58.443 / 35.453, 0.264);
			public static readonly Salt CaCl2 = new Salt(0.8005, 0.4875, 110.98 / 70.906, 0.427);
			public static readonly Salt KCl = new Salt(0.619, 0.27, 74.551 / 35.453, 0.256);
			public static readonly Salt NaFormate = new Salt(0.68, 0.16, 0, 0.47);
			public static readonly Salt KFormate = new Salt(0.52, 0.33, 0, 0.76);
			public static readonly Salt CsFormate = new Salt(0.444, 1.352, 0, 0.83);

			public static Salt Of(NewCalculations.SaltType t)
			{
				return t == NewCalculations.SaltType.CaCl2 ? CaCl2 : t == NewCalculations.SaltType.KCl ? KCl : NaCl;
			}

			public double SG(double w) { return 1 + A * w + B * w * w; }

			/// <summary>Mass fraction for a brine SG (inverse of the fit), within 0..saturation.</summary>
			public double FractionFromSG(double sg)
			{
				double w = (-A + Math.Sqrt(A * A + 4 * B * Math.Max(0, sg - 1))) / (2 * B);
				return Math.Min(w, Saturation);
			}

			/// <summary>Mass fraction from chlorides in mg/L of brine: salt mg/L = ratio . Cl = w . SG . 1e6.</summary>
			public double FractionFromChlorides(double chlorides)
			{
				double w = 0;
				for (int i = 0; i < 50; i++)
					w = Math.Min(Saturation, PerChloride * Math.Max(0, chlorides) / (SG(w) * 1e6));
				return w;
			}
		}

		/// <summary>Brine of given SG and total salt mass fraction in a mud of given retort and weight.</summary>
		struct Mud
		{
			public double BrineSG, BrineVolP, Solids, SolidsSG;

			public Mud(double brineSG, double w, double oil, double water, double mudWeight = 0, double oilSG = 0)
			{
				BrineSG = brineSG;
				BrineVolP = Math.Min(100 - oil, water / (brineSG * (1 - w)));
				Solids = Math.Max(0, 100 - oil - BrineVolP);
				SolidsSG = Solids > 0 ? (mudWeight / 10 - BrineVolP * brineSG - oil * oilSG) / Solids : 0;
			}

			/// <summary>Low-gravity solids vol % when the solids are LGS (lgssg) plus weighting material (wmsg).</summary>
			public double LGS(double lgssg, double wmsg)
			{
				if (wmsg <= lgssg)
					throw new ArgumentException("The weighting material SG must be greater than the LGS SG.");
				return Math.Max(0, Math.Min(Solids, Solids * (wmsg - SolidsSG) / (wmsg - lgssg)));
			}

			public double HGS(double lgssg, double wmsg) { return Solids - LGS(lgssg, wmsg); }
		}

		static Mud Wbm(NewCalculations.SaltType t, double chlorides, double oil, double water, double mudWeight = 0, double oilSG = 0)
		{
			Salt s = Salt.Of(t);
			double w = s.FractionFromChlorides(chlorides);
			return new Mud(s.SG(w), w, oil, water, mudWeight, oilSG);
		}

		static Mud Obm(double mfNaCl, double mfCaCl2, double oil, double water, double mudWeight = 0, double oilSG = 0)
		{
			double wn = Math.Max(0, mfNaCl) / 100, wc = Math.Max(0, mfCaCl2) / 100, w = Math.Min(0.6, wn + wc);
			double sg = 1 + Salt.NaCl.A * wn + Salt.CaCl2.A * wc + (Salt.NaCl.B * wn + Salt.CaCl2.B * wc) * w;
			return new Mud(sg, w, oil, water, mudWeight, oilSG);
		}

		/// <summary>Concentration kg/m3 of a vol % of material with the given SG.</summary>
		static double Conc(double volP, double sg) { return volP * 10 * sg; }

		/// <summary>SG of what is left of solids of volume v and SG sg after removing bentonite and CaCO3.</summary>
		static double RemainderSG(double v, double sg, double bentVolP, double bentSG, double caco3VolP, double caco3SG)
		{
			double rest = v - bentVolP - caco3VolP;
			return rest > 1e-9 ? (v * sg - bentVolP * bentSG - caco3VolP * caco3SG) / rest : 0;
		}

		/// <summary>Water-based muds, brine from chlorides of a single salt.</summary>
		public static class NewCalculations
		{
			public enum SaltType : byte { NaCl = 0, CaCl2 = 1, KCl = 2 }

			/// <summary>Brine SG from chlorides (mg/L).</summary>
			public static double BrineSpGr(SaltType saltType, double chlorides) { return Wbm(saltType, chlorides, 0, 0).BrineSG; }

			/// <summary>Water volume % of the brine.</summary>
			public static double WaterInBrine(SaltType saltType, double chlorides)
			{
				Salt s = Salt.Of(saltType);
				double w = s.FractionFromChlorides(chlorides);
				return 100 * s.SG(w) * (1 - w);
			}

			/// <summary>Dissolved-salt volume % of the brine.</summary>
			public static double SaltInBrine(SaltType saltType, double chlorides) { return 100 - WaterInBrine(saltType, chlorides); }

			/// <summary>Brine volume % of the mud.</summary>
			public static double BrineVolP(SaltType saltType, double chlorides, double waterContent) { return Wbm(saltType, chlorides, 0, waterContent).BrineVolP; }

			/// <summary>Suspended (salt-corrected) solids volume % of the mud.</summary>
			public static double CorrectedSolidsVolP(double oilContent, SaltType saltType, double chlorides, double waterContent)
			{
				return Wbm(saltType, chlorides, oilContent, waterContent).Solids;
			}

			/// <summary>Average SG of the suspended solids.</summary>
			public static double CorrectedSolidsSG_avgSGOfSolids(SaltType saltType, double oilContent, double mudWeight, double chlorides, double bosg, double waterContent)
			{
				return Wbm(saltType, chlorides, oilContent, waterContent, mudWeight, bosg).SolidsSG;
			}

			public static double LGS_VolP_Weighted(SaltType saltType, double oilContent, double mudWeight, double chlorides, double bosg, double lgssg, double wmsg, double waterContent)
			{
				return Wbm(saltType, chlorides, oilContent, waterContent, mudWeight, bosg).LGS(lgssg, wmsg);
			}

			public static double LGS_Conc_Weighted(SaltType saltType, double oilContent, double mudWeight, double chlorides, double bosg, double lgssg, double wmsg, double waterContent)
			{
				return Conc(LGS_VolP_Weighted(saltType, oilContent, mudWeight, chlorides, bosg, lgssg, wmsg, waterContent), lgssg);
			}

			public static double LGS_Conc_UWeighted(double oilContent, SaltType saltType, double chlorides, double waterContent, double lgssg)
			{
				return Conc(CorrectedSolidsVolP(oilContent, saltType, chlorides, waterContent), lgssg);
			}

			public static double HGS_VolP_Weighted(SaltType saltType, double oilContent, double mudWeight, double chlorides, double bosg, double lgssg, double wmsg, double waterContent)
			{
				return Wbm(saltType, chlorides, oilContent, waterContent, mudWeight, bosg).HGS(lgssg, wmsg);
			}

			public static double HGS_Conc_Weighted(SaltType saltType, double oilContent, double mudWeight, double chlorides, double bosg, double lgssg, double wmsg, double waterContent)
			{
				return Conc(HGS_VolP_Weighted(saltType, oilContent, mudWeight, chlorides, bosg, lgssg, wmsg, waterContent), wmsg);
			}

			/// <summary>
			/// Bentonite kg/m3 from the methylene-blue test: (MBT of the mud - MBT share of the drilled
			/// shale) / CEC of the bentonite. cecMud and cecShale per 100 mL of mud, bentoniteCEC per
			/// 100 g (same meq unit scale), so the ratio is g/mL.
			/// </summary>
			public static double BentoniteConc(double cecMud, double bentoniteCEC, double cecShale, double bentoniteSG)
			{
				if (bentoniteCEC <= 0)
					throw new ArgumentException("The bentonite CEC must be greater than zero.");
				return Math.Max(0, 1000 * (cecMud - cecShale) / bentoniteCEC);
			}

			public static double BentoniteVolP(double cecMud, double bentoniteCEC, double cecShale, double bentoniteSG)
			{
				return BentoniteConc(cecMud, bentoniteCEC, cecShale, bentoniteSG) / (10 * bentoniteSG);
			}

			public static double DrilledSolidsVolP_Weighted(double caCo3VolP, double oilContent, SaltType saltType, double chlorides, double waterContent, double cecMud, double bentoniteCEC, double cecShale, double bentoniteSG, double mudWeight, double bosg, double lgssg, double wmsg)
			{
				double lgs = LGS_VolP_Weighted(saltType, oilContent, mudWeight, chlorides, bosg, lgssg, wmsg, waterContent);
				return Math.Max(0, lgs - BentoniteVolP(cecMud, bentoniteCEC, cecShale, bentoniteSG) - caCo3VolP);
			}

			public static double DrilledSolidsVolP_UnWeighted(double caCo3VolP, double oilContent, SaltType saltType, double chlorides, double waterContent, double cecMud, double bentoniteCEC, double cecShale, double bentoniteSG)
			{
				double solids = CorrectedSolidsVolP(oilContent, saltType, chlorides, waterContent);
				return Math.Max(0, solids - BentoniteVolP(cecMud, bentoniteCEC, cecShale, bentoniteSG) - caCo3VolP);
			}

			public static double DrilledSolidsConc_Weighted(double caCo3VolP, double oilContent, SaltType saltType, double chlorides, double waterContent, double cecMud, double bentoniteCEC, double cecShale, double bentoniteSG, double mudWeight, double bosg, double lgssg, double wmsg, double dssg)
			{
				return Conc(DrilledSolidsVolP_Weighted(caCo3VolP, oilContent, saltType, chlorides, waterContent, cecMud, bentoniteCEC, cecShale, bentoniteSG, mudWeight, bosg, lgssg, wmsg), dssg);
			}

			public static double DrilledSolidsConc_UnWeighted(double caCo3VolP, double oilContent, SaltType saltType, double chlorides, double waterContent, double cecMud, double bentoniteCEC, double cecShale, double bentoniteSG, double dssg)
			{
				return Conc(DrilledSolidsVolP_UnWeighted(caCo3VolP, oilContent, saltType, chlorides, waterContent, cecMud, bentoniteCEC, cecShale, bentoniteSG), dssg);
			}

			/// <summary>SG of the drilled solids: the LGS mass less bentonite and CaCO3 over their remaining volume.</summary>
			public static double DrilledSolidsSG_Weighted(double caCo3VolP, double oilContent, SaltType saltType, double chlorides, double waterContent, double cecMud, double bentoniteCEC, double cecShale, double bentoniteSG, double mudWeight, double bosg, double caCO3SG, double wmsg, double lgssg)
			{
				double lgs = LGS_VolP_Weighted(saltType, oilContent, mudWeight, chlorides, bosg, lgssg, wmsg, waterContent);
				return RemainderSG(lgs, lgssg, BentoniteVolP(cecMud, bentoniteCEC, cecShale, bentoniteSG), bentoniteSG, caCo3VolP, caCO3SG);
			}

			/// <summary>SG of the drilled solids: all suspended solids less bentonite and CaCO3.</summary>
			public static double DrilledSolidsSG_UnWeighted(double caCo3VolP, double oilContent, SaltType saltType, double chlorides, double waterContent, double cecMud, double bentoniteCEC, double cecShale, double bentoniteSG, double mudWeight, double bosg, double caCO3SG)
			{
				Mud m = Wbm(saltType, chlorides, oilContent, waterContent, mudWeight, bosg);
				return RemainderSG(m.Solids, m.SolidsSG, BentoniteVolP(cecMud, bentoniteCEC, cecShale, bentoniteSG), bentoniteSG, caCo3VolP, caCO3SG);
			}
		}

		/// <summary>Oil-based muds: brine given by NaCl and CaCl2 weight % of the water phase.</summary>
		public static class NewCalculations_OBM
		{
			public static double BrineSpGr(double mF_NaCl, double mF_CaCl2) { return Obm(mF_NaCl, mF_CaCl2, 0, 0).BrineSG; }

			public static double BrineVolP(double mF_NaCl, double mF_CaCl2, double waterContent) { return Obm(mF_NaCl, mF_CaCl2, 0, waterContent).BrineVolP; }

			public static double CorrectedSolidsVolP(double oilContent, double mF_NaCl, double mF_CaCl2, double waterContent)
			{
				return Obm(mF_NaCl, mF_CaCl2, oilContent, waterContent).Solids;
			}

			public static double CorrectedSolidsSG_avgSGOfSolids(double mF_NaCl, double mF_CaCl2, double waterContent, double oilContent, double mudWeight, double bosg)
			{
				return Obm(mF_NaCl, mF_CaCl2, oilContent, waterContent, mudWeight, bosg).SolidsSG;
			}

			public static double LGS_VolP_Weighted(double mF_NaCl, double mF_CaCl2, double waterContent, double oilContent, double mudWeight, double bosg, double lgssg, double wmsg)
			{
				return Obm(mF_NaCl, mF_CaCl2, oilContent, waterContent, mudWeight, bosg).LGS(lgssg, wmsg);
			}

			public static double LGS_Conc_Weighted(double mF_NaCl, double mF_CaCl2, double waterContent, double oilContent, double mudWeight, double bosg, double lgssg, double wmsg)
			{
				return Conc(LGS_VolP_Weighted(mF_NaCl, mF_CaCl2, waterContent, oilContent, mudWeight, bosg, lgssg, wmsg), lgssg);
			}

			public static double LGS_Conc_UWeighted(double oilContent, double mF_NaCl, double mF_CaCl2, double lgssg, double waterContent)
			{
				return Conc(CorrectedSolidsVolP(oilContent, mF_NaCl, mF_CaCl2, waterContent), lgssg);
			}

			public static double HGS_VolP_Weighted(double mF_NaCl, double mF_CaCl2, double waterContent, double oilContent, double mudWeight, double bosg, double lgssg, double wmsg)
			{
				return Obm(mF_NaCl, mF_CaCl2, oilContent, waterContent, mudWeight, bosg).HGS(lgssg, wmsg);
			}

			public static double HGS_Conc_Weighted(double mF_NaCl, double mF_CaCl2, double waterContent, double oilContent, double mudWeight, double bosg, double lgssg, double wmsg)
			{
				return Conc(HGS_VolP_Weighted(mF_NaCl, mF_CaCl2, waterContent, oilContent, mudWeight, bosg, lgssg, wmsg), wmsg);
			}

			/// <summary>Drilled solids = LGS less CaCO3 (organophilic clay is not separated).</summary>
			public static double DrilledSolidsVolP_Weighted(double mF_NaCl, double mF_CaCl2, double waterContent, double caCo3VolP, double oilContent, double mudWeight, double bosg, double lgssg, double wmsg)
			{
				return Math.Max(0, LGS_VolP_Weighted(mF_NaCl, mF_CaCl2, waterContent, oilContent, mudWeight, bosg, lgssg, wmsg) - caCo3VolP);
			}

			public static double DrilledSolidsVolP_UnWeighted(double mF_NaCl, double mF_CaCl2, double caCo3VolP, double oilContent, double waterContent)
			{
				return Math.Max(0, CorrectedSolidsVolP(oilContent, mF_NaCl, mF_CaCl2, waterContent) - caCo3VolP);
			}

			public static double DrilledSolidsConc_Weighted(double mF_NaCl, double mF_CaCl2, double waterContent, double caCo3VolP, double oilContent, double mudWeight, double bosg, double lgssg, double wmsg, double dsSG)
			{
				return Conc(DrilledSolidsVolP_Weighted(mF_NaCl, mF_CaCl2, waterContent, caCo3VolP, oilContent, mudWeight, bosg, lgssg, wmsg), dsSG);
			}

			public static double DrilledSolidsConc_UnWeighted(double mF_NaCl, double mF_CaCl2, double caCo3VolP, double oilContent, double dsSG, double waterContent)
			{
				return Conc(DrilledSolidsVolP_UnWeighted(mF_NaCl, mF_CaCl2, caCo3VolP, oilContent, waterContent), dsSG);
			}

			public static double DrilledSolidsSG_Weighted(double mF_NaCl, double mF_CaCl2, double caCo3VolP, double oilContent, double waterContent, double mudWeight, double bosg, double caCO3SG, double wmsg, double lgssg)
			{
				double lgs = LGS_VolP_Weighted(mF_NaCl, mF_CaCl2, waterContent, oilContent, mudWeight, bosg, lgssg, wmsg);
				return RemainderSG(lgs, lgssg, 0, 0, caCo3VolP, caCO3SG);
			}

			public static double DrilledSolidsSG_UnWeighted(double mF_NaCl, double mF_CaCl2, double caCo3VolP, double oilContent, double waterContent, double mudWeight, double bosg, double caCO3SG)
			{
				Mud m = Obm(mF_NaCl, mF_CaCl2, oilContent, waterContent, mudWeight, bosg);
				return RemainderSG(m.Solids, m.SolidsSG, 0, 0, caCo3VolP, caCO3SG);
			}
		}

		/// <summary>Oil-based mud titrations (1 mL mud sample, 0.282 N silver nitrate, 0.1 N H2SO4).</summary>
		public static class OBM
		{
			/// <summary>Excess lime, kg/m3, from the whole-mud alkalinity Pom (mL): 1.295 lb/bbl per mL.</summary>
			public static double ExcessLime(double alkalinity) { return Converter.Density.ppb_to_kgm3(1.295 * alkalinity); }

			/// <summary>
			/// CaCl2 weight % of the water phase: whole-mud chlorides 10000 mg/L per mL of silver
			/// nitrate, all as CaCl2, over the water of the retort (water vol % x 10000 mg/L).
			/// </summary>
			public static double CaCl2WaterPhase(double silverNitrate, double waterContent)
			{
				double cacl2 = Salt.CaCl2.PerChloride * 10000 * silverNitrate;
				return cacl2 + waterContent > 0 ? 100 * cacl2 / (cacl2 + 10000 * waterContent) : 0;
			}

			/// <summary>Density in kg/m3 of a CaCl2 brine of the given weight %.</summary>
			public static double BrineDensity(double cacl2WeightP)
			{
				return 1000 * Salt.CaCl2.SG(Math.Min(Salt.CaCl2.Saturation, Math.Max(0, cacl2WeightP) / 100));
			}

			/// <summary>Water-phase salinity, mg of CaCl2 per litre of brine, from weight % and brine SG.</summary>
			public static double Salinity(double cacl2WeightP, double brineSG) { return WeightPercent_to_PPM(cacl2WeightP * brineSG); }
		}

		/// <summary>Water-based muds with a sodium chloride brine.</summary>
		public static class WBM
		{
			/// <summary>Salt-water (brine) volume % of the mud for chlorides in mg/L.</summary>
			public static double SaltWaterContent(double chlorides, double waterContent) { return NewCalculations.BrineVolP(NewCalculations.SaltType.NaCl, chlorides, waterContent); }

			/// <summary>Salt-water SG for chlorides in mg/L.</summary>
			public static double SaltWaterSpGr(double chlorides) { return NewCalculations.BrineSpGr(NewCalculations.SaltType.NaCl, chlorides); }
		}

		/// <summary>Formate muds: the liquid phase is a formate brine identified by the filtrate SG.</summary>
		public static class FormateMud
		{
			/// <summary>Same numbering as NewCalculations.SaltType (one stored byte feeds both).</summary>
			public enum SaltType : byte { NaCl = 0, CaCl2 = 1, KCl = 2 }

			public enum WeightedSystem : byte { SodiumFormate = 0, PotassiumFormate = 1, CesiumFormate = 2 }

			static Salt Of(WeightedSystem s)
			{
				return s == WeightedSystem.CesiumFormate ? Salt.CsFormate : s == WeightedSystem.PotassiumFormate ? Salt.KFormate : Salt.NaFormate;
			}

			/// <summary>Water volume % of the filtrate brine of the given SG.</summary>
			public static double WaterContent(WeightedSystem formateSystem, double filtrateSG)
			{
				double w = Of(formateSystem).FractionFromSG(filtrateSG);
				return 100 * Of(formateSystem).SG(w) * (1 - w);
			}

			/// <summary>Water volume % of a chloride brine with the given salt weight %.</summary>
			public static double WaterContent(SaltType saltType, double saltWeightP)
			{
				Salt s = Salt.Of((NewCalculations.SaltType)saltType);
				double w = Math.Min(s.Saturation, Math.Max(0, saltWeightP) / 100);
				return 100 * s.SG(w) * (1 - w);
			}

			/// <summary>Dissolved-salt volume % of a brine from its water volume %.</summary>
			public static double SaltContent(double waterVolP) { return 100 - waterVolP; }

			public static double SaltWeightPercent(WeightedSystem formateSystem, double filtrateSG)
			{
				return 100 * Of(formateSystem).FractionFromSG(filtrateSG);
			}

			/// <summary>Salt weight % of a chloride brine from chlorides in mg/L.</summary>
			public static double SaltWeightPercent(SaltType saltType, double chlorides)
			{
				return 100 * Salt.Of((NewCalculations.SaltType)saltType).FractionFromChlorides(chlorides);
			}

			/// <summary>Formate salt per volume of filtrate, kg/m3.</summary>
			public static double SaltConcentration(WeightedSystem formateSystem, double filtrateSG)
			{
				return Of(formateSystem).FractionFromSG(filtrateSG) * filtrateSG * 1000;
			}

			/// <summary>LGS vol % of a brine-weighted mud: 100.(SG_mud - SG_filtrate)/(SG_ds - SG_filtrate).</summary>
			public static double LGSCorrectedVolume(double mudWeight, double filtrateSG, double dssg)
			{
				if (dssg <= filtrateSG)
					throw new ArgumentException("The drilled-solids SG must be greater than the filtrate SG.");
				return Math.Max(0, Math.Min(100, 100 * (mudWeight / 1000 - filtrateSG) / (dssg - filtrateSG)));
			}

			public static double LGSConcentration(double lgsCorrected, double dssg) { return Conc(lgsCorrected, dssg); }

			/// <summary>Brine volume % of the mud: everything but the LGS.</summary>
			public static double BrineContentInMud(double lgsCorrected) { return 100 - lgsCorrected; }

			/// <summary>Water volume % of the mud from the brine volume % and the water % of the brine.</summary>
			public static double WaterContentInMud(double brineVolP, double filtrateWaterVolP) { return brineVolP * filtrateWaterVolP / 100; }

			/// <summary>Dissolved-salt volume % of the mud: what is neither LGS, water nor other (e.g. oil) volume.</summary>
			public static double SaltContentInMud(double lgsCorrected, double waterVolP, double otherVolP) { return 100 - lgsCorrected - waterVolP - otherVolP; }

			public static double TotalSolidsContent(double lgsCorrected, double saltVolP) { return lgsCorrected + saltVolP; }
		}
	}
}
