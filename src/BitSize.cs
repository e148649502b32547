/*
 * Catalog entry holding a bit diameter, listed through DM_BitSizes. Diameter and sDiameter read
 * and write the same field; sDiameter passes true to the accessors.
 */
using Kernel.Data;

namespace DataModel
{
    [Kernel.RealisationOf("BitSize")]
    public class BitSize : DMObjectEx
    {
        #region Functions
        public static DMObjectList Objects(DataManager dm)
        {
            return dm.GetObjects("DM_BitSizes");
        }
        #endregion Functions

        #region Properties

        public double Diameter
        {
            get { return (double)GetDouble("Diameter"); }
            set { SetValue("Diameter", value); }
        }

        public double sDiameter
        {
            get { return (double)GetDouble("Diameter", true); }
            set { SetValue("Diameter", value, true); }
        }
        #endregion Properties

        /// <summary>
        /// Displays as the stored diameter text.
        /// </summary>
        public override string ToString()
        {
            return GetAsString("Diameter");
        }

        public BitSize(DMObjectList aList)
            : base(aList)
        {
        }
    }
}
