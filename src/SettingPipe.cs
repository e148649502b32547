/*
 * Column pipe owned by a RunCasing. It reaches the rig activity, well section and casing string
 * through that owner, returning null wherever a link is missing, and it limits its column to drill
 * pipes above the casing string top.
 */
using Kernel.Data;

namespace DataModel
{
    [Kernel.RealisationOf("SettingPipe")]
    public class SettingPipe : ColumnPipe
    {
        public RunCasing RunCasing { get { return Owner as RunCasing; } }

        public RigActivity RigActivity { get { return RunCasing == null ? null : RunCasing.RigActivity; } }

        /// <summary>
        /// Declared with new, so code holding a ColumnPipe reference still gets the base
        /// WellSection, not this one.
        /// </summary>
        new public WellSection WellSection { get { return RigActivity == null ? null : RigActivity.WellSection; } }

        public CasingString CasingString { get { return RunCasing == null ? null : RunCasing.CasingString; } }

        /// <summary>
        /// Same child list as the PipesSections override.
        /// </summary>
        public DMObjectList PipeSections { get { return Childs("SettingPipe_PipesSections"); } }

        public double MaxOD { get { return GetDouble("MaxOD", true).Value; } }

        public double Length { get { return GetDouble("Length", true).Value; } }

        public override double? sMaxColumnLength
        {
            // The setting pipe reaches only down to the casing string top MD; null without a casing
            // string.
            get { return CasingString == null ? (double?)null : CasingString.sMDTop; }
        }

        public override DMObjectList PipesSections
        {
            get { return Childs("SettingPipe_PipesSections"); }
        }

        public override bool IsFirstSectionPipeCalculated { get { return true; } }

        public override bool CanBeUsedPipeInColumn(Pipe pipe)
        {
            // Rejects null pipes and every non-drill pipe.
            return pipe != null && pipe.IsDrillPipe;
        }

        public SettingPipe(DMObjectList aList) : base(aList)
        {
            
        }
    }
}
