/*
 * Base for solids calculations that gives subclasses protected read access to values of the owning
 * MudProperties.
 */
using Kernel;
using Kernel.Data;

namespace DataModel
{
    public class SolidsAnalysis : DMObject
    {
        public MudProperties MudProperties
        {
            get { return Owner as MudProperties; }
        }

        protected double WMSG
        {
            // WMSG is required: ObjectValueIsNullException.Check runs on it before .Value is read.
            get { ObjectValueIsNullException.Check(MudProperties, "WMSG"); return MudProperties.WMSG.Value; }
        }

        protected double DSSG
        {
            // An unset DSSG counts as 0, while CaCO3SG stays nullable for callers to handle; every
            // accessor here needs an owning MudProperties.
            get { return MudProperties.DSSG ?? 0; }
        }
        protected double MudWeight
        {
            get { return MudProperties.MudWeight; }
        }
        protected double OilContent
        {
            get { return MudProperties.OilContent; }
        }
        protected double WaterContent
        {
            get { return MudProperties.WaterContent; }
        }
        protected double SolidsContent
        {
            get { return MudProperties.SolidsContent; }
        }
        protected double LGSSG
        {
            get { return MudProperties.LGSSG; }
        }
        protected double? CaCO3SG
        {
            get { return MudProperties.CaCO3SG; }
        }

        public SolidsAnalysis(DMObjectList aList): base(aList)
        {
        }
    }
}
