/*
 * Stores six numeric readings, R600 through R3, on a mud properties record and, as IRPMData,
 * passes itself to CalcLibrary.Hydraulic's Rheology calculator to get PV, YP and LSYP. Each
 * reading is read and written through the same attribute code with the flag set to true.
 */
using Kernel;
using Kernel.Data;
using Kernel.Data.Serialization;

using CalcLibrary.Hydraulic;

namespace DataModel
{
    [RealisationOf("MudRheology")]
    public class MudRheology : DMObject, IRPMData
    {
        [Stored(PersistentStoreType.ObjectAttribute)]
        public double R600 { 
            // The value returned by GetDouble is cast to double, so the reading is exposed as a
            // plain double and never as null.
            get { return (double)GetDouble("R600", true); }
            set { SetValue("R600", value, true); }
        }

        [Stored(PersistentStoreType.ObjectAttribute)]
        public double R300
        {
            get { return (double)GetDouble("R300", true); }
            set { SetValue("R300", value, true); }
        }

        [Stored(PersistentStoreType.ObjectAttribute)]
        public double R200
        {
            get { return (double)GetDouble("R200", true); }
            set { SetValue("R200", value, true); }
        }

        [Stored(PersistentStoreType.ObjectAttribute)]
        public double R100
        {
            get { return (double)GetDouble("R100", true); }
            set { SetValue("R100", value, true); }
        }

        [Stored(PersistentStoreType.ObjectAttribute)]
        public double R6
        {
            get { return (double)GetDouble("R6", true); }
            set { SetValue("R6", value, true); }
        }

        [Stored(PersistentStoreType.ObjectAttribute)]
        public double R3
        {
            get { return (double)GetDouble("R3", true); }
            set { SetValue("R3", value, true); }
        }

        #region IRPMData Members
        [Calculator]
        public object GetPV()
        {
            // All three calculator methods pass the whole object to the Rheology calculator, which
            // reads the readings it needs through IRPMData.
            return CalcLibrary.Hydraulic.Calculator.Rheology.GetPV(this);
        }

        [Calculator]
        public object GetYP()
        {
            return CalcLibrary.Hydraulic.Calculator.Rheology.GetYP(this);
        }

        [Calculator]
        public object GetLSYP()
        {
            return CalcLibrary.Hydraulic.Calculator.Rheology.GetLSYP(this);
        }
        #endregion

        /// <summary>
        /// The owning MudProperties, or null if the owner is of another type.
        /// </summary>
        [RealisationFunction(DMRealisationFunctionType.ParentObject)]
        public MudProperties MudProperties
        {
            get
            {
                return Owner as MudProperties;
            }
        }

        public MudRheology(DMObjectList aList)
            : base(aList)
        { }
    }
}
