/*
 * Serves two realisation codes and derives a density from specific gravity and a salt weight from
 * the Salt1 and Salt2 values.
 */
using System;

namespace DataModel {
    [Kernel.RealisationOf("CaBrMixedCaCl")]
    [Kernel.RealisationOf("CaBrMixedCaBr")]
    public class CaBrMixedCaCl : Kernel.Data.DMObject {
        public double sSpecificGravity { get { return GetDouble("SpecificGravity", true).Value; } }
        public double Salt1 { get { return GetDouble("Salt1", true).Value; } }
        public double? Salt2 { get { return GetDouble("Salt2", true); } }
        
        public CaBrMixedCaCl(Kernel.Data.DMObjectList aList) : base(aList) { }

        public object GetDensity(){
            return CalcLibrary.Converter.Density.ppg_to_kgm3(sSpecificGravity * 8.33);
        }

        public object GetSalt2Weight(){
            var v = DataManager.UnitSystem == null ? Salt1 : DataManager.UnitSystem.GetValueFromUS(DMConstants.domain_Volume, Salt1);
            // Salt2 is nullable, so a missing Salt2 makes the whole result null. With no unit
            // system, v/Salt1 is 1 and the result is Salt2 * 2.853009789.
            return Salt2 * 2.853009789 * v/Salt1 ;
        }
    }
}
