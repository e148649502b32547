/*
 * Wraps a stored mud-properties record. Typed accessors read and write keyed values on the object,
 * and some densities fall back to fixed defaults when unset. A nested static adapter pulls
 * solids-analysis results from one child record. The adapter reaches the report through
 * Owner.Owner, picks the oil or water child from the drilling interval's fluid base, and for a
 * water-base child switches on its SolidsAnalysis selector to read either the SA sub-record or the
 * child itself. DSSG and GetDSSG turn any adapter exception into null; the other adapter getters
 * let exceptions propagate.
 */
using Kernel;
using Kernel.Data;
using System;
using System.Windows.Forms;
using CalcLibrary;

namespace DataModel
{
    /// <summary>
    /// Meant to be owned by a Checkpoint. Checkpoint and MudReport return null when it isn't, but
    /// the adapter dereferences Owner.Owner directly.
    /// </summary>
    [RealisationOf("MudProperties")]
    public class MudProperties : DMObject
    {

        /// <summary>
        /// Computes solids as the remainder of 100 after water and oil, instead of reading the
        /// stored SolidsContent value, so the two can differ.
        /// </summary>
        public object GetSolidsContent()
        {
            // For example, WaterContent 60 and OilContent 25 give 15. If either value is unset,
            // its .Value throws InvalidOperationException before the subtraction, and the result
            // is boxed as object.
            return 100 - WaterContent - OilContent;
        }

        /// <summary>
        /// Same lookup as the DSSG getter, but returned as object: a null double? boxes to null.
        /// </summary>
        public object GetDSSG()
        {
            // Any exception from the adapter is swallowed, including a null Owner or a missing SA
            // cast inside GetDSSG.
            try
            {
                return SolidsAnalysisAdapter.GetDSSG(this);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Takes the first child of the named list; the as cast yields null when that child is not
        /// a MudRheology.
        /// </summary>
        public MudRheology MudRheology { get { return Childs("MudProperties_MudRheology").First as MudRheology; } }

        public DMObjectList OptionalAttributes { get { return Childs("MP_AddAttributes"); } }

        /// <summary>
        /// Null-safe: returns null when this object is not owned by a Checkpoint, rather than
        /// throwing.
        /// </summary>
        public MudReport MudReport { get { if (null == Checkpoint) return null; return Checkpoint.MudReport; } }

        public Checkpoint Checkpoint { get { return Owner as Checkpoint; } }

        #region MPA Data

        /// <summary>
        /// The na_ properties share their storage keys with WMSG and BOSG, so a write through
        /// either name changes the same value. DSSG is calculated: its setter writes the
        /// water-base record, and na_DSSG only reads it. Unlike BOSG, na_BOSG returns the raw null
        /// when unset.
        /// </summary>
        public double? na_DSSG
        {
            // Reads the DSSG key on this object only. It sees a value written through the DSSG
            // setter only when no detail record was found and that setter fell back to this
            // object.
            get { return GetDouble("DSSG", true); }
            // Always writes to this object, never to the detail record that the DSSG setter
            // targets.
            set { SetValue("DSSG", value, true); }
        }

        public double? na_WMSG
        {
            get { return GetDouble("WMSG", true); }
            set { SetValue("WMSG", value, true); }
        }

        public double? na_BOSG
        {
            get { return GetDouble("BOSG", true); }
            set { SetValue("BOSG", value, true); }
        }


        public double? WMSG
        {
            get { return GetDouble("WMSG", true); }
            set { SetValue("WMSG", value, true); }
        }

        public double BOSG
        {
            // An unset key reads as 0.8. The double-typed setter cannot store null, so once
            // written, the default no longer appears.
            get { return GetDouble("BOSG", true) ?? 0.8; }
            set { SetValue("BOSG", value, true); }
        }

        public double? DSSG
        {
            get
            {
                try
                {
                    // The value is calculated on every read from the current detail record and its
                    // selector; nothing is cached here.
                    return SolidsAnalysisAdapter.GetDSSG(this);
                }
                catch (Exception)
                {
                    // Also covers failures from a missing owner chain or an unexpected SA type, so
                    // callers see null instead of an exception.
                    return null;
                }
            }
            set
            {
                // Kept where the adapter reads it back: the water-base record (formate muds); with no
                // such record it is set on the properties themselves.
                (SolidsAnalysisAdapter.GetDetail(this) ?? this).SetValue("DSSG", value, true);
            }
        }


        public double LGSSG
        {
            // The same default-on-unset pattern is used here and for CaCO3SG (2.7) and BentoniteSG
            // (2.6).
            get { return GetDouble("LGSSG", true) ?? 2.6; }
            set { SetValue("LGSSG", value, true); }
        }

        public double CaCO3SG
        {
            get { return GetDouble("CaCO3SG", true) ?? 2.7; }
            set { SetValue("CaCO3SG", value, true); }
        }

        public double BentoniteSG
        {
            get { return GetDouble("BentoniteSG", true) ?? 2.6; }
            set { SetValue("BentoniteSG", value, true); }
        }

        #endregion

        /// <summary>
        /// Read-only view of the DSSize key; it has no setter.
        /// </summary>
        public double? sDSSize { get { return GetDouble("DSSize", true); } }

        public byte SampleFrom
        {
            // Calling .Value on the nullable result throws InvalidOperationException when the key
            // is unset. MudWeight, OilContent, WaterContent and SolidsContent share this
            // precondition.
            get { return GetByte("SampleFrom", true).Value; }
            // Unlike the other setters, this one calls SetValue without the third argument.
            set { SetValue("SampleFrom", value); }
        }

        public double MudWeight
        {
            get { return GetDouble("MudWeight", true).Value; }
            set { SetValue("MudWeight", value, true); }
        }
        public double OilContent
        {
            get { return GetDouble("OilContent", true).Value; }
            set { SetValue("OilContent", value, true); }
        }

        public double WaterContent
        {
            get { return GetDouble("WaterContent", true).Value; }
            set { SetValue("WaterContent", value, true); }
        }

        public double SolidsContent
        {
            // Stored value only; for the figure derived from water and oil, use GetSolidsContent.
            get { return GetDouble("SolidsContent", true).Value; }
        }

        public string Model
        {
            get { return GetAsString("Model"); }
        }

        public double? GS10sec
        {
            // Both get and set pass false where the other accessors pass true.
            get { return GetDouble("GS10sec", false); }
            set { SetValue("GS10sec", value, false); }
        }

        /// <summary>
        /// All construction goes through the base class, with the list the object belongs to.
        /// </summary>
        public MudProperties(DMObjectList aList) : base(aList) { }

        #region MudPropertyAdapter

        /// <summary>
        /// Each getter first calls GetDetail, then branches on the runtime type of the result. It
        /// returns null for an unknown type or an unmatched selector.
        /// </summary>
        public static class SolidsAnalysisAdapter
        {
            #region Has Adapters

            /// <summary>
            /// Returns the oil child, the water-base child, or null. Callers type-test the result,
            /// so null falls through to their final return null.
            /// </summary>
            public static DMObject GetDetail(MudProperties aMudProperties)
            {
                // The owner of the owning Checkpoint is expected to be a MudReport, the same chain
                // that the MudReport property walks through Checkpoint.
                MudReport mudReport = aMudProperties.Owner.Owner as MudReport;
                // With no report or no drilling interval there is no fluid type to choose by. The
                // result is null, and every adapter getter then returns null.
                if (null != mudReport && null != mudReport.DrillingInterval)
                {
                    // FluidBaseLink is dereferenced without a null check. An interval without it
                    // throws NullReferenceException, which only the DSSG paths catch.
                    if (mudReport.DrillingInterval.FluidBaseLink.ObjectID == DMConstants.fbt_Oil)
                    {
                        // Only the first child of the named list is used.
                        return aMudProperties.Childs("MudProperties_SolidsAnalysisOBM").First;
                    }
                    else if (mudReport.DrillingInterval.FluidBaseLink.ObjectID == DMConstants.fbt_Water)
                    {
                        return aMudProperties.Childs("MudProperties_WBDetail").First;
                    }
                }
                return null;
            }

            public static double? GetDSSG(MudProperties aMudProperties)
            {
                DMObject solidsAnalysis = GetDetail(aMudProperties);
                if (solidsAnalysis is SolidsAnalysisOBM)
                {
                    // An oil record computes DSSG through its own method instead of reading a
                    // stored key.
                    return (double?)(solidsAnalysis as SolidsAnalysisOBM).GetDSSG();
                }
                else if (solidsAnalysis is MPWaterBase)
                {
                    // Selector values outside 0, 1 and 2 skip every case and reach the final
                    // return null.
                    switch ((solidsAnalysis as MPWaterBase).SolidsAnalysis)
                    {
                        case 0:
                            // If SA is not a SolidsAnalysisWBMT, the as cast yields null and the
                            // method call throws NullReferenceException.
                            return (double?)((solidsAnalysis as MPWaterBase).SA as SolidsAnalysisWBMT).GetDSSG();

                        case 1:
                            // Same pattern with a SolidsAnalysisFMUW cast. A mismatched SA throws
                            // here as well.
                            return (double?)((solidsAnalysis as MPWaterBase).SA as SolidsAnalysisFMUW).GetDSSG();

                        case 2:
                            // Reads the water-base record itself, not SA. This is where the DSSG
                            // setter writes, so with selector 2 a set value reads straight back.
                            return (solidsAnalysis as MPWaterBase).GetDouble("DSSG");
                    }
                }

                return null;
            }

            public static double? GetLGSVolP(MudProperties aMudProperties)
            {
                DMObject solidsAnalysis = GetDetail(aMudProperties);
                if (solidsAnalysis is SolidsAnalysisOBM)
                {
                    // Oil records store the value under the same key that the method name
                    // suggests.
                    return solidsAnalysis.GetDouble("LGSVolP");
                }
                else if (solidsAnalysis is MPWaterBase)
                {
                    switch ((solidsAnalysis as MPWaterBase).SolidsAnalysis)
                    {
                        case 0:
                            return (solidsAnalysis as MPWaterBase).SA.GetDouble("LGSVolP");

                        case 1:
                            // Selectors 1 and 2 read the LGSCorrected key instead of LGSVolP, so
                            // the result matches GetCorrectedSolids for those selectors.
                            return (solidsAnalysis as MPWaterBase).SA.GetDouble("LGSCorrected");

                        case 2:
                            // Unlike GetDSSG, selector 2 reads from SA here, not from the
                            // water-base record itself.
                            return (solidsAnalysis as MPWaterBase).SA.GetDouble("LGSCorrected");
                    }
                }

                return null;
            }

            public static double? GetLGSConc(MudProperties aMudProperties)
            {
                DMObject solidsAnalysis = GetDetail(aMudProperties);
                if (solidsAnalysis is SolidsAnalysisOBM)
                {
                    return solidsAnalysis.GetDouble("LGSConc");
                }
                else if (solidsAnalysis is MPWaterBase)
                {
                    switch ((solidsAnalysis as MPWaterBase).SolidsAnalysis)
                    {
                        case 0:
                            // All three selectors read the same key from SA; only the oil branch
                            // reads the detail record directly.
                            return (solidsAnalysis as MPWaterBase).SA.GetDouble("LGSConc");

                        case 1:
                            return (solidsAnalysis as MPWaterBase).SA.GetDouble("LGSConc");

                        case 2:
                            return (solidsAnalysis as MPWaterBase).SA.GetDouble("LGSConc");
                    }
                }

                return null;
            }

            public static double? GetHGSVolP(MudProperties aMudProperties)
            {
                DMObject solidsAnalysis = GetDetail(aMudProperties);
                if (solidsAnalysis is SolidsAnalysisOBM)
                {
                    return solidsAnalysis.GetDouble("HGSVolP");
                }
                else if (solidsAnalysis is MPWaterBase)
                {
                    switch ((solidsAnalysis as MPWaterBase).SolidsAnalysis)
                    {
                        case 0:
                            return (solidsAnalysis as MPWaterBase).SA.GetDouble("HGSVolP");

                        case 1:
                            // Only the oil record and selector 0 carry HGS values; selectors 1 and
                            // 2 return null. GetHGSConc follows the same rule.
                            return null;

                        case 2:
                            return null;
                    }
                }

                return null;
            }

            public static double? GetHGSConc(MudProperties aMudProperties)
            {
                DMObject solidsAnalysis = GetDetail(aMudProperties);
                if (solidsAnalysis is SolidsAnalysisOBM)
                {
                    return solidsAnalysis.GetDouble("HGSConc");
                }
                else if (solidsAnalysis is MPWaterBase)
                {
                    switch ((solidsAnalysis as MPWaterBase).SolidsAnalysis)
                    {
                        case 0:
                            return (solidsAnalysis as MPWaterBase).SA.GetDouble("HGSConc");

                        case 1:
                            return null;

                        case 2:
                            return null;
                    }
                }

                return null;
            }

            public static double? GetBentoniteVolP(MudProperties aMudProperties)
            {
                DMObject solidsAnalysis = GetDetail(aMudProperties);
                if (solidsAnalysis is SolidsAnalysisOBM)
                {
                    // Oil records never yield bentonite figures. Water-base selectors 0 and 1 read
                    // SA, and selector 2 returns null; GetBentoniteConc behaves the same way.
                    return null;
                }
                else if (solidsAnalysis is MPWaterBase)
                {
                    switch ((solidsAnalysis as MPWaterBase).SolidsAnalysis)
                    {
                        case 0:
                            return (solidsAnalysis as MPWaterBase).SA.GetDouble("BentoniteVolP");

                        case 1:
                            return (solidsAnalysis as MPWaterBase).SA.GetDouble("BentoniteVolP");

                        case 2:
                            return null;
                    }
                }

                return null;
            }

            public static double? GetBentoniteConc(MudProperties aMudProperties)
            {
                DMObject solidsAnalysis = GetDetail(aMudProperties);
                if (solidsAnalysis is SolidsAnalysisOBM)
                {
                    return null;
                }
                else if (solidsAnalysis is MPWaterBase)
                {
                    switch ((solidsAnalysis as MPWaterBase).SolidsAnalysis)
                    {
                        case 0:
                            return (solidsAnalysis as MPWaterBase).SA.GetDouble("BentoniteConc");

                        case 1:
                            return (solidsAnalysis as MPWaterBase).SA.GetDouble("BentoniteConc");

                        case 2:
                            return null;
                    }
                }

                return null;
            }

            public static double? GetDSolidsVolP(MudProperties aMudProperties)
            {
                DMObject solidsAnalysis = GetDetail(aMudProperties);
                if (solidsAnalysis is SolidsAnalysisOBM)
                {
                    // Unlike the bentonite getters, the oil branch returns a stored value here.
                    // Selector 2 still returns null, and GetDSolidsConc matches this pattern.
                    return (solidsAnalysis as SolidsAnalysisOBM).GetDouble("DSolidsVolP");
                }
                else if (solidsAnalysis is MPWaterBase)
                {
                    switch ((solidsAnalysis as MPWaterBase).SolidsAnalysis)
                    {
                        case 0:
                            return (solidsAnalysis as MPWaterBase).SA.GetDouble("DSolidsVolP");

                        case 1:
                            return (solidsAnalysis as MPWaterBase).SA.GetDouble("DSolidsVolP");

                        case 2:
                            return null;
                    }
                }

                return null;
            }

            public static double? GetDSolidsConc(MudProperties aMudProperties)
            {
                DMObject solidsAnalysis = GetDetail(aMudProperties);
                if (solidsAnalysis is SolidsAnalysisOBM)
                {
                    return (solidsAnalysis as SolidsAnalysisOBM).GetDouble("DSolidsConc");
                }
                else if (solidsAnalysis is MPWaterBase)
                {
                    switch ((solidsAnalysis as MPWaterBase).SolidsAnalysis)
                    {
                        case 0:
                            return (solidsAnalysis as MPWaterBase).SA.GetDouble("DSolidsConc");

                        case 1:
                            return (solidsAnalysis as MPWaterBase).SA.GetDouble("DSolidsConc");

                        case 2:
                            return null;
                    }
                }

                return null;
            }

            public static double? GetSolidsAvgSpGr(MudProperties aMudProperties)
            {
                DMObject solidsAnalysis = GetDetail(aMudProperties);
                if (solidsAnalysis is SolidsAnalysisOBM)
                {
                    // The method name says SpGr, but the stored key read on every branch is
                    // SolidsAvgSG.
                    return (solidsAnalysis as SolidsAnalysisOBM).GetDouble("SolidsAvgSG");
                }
                else if (solidsAnalysis is MPWaterBase)
                {
                    switch ((solidsAnalysis as MPWaterBase).SolidsAnalysis)
                    {
                        case 0:
                            return (solidsAnalysis as MPWaterBase).SA.GetDouble("SolidsAvgSG");

                        case 1:
                            return (solidsAnalysis as MPWaterBase).SA.GetDouble("SolidsAvgSG");

                        case 2:
                            return null;
                    }
                }

                return null;
            }

            public static double? GetCorrectedSolids(MudProperties aMudProperties)
            {
                DMObject solidsAnalysis = GetDetail(aMudProperties);
                if (solidsAnalysis is SolidsAnalysisOBM)
                {
                    // Oil records and selector 0 read the CorrectedSolids key directly.
                    return solidsAnalysis.GetDouble("CorrectedSolids");
                }
                else if (solidsAnalysis is MPWaterBase)
                {
                    switch ((solidsAnalysis as MPWaterBase).SolidsAnalysis)
                    {
                        case 0:
                            return (solidsAnalysis as MPWaterBase).SA.GetDouble("CorrectedSolids");

                        case 1:
                            // Selectors 1 and 2 fall back to the LGSCorrected key, so they return
                            // the same number as GetLGSVolP for those selectors.
                            return (solidsAnalysis as MPWaterBase).SA.GetDouble("LGSCorrected");

                        case 2:
                            return (solidsAnalysis as MPWaterBase).SA.GetDouble("LGSCorrected");
                    }
                }

                return null;
            }

            #endregion

        }

        #endregion
    }
}
