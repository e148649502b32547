/*
 * Exposes a drill bit's catalog links, nozzles and depths in and out, and derives sizes, TFA, TVD
 * and footage from them. The bit sits under a BitRun owned by a RigActivity. Rig, RigActivity and
 * WellSection walk that chain and return null where a link is missing. Most stored values have a
 * plain getter and an s-prefixed one that passes true to GetDouble.
 */
using Kernel.Data;
using System;

namespace DataModel
{
    [Kernel.RealisationOf("Bit")]
    public class Bit : DMObjectEx
    {
        #region Functions

        /// <summary>
        /// Bit and hole diameters come from the linked catalog sizes, or null when no size is
        /// linked.
        /// </summary>
        public object GetBS()
        {
            return BitSize == null ? null : (double?)BitSize.sDiameter;
        }

        public object GetHS()
        {
            return HoleSize == null ? null : (double?)HoleSize.sDiameter;
        }

        /// <summary>
        /// The bit's TFA is the sum of its nozzles' TFA values.
        /// </summary>
        public object GetTFA()
        {
            return BitNozzles.SumDouble("TFA", true);
        }

        /// <summary>
        /// Returns null without an MD in or when it is not positive. Otherwise it needs the rig
        /// activity with its well section set, and maps the depth through WellSection.GetTVD.
        /// </summary>
        public object GetTVDIn()
        {
            double? aMDIn = GetDouble("MDIn", true);
            if (aMDIn == null)
            {
                return null;
            }
            Kernel.Data.ObjectRSNotSpecifiedException.Check(RigActivity, "RigActivity_WellSection");
            return (double)aMDIn > 0 ? (double?)WellSection.GetTVD((double)aMDIn, true) : null;
        }

        /// <summary>
        /// Same mapping as GetTVDIn, applied to MD out.
        /// </summary>
        public object GetTVDOut()
        {
            double? aMDOut = sMDOut;
            if (aMDOut == null)
            {
                return null;
            }
            Kernel.Data.ObjectRSNotSpecifiedException.Check(RigActivity, "RigActivity_WellSection");
            return (double)aMDOut > 0 ? (double?)WellSection.GetTVD((double)aMDOut, true) : null;
        }

        /// <summary>
        /// Footage is MD out minus MD in, or null until both are known. For example, 1500 - 1200
        /// gives 300.
        /// </summary>
        public object GetFootage()
        {
            return sMDOut == null ? null : sMDOut - GetDouble("MDIn", true);
        }

        /// <summary>
        /// Nozzle list rendered as slash-separated text by BitNozzle.GetStringRepresentation.
        /// </summary>
        public object GetNozzles()
        {
            return BitNozzle.GetStringRepresentation(BitNozzles);
        }
        #endregion Functions

        #region Properties

        public DMObjectList BitNozzles
        {
            get { return Childs("Bit_BitNozzles"); }
        }

        public BitSize BitSize
        {
            get
            {
                return GetLink("Bit_BitSize").Object as BitSize;
            }
            set
            {
                GetLink("Bit_BitSize").Object = value;
            }
        }

        public BitModel BitModel
        {
            get
            {
                return GetLink("Bit_BitModel").Object as BitModel;
            }
            set
            {
                GetLink("Bit_BitModel").Object = value;
            }
        }

        public HoleSize HoleSize
        {
            get
            {
                return GetLink("Bit_HoleSize").Object as HoleSize;
            }
            set
            {
                GetLink("Bit_HoleSize").Object = value;
            }
        }

        public Rig Rig
        {
            get { return RigActivity?.AWD?.Rig; }
        }

        public BitRun BitRun
        {
            get { return Owner as BitRun; }
        }

        public RigActivity RigActivity
        {
            get { return BitRun != null ? BitRun.RigActivity : null; }
        }

        public WellSection WellSection
        {
            get { return RigActivity == null ? null : RigActivity.WellSection; }
        }

        public string BitNo
        {
            get
            {
                return GetAsString("BitNo");
            }
            set
            {
                SetValue("BitNo", value);
            }
        }

        public string Nozzles
        {
            get { return GetAsString("Nozzles"); }
        }

        public double? BS
        {
            get { return GetDouble("BS"); }
        }

        public double? HS
        {
            get { return GetDouble("HS"); }
        }

        public double? TFA
        {
            get { return GetDouble("TFA"); }
        }

        public double? MDIn
        {
            get { return GetDouble("MDIn"); }
        }

        public double? MDOut
        {
            get { return GetDouble("MDOut"); }
        }

        public double? sBS
        {
            get { return GetDouble("BS", true); }
        }

        public double? sHS
        {
            get { return GetDouble("HS", true); }
        }

        /// <summary>
        /// The non-nullable s getters cast the stored value, so they throw when it is missing; sBS,
        /// sHS and sMDOut stay nullable.
        /// </summary>
        public double sTFA
        {
            get { return (double)GetDouble("TFA", true); }
        }

        public double sMDIn
        {
            get { return (double)GetDouble("MDIn", true); }
        }

        public double? sMDOut
        {
            get { return GetDouble("MDOut", true); }
        }
        #endregion Properties
        public Bit(DMObjectList aList)
            : base(aList)
        {
        }
    }
}
