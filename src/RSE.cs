/*
 * Exposes eight numeric attributes of an RSE record: the lengths and IDs of the standpipe, hose,
 * swivel and kelly. Each is read and written by attribute code through the DMObject base. Every
 * property passes true as the extra flag to GetDouble and SetValue, and none keeps a value of its
 * own.
 */
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel
{
    [RealisationOf("RSE")]
    public class RSE : DMObject
    {
        public RSE(DMObjectList aList)
            : base(aList)
        {
        }

        public double sStandPipeLength
        {
            // GetDouble returns a nullable double here, so reading the property while the
            // attribute holds no value throws InvalidOperationException from .Value; the same
            // applies to every getter below.
            get { return GetDouble("StandPipeLength", true).Value; }
            set { SetValue("StandPipeLength", value, true); }
        }

        public double sStandPipeID
        {
            get { return GetDouble("StandPipeID", true).Value; }
            set { SetValue("StandPipeID", value, true); }
        }

        public double sHoseLength
        {
            get { return GetDouble("HoseLength", true).Value; }
            set { SetValue("HoseLength", value, true); }
        }

        public double sHoseID
        {
            get { return GetDouble("HoseID", true).Value; }
            set { SetValue("HoseID", value, true); }
        }

        public double sSwivelLength
        {
            get { return GetDouble("SwivelLength", true).Value; }
            set { SetValue("SwivelLength", value, true); }
        }

        public double sSwivelID
        {
            get { return GetDouble("SwivelID", true).Value; }
            set { SetValue("SwivelID", value, true); }
        }

        public double sKellyLength
        {
            get { return GetDouble("KellyLength", true).Value; }
            set { SetValue("KellyLength", value, true); }
        }

        public double sKellyID
        {
            get { return GetDouble("KellyID", true).Value; }
            set { SetValue("KellyID", value, true); }
        }
    }
}
