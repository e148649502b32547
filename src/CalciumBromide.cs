/*
 * Derives brine properties from one input, the stored CaBr2PW percentage. Specific gravity comes
 * from a seventh-degree polynomial in it. From that come concentration, density, initial water,
 * correction factor, bromides and salt per water. Each Get function recomputes the chain it needs,
 * while the s-prefixed properties read stored values.
 */
using System;
using Kernel;
using Kernel.Data;

namespace DataModel
{
    [RealisationOf("CalciumBromide")]
    public class CalciumBromide : DMObject
    {
        public CalciumBromide(DMObjectList aList)
            : base(aList)
        {
        }

        #region Functions
        /// <summary>
        /// At CaBr2PW 0 this is 0, so bromides and salt per water are 0 as well.
        /// </summary>
        public object GetCaBr2Conc()
        {
            return (double)GetSpGravity() * 10 * sCaBr2PW * 1000;
        }

        public object GetSpGravity()
        {
            return 0.999825197956501 + 0.0075677600413634 * sCaBr2PW + 0.000183832602525711 * Math.Pow(sCaBr2PW, 2.0) - 1.00750240514018E-05 * Math.Pow(sCaBr2PW, 3.0) + 5.02023583894754E-07 * Math.Pow(sCaBr2PW, 4.0) - 1.38321520172094E-08 * Math.Pow(sCaBr2PW, 5.0) + 2.02685327648746E-10 * Math.Pow(sCaBr2PW, 6.0) - 1.18463642523141E-12 * Math.Pow(sCaBr2PW, 7.0);
        }

        /// <summary>
        /// At CaBr2PW 0 specific gravity is about 0.9998, giving about 998.0. At CaBr2PW 100 this
        /// is 0, and GetCorrFactor then divides by zero, which in double arithmetic yields
        /// infinity.
        /// </summary>
        public object GetInitialH2O()
        {
            return (double)GetSpGravity() * 10 * (100 - sCaBr2PW) * 0.9982;
        }

        public object GetDensity()
        {
            return (double)GetSpGravity() * 1000;
        }

        public object GetCorrFactor()
        {
            return 1000 / (double)GetInitialH2O();
        }

        public object GetBromides()
        {
            return 799.49 * (double)GetCaBr2Conc() / 1000;
        }

        /// <summary>
        /// Concentration in thousands, scaled up by the correction factor.
        /// </summary>
        public object GetSaltPerWater()
        {
            return (double)GetCaBr2Conc() / 1000 * (double)GetCorrFactor();
        }

        #endregion Functions

        #region Properties
        public double sCaBr2PW
        {
            get
            {
                return (double)GetDouble("CaBr2PW", true);
            }
            set
            {
                SetValue("CaBr2PW", value, true);
            }
        }

        public double sCaBr2Conc
        {
            get
            {
                return (double)GetDouble("CaBr2Conc", true);
            }
        }

        public double sInitialH2O
        {
            get
            {
                return (double)GetDouble("InitialH2O", true);
            }
        }

        public double sDensity
        {
            get
            {
                return (double)GetDouble("Density", true);
            }
        }

        public double sBromides
        {
            get
            {
                return (double)GetDouble("Bromides", true);
            }
        }

        public double SpGravity
        {
            get
            {
                return (double)GetDouble("SpGravity", true);
            }
        }

        public double CorrFactor
        {
            get
            {
                return (double)GetDouble("CorrFactor", true);
            }
        }
        

        #endregion Properties
    }
}
