/*
 * Serves two realisation codes and splits a brine into two salt fractions according to where its
 * density falls between 11.6 and 14.2 ppg.
 */
using System;

namespace DataModel {
    [Kernel.RealisationOf("CaBrMixed")]
    [Kernel.RealisationOf("ZnBrWb")]
    public class CaBrMixed : Kernel.Data.DMObject {
        public double sSpecificGravity { get { return GetDouble("SpecificGravity", true).Value; } set { SetValue("SpecificGravity", value, true); } }
        
        public CaBrMixed(Kernel.Data.DMObjectList aList) : base(aList) { }

        public object GetDensity(){
            return CalcLibrary.Converter.Density.ppg_to_kgm3(sSpecificGravity * 8.33);
        }

        public object GetSalt2() {
            // The density is converted back to ppg and placed linearly in the range, so 12.9 ppg
            // gives b = 0.5. Values outside the range give b below 0 or above 1.
            var b = (CalcLibrary.Converter.Density.kgm3_to_ppg((double)GetDensity()) - 11.6) / (14.2 - 11.6);
            return CalculateSource("Salt2", b);    
        }

        public object GetSalt1() {
            // Uses the complement of Salt2's fraction, so the two values passed on always sum to
            // 1.
            var b = 1 - (CalcLibrary.Converter.Density.kgm3_to_ppg((double)GetDensity()) - 11.6) / (14.2 - 11.6);
            return CalculateSource("Salt1", b);    
        }
    }
}
