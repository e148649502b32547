/*
 * Derives a density and a CaCl2 weight from the object's stored specific gravity, CaCl2 and CaCl2
 * volume values. The weight also uses the unit system's volume value when a unit system is set.
 */
using System;

namespace DataModel {
    [Kernel.RealisationOf("CaBrCaCl")]
    public class CaBrCaCl : Kernel.Data.DMObject {
        public CaBrCaCl(Kernel.Data.DMObjectList aList) : base(aList) { }
        public double sSpecificGravity { get { return GetDouble("SpecificGravity", true).Value; } }
        public double CaCl2 { get { return GetDouble("CaCl2", true).Value; } }
        public double CaCl2Volume { get { return GetDouble("CaCl2Volume", true).Value; } }

        /// <summary>
        /// Specific gravity times 8.33 is passed in as ppg. For example, 1.2 gives 9.996 ppg before
        /// the conversion to kg/m3.
        /// </summary>
        public object GetDensity(){
            return CalcLibrary.Converter.Density.ppg_to_kgm3(sSpecificGravity * 8.33);
        }

        public object GetCaCl2Weight(){
            // The ratio v/CaCl2Volume is the unit conversion factor; a zero CaCl2Volume gives a zero
            // weight.
            var v = DataManager.UnitSystem == null ? CaCl2Volume : DataManager.UnitSystem.GetValueFromUS(DMConstants.domain_Volume, CaCl2Volume);
            // With no unit system, v equals CaCl2Volume, so the result is simply CaCl2 *
            // 2.853009789.
            return CaCl2Volume == 0 ? 0.0 : CaCl2 * 2.853009789 * v/CaCl2Volume ;
        }
    }
}
