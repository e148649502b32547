/*
 * Models one rig activity held in its AWD owner's AWD_RigActivities list, typed by a byte that
 * selects a bit-run, run-casing or cement-plug child. NewRigActivity sets the type first and then
 * adds the matching child, all inside one undoable modification group. Depth helpers walk the
 * activities listed before this one to derive the hole MD where this one starts. Find picks the
 * activity covering a given time from a list it expects in start-date order.
 */
using System;
using System.Collections.Generic;
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel
{
    [RealisationOf("RigActivity")]
    public class RigActivity : DMObject, ITimeInterval
    {
        public object GetName()
        {
            if (IsBitRun) return BitRun.Name;
            else if (IsRunCasing) return RunCasing.Name;
            else return "Unknown activity";
        }

        public object GetHoleMD()
        {
	        return GetInitialHoleMD();
        }

        public object GetHoleTVD()
        {
            // Uses the flagged MD value and converts it through the linked well section; if either
            // is missing the result is null.
            double? md = sHoleMD;
            return WellSection == null || md == null ? null : (double?)WellSection.GetTVD(md.Value, true);
        }

        public BitRun BitRun
        {
            get { return Childs("RigActivity_BitRun").First as BitRun; }
        }

        public RunCasing RunCasing
        {
            get { return Childs("RigActivity_RunCasing").First as RunCasing; }
        }
        public CementPlugPlacing CementPlug
        {
            get { return Childs("RigActivity_CementPlug").First as CementPlugPlacing; }
        }

        public WellSection WellSection
        {
            get { return GetLink("RigActivity_WellSection").Object as WellSection; }
            set { GetLink("RigActivity_WellSection").Object = value; }
        }

        public AWD AWD
        {
            get { return Owner as AWD; }
        }

        public string Name { get { return GetAsString("Name"); } }

        public bool IsBitRun { get { return ActivityType == ActivityType.BitRun; } }

        public bool IsRunCasing { get { return ActivityType == ActivityType.RunCasing; } }

        /// <summary>
        /// Compares against the literal 2, the same value NewCementPlug passes, so the two must
        /// change together.
        /// </summary>
        public bool IsCementPlug { get { return Type == 2; } }

        public byte Type
        {
            get { return GetByte("Type").Value; }
            set { SetValue("Type", value); }
        }
        
        public string TypeName { get { return GetAsString("Type"); } }

        public ActivityType ActivityType
        {
            get
            {
                // Reads Type once and maps it; any byte other than the two constants yields
                // Unknown.
                byte type = Type;
                if (type == DMConstants.rat_BitRun) return ActivityType.BitRun;
                if (type == DMConstants.rat_RunCasing) return ActivityType.RunCasing;
                return ActivityType.Unknown;
            }
        }

        public DateTime? EndDate
        {
            get { return (DateTime?)GetValue("EndDate"); }
            set { SetValue("EndDate", value); }
        }

        public DateTime StartDate
        {
            // The unboxing cast throws if the stored value is null, so every activity needs a
            // start date.
            get { return (DateTime)GetValue("StartDate"); }
            set { SetValue("StartDate", value); }
        }

        public double? HoleMD { get { return GetDouble("HoleMD"); } }

        public double? HoleTVD { get { return GetDouble("HoleTVD"); } }

        public double? sHoleMD { get { return GetDouble("HoleMD", true); } }

        public double? sHoleTVD { get { return GetDouble("HoleTVD", true); } }

        public static RigActivity NewBitRun(DataManager dm, AWD AWD)
        {
            return NewRigActivity(dm, AWD, DMConstants.rat_BitRun);
        }

        public static RigActivity NewRunCasing(DataManager dm, AWD AWD)
        {
            return NewRigActivity(dm, AWD, DMConstants.rat_RunCasing);
        }

        public static RigActivity NewCementPlug(DataManager dm, AWD AWD)
        {
            return NewRigActivity(dm, AWD, 2);
        }

        private static RigActivity NewRigActivity(DataManager dm, AWD AWD, byte type)
        {
            RigActivity ra = null;
            // Modification count before any change; it is where the group starts and the point
            // undo returns to.
            int m = dm.Modifications.Count;
            try
            {
                ra = AWD.Childs("AWD_RigActivities").New() as RigActivity;
                // Type must be set before the checks below, because IsBitRun, IsRunCasing and
                // IsCementPlug all read it.
                ra.Type = type;
                if (ra.IsBitRun) ra.Childs("RigActivity_BitRun").New();
                else if (ra.IsRunCasing) ra.Childs("RigActivity_RunCasing").New();
                else if (ra.IsCementPlug) ra.Childs("RigActivity_CementPlug").New();
                // Groups every modification made since m into one entry, labelled with the type's
                // display text.
                dm.Modifications.MarkAsGroup(m, string.Format("Created rig activity object [{0}]", ra.TypeName));
                return ra;
            }
            catch
            {
                // On any failure, rolls back every change from this call, including the new
                // activity, then rethrows the original exception.
                dm.Modifications.UndoTo(m);
                throw;
            }
        }


        public RigActivity(DMObjectList aList) : base(aList)
        {
        }

        public static RigActivity Find(DMObjectList aList, DateTime aAtTime)
        {
            // Expects ascending StartDate order: the first activity that starts after the time
            // ends the search with null. Both bounds are inclusive. With 01:00–05:00 and
            // 06:00–open, 04:00 returns the first, 05:30 returns null at the second's start check,
            // and 09:00 returns the second.
            foreach (RigActivity ra in aList)
            {
                if (ra.StartDate > aAtTime) return null;
                if (ra.StartDate <= aAtTime)
                    if ((ra.EndDate == null) || (ra.EndDate.Value >= aAtTime)) return ra;
            }

            return null;
        }

        //Общий код для Activity
        protected override void CopyComplite(DMObject aSource)
        {
            // The copy starts one hour after the end of the last activity in the list and keeps the
            // source's duration: last end 08:00 and a 6.5 h source give 09:00 to 15:30. The source
            // must have an EndDate.
            StartDate = ((RigActivity)this.List.Last).EndDate.Value.AddHours(1);

            EndDate = StartDate.AddHours((((RigActivity)aSource).EndDate.Value - ((RigActivity)aSource).StartDate).TotalHours);
        }

        public double GetInitialHoleMD()
        {
            // Starts from the rig's sRKB, read before the section check, so the owner must be an
            // AWD with a Rig.
            double MD = AWD.Rig.sRKB;
            if (WellSection == null) return MD;
            // Only bit runs before this one count, with sMDOut null read as 0. A run in another
            // section adds at most the branch point: with sRKB 25, a same-section run out at 1200
            // and another-section run out at 3000 branching at 800, MD is max(25, 1200, 800) =
            // 1200.
            foreach (RigActivity ra in List)
            {
                if (ra == this) break;
                if ((ra.BitRun != null) && (ra.WellSection != null))
                {
                    if (ra.WellSection == WellSection) 
                        MD = Math.Max(MD, ra.BitRun.Bit.sMDOut ?? 0);
                    else 
                        MD = Math.Max(MD, 
                            Math.Min(WellSection.GetBranchPoint(ra.WellSection, WellSection),
                                     ra.BitRun.Bit.sMDOut ?? 0));
                }               
            }
            return MD;
        }

        public Kernel.Description.Attribute Start { get { return this.Descriptor.Attributes["StartDate"]; } }

        public Kernel.Description.Attribute End { get { return this.Descriptor.Attributes["EndDate"]; } }
    }
}
