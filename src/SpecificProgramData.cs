/*
 * Holds a program's depth interval, mixed volume and costs, and derives total cost, length drilled
 * and mud cost per depth and per volume. The per-depth and per-volume results divide by stored
 * values that are bounds-checked first. LengthDrilled and MixedVolume must therefore be available
 * before those getters run.
 */
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel
{
    /// <summary>
    /// Specific Program Data 
    /// </summary>
    [RealisationOf("SpecificProgramData")]
    public class SpecificProgramData : DMObjectEx
    {
        #region Construction and initialization

        public SpecificProgramData(DMObjectList aList) : base(aList) { }

        #endregion

        #region Calculations

        public object GetTotalCost()
        {
            // Total is products plus additional cost; only products cost feeds the per-depth and
            // per-volume figures below.
            return this.sProductsCost + this.sAdditionalCost;
        }

        public object GetLengthDrilled()
        {
            // Bottom minus top, e.g. 1500 - 1000 = 500; no ordering of the two is enforced here.
            return this.sBottom - this.sTop;
        }

        public object GetMudCostPerDepth()
        {
            // The bounds are 0 with the start excluded and no upper limit, checked against the
            // stored LengthDrilled that sLength reads.
            ObjectValueOutOfBoundsException.Check(this, "LengthDrilled", 0.0, null, BoundsRules.ExcludeStart);
            // Divides products cost by length, e.g. 25000 over 500 gives 50 per unit of depth.
            return this.sProductsCost / this.sLength;
        }

        public object GetMudCostPerVolume()
        {
            // Same check pattern for MixedVolume before products cost is divided by it.
            ObjectValueOutOfBoundsException.Check(this, "MixedVolume", 0.0, null, BoundsRules.ExcludeStart);
            return this.sProductsCost / this.sMixedVolume;
        }

        #endregion

        #region Properties

        #region Values

        public double sTop
        {
            get { return this.GetDouble("Top").Value; }
            set { this.SetValue("Top", value); }
        }

        public double sBottom
        {
            get { return this.GetDouble("Bottom").Value; }
            set { this.SetValue("Bottom", value); }
        }

        /// <summary>
        /// Read-only accessor for the stored LengthDrilled attribute that GetMudCostPerDepth
        /// divides by.
        /// </summary>
        public double sLength
        {
            get { return this.GetDouble("LengthDrilled").Value; }
        }

        public double sMixedVolume
        {
            get { return this.GetDouble("MixedVolume").Value; }
            set { this.SetValue("MixedVolume", value); }
        }

        public double sProductsCost
        {
            get { return this.GetDouble("ProductsCost").Value; }
            set { this.SetValue("ProductsCost", value); }
        }

        public double sAdditionalCost
        {
            get { return this.GetDouble("AdditionalCost").Value; }
            set { this.SetValue("AdditionalCost", value); }
        }

        public double sTotalCost
        {
            get { return this.GetDouble("TotalCost").Value; }
        }

        public double sConsumptionRate
        {
            get { return this.GetDouble("ConsumptionRate").Value; }
            set { this.SetValue("ConsumptionRate", value); }
        }

        public double sMudCostPerDepth
        {
            get { return this.GetDouble("MudCostPerDepth").Value; }
        }

        public double sMudCostPerVolume
        {
            get { return this.GetDouble("MudCostPerVolume").Value; }
        }

        #endregion

        #region Childs

        /// <summary>
        /// Child list registered under the SPD_MudSpecs code.
        /// </summary>
        public DMObjectList MudSpecs { get { return this.Childs("SPD_MudSpecs"); } }

        #endregion

        #endregion
    }
}
