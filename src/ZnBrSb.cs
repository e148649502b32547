/*
 * Splits a brine into salt amounts according to where its density falls between 15.1 and 19.2 ppg.
 * Salt3 builds on Salt2's source value.
 */
using System;

namespace DataModel {
    [Kernel.RealisationOf("ZnBrSb")]
    public class ZnBrSb : Kernel.Data.DMObject {
        public double sSpecificGravity { get { return GetDouble("SpecificGravity", true).Value; } set { SetValue("SpecificGravity", value, true); } }
        
        public ZnBrSb(Kernel.Data.DMObjectList aList) : base(aList) { }

        public object GetDensity(){
            return CalcLibrary.Converter.Density.ppg_to_kgm3(sSpecificGravity * 8.33);
        }

        public object GetSalt2() {  // Цинк бромид [ppg]
            // A density of 17.15 ppg gives b = 0.5. Densities outside the range push b below 0 or
            // above 1.
            var b = (CalcLibrary.Converter.Density.kgm3_to_ppg((double)GetDensity()) - 15.1) / (19.2 - 15.1);
            return CalculateSource("Salt2", b);    
        }

        public object GetSalt1() {  // Calcium bromide
            // The complement of Salt2's fraction is scaled by 0.8887, so b = 0.5 gives 0.44435.
            var b = (1 - (CalcLibrary.Converter.Density.kgm3_to_ppg((double)GetDensity()) - 15.1) / (19.2 - 15.1)) * 0.8887;
            return CalculateSource("Salt1", b);    
        }

        public object GetSalt3() { // ZincBromid: [kg]    
            // Recomputes Salt2's fraction b rather than reading it from Salt2.
            var b = (CalcLibrary.Converter.Density.kgm3_to_ppg((double)GetDensity()) - 15.1) / (19.2 - 15.1);
            return CalcLibrary.Converter.Mass.lb_to_kg((1 - b) * 106 * (double)GetSalt2() / CalcLibrary.Converter.Volume.bbl_to_m3(b));    // Расчёт в LB, b - объём ключевого солевого раствора. 
        }
    }
}
