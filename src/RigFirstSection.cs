/*
 * Describes a rig's first section, owned by a Rig and linked to a Pipe. GetODm and GetIDm take the
 * diameters from the linked pipe. GetSourceValue derives Length from the rig, instead of the
 * stored attribute, in two cases. Riser or conductor status and the display name come from the
 * rig's RigType, with a null check at each step.
 */
using System;
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel
{
    [RealisationOf("RigFirstSection")]
    public class RigFirstSection : DMObjectEx
    {
        public object GetODm()
        {
            // Null when no pipe is linked; otherwise the pipe's sODm, boxed as a nullable double.
            return Pipe == null ? null : (double?)Pipe.sODm;
        }

        public object GetIDm()
        {
            return Pipe == null ? null : (double?)Pipe.sIDm;
        }

        public Pipe Pipe
        {
            get { return GetLink("RigFirstSection_Pipe").Object as Pipe; }
            set { GetLink("RigFirstSection_Pipe").Object = value; }
        }

        public Rig Rig
        {
            get { return Owner as Rig; }
        }

        public double ODm
        {
            // The plain and s-prefixed properties read the same attribute code and differ only in
            // the flag passed as true.
            get { return GetDouble("ODm").Value; }
            set { SetValue("ODm", value); }
        }

        public double IDm
        {
            get { return GetDouble("IDm").Value; }
            set { SetValue("IDm", value); }
        }

        public double Length
        {
            get { return GetDouble("Length").Value; }
            set { SetValue("Length", value); }
        }

        public double BOPStackLength
        {
            get { return GetDouble("BOPStackLength").Value; }
            set { SetValue("BOPStackLength", value); }
        }

        public double? sODm
        {
            get { return GetDouble("ODm", true); }
            set { SetValue("ODm", value, true); }
        }

        public double? sIDm
        {
            get { return GetDouble("IDm", true); }
            set { SetValue("IDm", value, true); }
        }

        public double sLength
        {
            get { return GetDouble("Length", true).Value; }
            set { SetValue("Length", value, true); }
        }

        public double sBOPStackLength
        {
            get { return GetDouble("BOPStackLength", true).Value; }
            set { SetValue("BOPStackLength", value, true); }
        }

        public override object GetSourceValue(int aIndex, bool aCatchError)
        {
            // For Length with an owning rig, no pipe gives 0.0 and a first-section riser gives
            // sRKB minus sBOPStackLength, e.g. 30 − 12 = 18. Any other attribute, no rig, or a
            // linked pipe without a riser falls through to the base value.
            if (Descriptor.Attributes[aIndex].Code.Equals("Length"))
                if (Rig != null)
                {
                    if (Pipe == null) return 0.0;
                    else if (Rig.IsFirstSectionRiser) return Rig.sRKB - sBOPStackLength;
                }

            return base.GetSourceValue(aIndex, aCatchError);
        }

        public bool IsRiser
        {
            get { return Rig != null && Rig.RigType != null && Rig.RigType.IsFirstSectionRiser; }
        }

        public bool IsConductor
        {
            get { return Rig != null && Rig.RigType != null && Rig.RigType.IsFirstSectionConductor; }
        }

        public override string ToString()
        {
            if (Rig == null || Rig.RigType == null || Rig.RigType.RigFirstSectionType == null)
                return Descriptor.Name;
            return Rig.RigType.RigFirstSectionType.Name;
        }

        public RigFirstSection(DMObjectList aList)
            : base(aList)
        {
        }
    }
}
