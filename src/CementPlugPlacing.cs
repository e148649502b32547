/*
 * Describes a cement plug set over an MD interval inside the well section of its owning rig
 * activity. It converts the interval's ends to TVD through that well section and acts as a depth
 * interval nested in it. Pipe choice is filtered by pipe type at link time, while the column check
 * itself accepts any pipe.
 */
using System;
using Kernel;
using Kernel.Data;

using Kernel.Description;
using System.Windows.Forms;
using CalcLibrary;

namespace DataModel {
    [RealisationOf("CementPlugPlacing")]
    public class CementPlugPlacing : ColumnPipe, IDepthInterval {
        public double sTopMD { get { return GetDouble("TopMD", true).Value; } set { SetValue("TopMD", value, true); } }
        public double sBottomMD { get { return GetDouble("BottomMD", true).Value; } set { SetValue("BottomMD", value, true); } }        

        public DateTime? CementingStartDate
        {
            get { return (DateTime?)GetValue("CementingStartDate", true); }
            set { SetValue("CementingStartDate", value, true); }
        }

        public object GetTopTVD()
        {
            // TVD is available only under a RigActivity owner, and its well section link is
            // checked before use. Any other owner yields null.
            if (Owner is RigActivity)
            {
                ObjectRSNotSpecifiedException.Check(Owner, "RigActivity_WellSection");
                return (Owner as RigActivity).WellSection.GetTVD(sTopMD, true);
            }
            return null;

        }

        public object GetBottomTVD()
        {
            if (Owner is RigActivity)
            {
                ObjectRSNotSpecifiedException.Check(Owner, "RigActivity_WellSection");
                return (Owner as RigActivity).WellSection.GetTVD(sBottomMD, true);
            }
            return null;
        }

        /// <summary>
        /// Pipes with no type, or of the casing, mud motor or riser type, cannot be linked to a section.
        /// </summary>
        protected override bool CanBeUsed(DMLink aLink, DMObject aObject) {
            long[] exceptionPipes = new long[] { DMConstants.pipetype_id_Casing, DMConstants.pipetype_id_Mud_motor, DMConstants.pipetype_id_Riser };
            // Only the PipesSection_Pipe link is filtered by pipe type. Every other link follows
            // the base rules.
            if (aLink.Descriptor.Code.Equals("PipesSection_Pipe")) {
                return ((aObject as Pipe).PipeType != null && Array.IndexOf(exceptionPipes, (aObject as Pipe).PipeType.ID) == -1);
            }
            return base.CanBeUsed(aLink, aObject);
        }

        public CementPlugPlacing(DMObjectList aList) : base(aList) { }

        public DMObjectList PipeString
        {
            get { return Childs("CPP_PipesSections"); }
        }

        public override DMObjectList PipesSections
        {
            get { return PipeString; }
        }

        /// <summary>
        /// The pipe column may reach the plug's top, so a top MD of 2500 allows 2500.
        /// </summary>
        public override double? sMaxColumnLength
        {
            get { return sTopMD; }
        }

        public override bool IsFirstSectionPipeCalculated
        {
            get { return true; }
        }
        /// <summary>
        /// Accepts every pipe here, because the type filtering is done in CanBeUsed.
        /// </summary>
        public override bool CanBeUsedPipeInColumn(Pipe pipe)
        {
            return true;

        }

        /// <summary>
        /// Top and Bottom expose the MD interval through IDepthInterval.
        /// </summary>
        public double Top { get { return sTopMD; } }
        public double? Bottom { get { return sBottomMD; } }
        /// <summary>
        /// The plug is set in the well section of its owning rig activity.
        /// </summary>
        public IDepthInterval ParentDepthInterval { get { return (Owner as RigActivity).WellSection; } }
    }

}
