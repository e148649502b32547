/*
 * Shares one calcium chloride brine calculation among four realisations that differ only in the
 * pair of factors their constructors set. Specific gravity, activity and the calcFactor polynomial
 * depend on the stored CaChl2PW, and concentration follows from specific gravity. The water and
 * salt-water figures combine calcFactor with the stored CaChl2H2O, not with the computed
 * GetCaChl2H2O.
 */
using System;
using Kernel;
using Kernel.Data;

namespace DataModel
{
    public class _BaseCalciumChloride : DMObject
    {
        /// <summary>
        /// The defaults equal the 78 realisation's pair; in every subclass the two factors add up
        /// to 1.
        /// </summary>
        protected double ClorideFactor = 0.78;
        protected double SaltWaterFactor = 0.22;

        public _BaseCalciumChloride(DMObjectList aList)
            : base(aList)
        {
        }

        #region Functions
        public object GetCaChl2Conc()
        {
            return (double)GetSpGravity() * 10 * sCaChl2PW * 1000;
        }

        /// <summary>
        /// Concentration divided by the chloride factor, e.g. 78000 over 0.78 gives 100000.
        /// </summary>
        public object GetCaChl2H2O()
        {
            return (double)GetCaChl2Conc() / ClorideFactor;
        }

        public object GetSpGravity()
        {
            return 1.000059 + 0.008220851 * sCaChl2PW + 2.409702E-05 * Math.Pow(sCaChl2PW, 2.0) + 8.75209E-07 * Math.Pow(sCaChl2PW, 3.0) - 1.002201E-08 * Math.Pow(sCaChl2PW, 4.0);
        }

        public object GetInitialH2O()
        {
            // calcFactor minus salt water, so GetCorrFactor1 adds the salt water back and reduces
            // to 1000 / calcFactor.
            return calcFactor - (double)GetSaltWater();
        }

        public object GetDensity()
        {
            // At CaChl2PW 0 specific gravity is 1.000059, giving a density of about 998.29.
            return (double)GetSpGravity() * 998.2272686;
        }

        public object GetCorrFactor1()
        {
            return 1000 / ((double)GetInitialH2O() + (double)GetSaltWater());
        }

        public object GetCorrFactor2()
        {
            return 1000 / (double)GetInitialH2O();
        }

        public object GetChlorides()
        {
            return (double)GetCaChl2Conc() * 638.8733 / 1000;
        }

        /// <summary>
        /// Uses the stored CaChl2H2O, e.g. 100000 with factor 0.22 gives 22.
        /// </summary>
        public object GetSaltWater()
        {
            return sCaChl2H2O * SaltWaterFactor / 1000;
        }

        public object GetActivity()
        {
            return 1 - 0.00237891 * sCaChl2PW - 0.00031692 * Math.Pow(sCaChl2PW, 2.0);
        }

        /// <summary>
        /// Fifth-degree polynomial in CaChl2PW that equals 999.9695 at 0.
        /// </summary>
        double calcFactor
        {
            get
            {
                return 999.9695 - 1.666026 * sCaChl2PW - 0.08162396 * Math.Pow(sCaChl2PW, 2.0) + 0.002414508 * Math.Pow(sCaChl2PW, 3.0) - 7.393945E-05 * Math.Pow(sCaChl2PW, 4.0) + 6.959391E-07 * Math.Pow(sCaChl2PW, 5.0);
            }
        }

        public object GetLbsSaltWater()
        {
            return sCaChl2H2O / 1000 * (double)GetCorrFactor2();
        }
        #endregion Functions

        #region Properties

        public double sCaChl2PW
        {
            get
            {
                return (double)GetDouble("CaChl2PW", true);
            }
            set
            {
                SetValue("CaChl2PW", value, true);
            }
        }

        public double sCaChl2H2O
        {
            get
            {
                return (double)GetDouble("CaChl2H2O", true);
            }
            set
            {
                SetValue("CaChl2H2O", value, true);
            }
        }

        #endregion Properties
    }

    [RealisationOf("CalciumChloride78")]
    public class CalciumChloride78 : _BaseCalciumChloride
    {
        /// <summary>
        /// Each subclass constructor overwrites the base defaults after the base constructor has
        /// run.
        /// </summary>
        public CalciumChloride78(DMObjectList aList) : base(aList)
        {
            ClorideFactor = 0.78;
            SaltWaterFactor = 0.22;
        }
    }

    [RealisationOf("CalciumChloride82")]
    public class CalciumChloride82 : _BaseCalciumChloride
    {
        public CalciumChloride82(DMObjectList aList)
            : base(aList)
        {
            ClorideFactor = 0.82;
            SaltWaterFactor = 0.18;
        }
    }

    [RealisationOf("CalciumChloride85")]
    public class CalciumChloride85 : _BaseCalciumChloride
    {
        public CalciumChloride85(DMObjectList aList)
            : base(aList)
        {
            ClorideFactor = 0.85;
            SaltWaterFactor = 0.15;
        }
    }

    [RealisationOf("CalciumChloride88")]
    public class CalciumChloride88 : _BaseCalciumChloride
    {
        public CalciumChloride88(DMObjectList aList)
            : base(aList)
        {
            ClorideFactor = 0.88;
            SaltWaterFactor = 0.12;
        }
    }
}
