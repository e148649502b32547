/*
 * Lookup record for first-section types, listed under DM_RigFirstSectionTypes. IsRiser and
 * IsConductor test the object's ID against fixed constants, so renaming an entry does not change
 * them.
 */
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel
{
    [RealisationOf("RigFirstSectionType")]
    public class RigFirstSectionType : DMObjectEx
    {
        public string Name
        {
            get { return GetAsString("Name"); }
            set { SetValue("Name", value); }
        }

        public bool IsRiser { get { return ID==DMConstants.rfst_Raiser; } }
        public bool IsConductor { get { return ID==DMConstants.rfst_Conductor; } }

        public RigFirstSectionType(DMObjectList aList)
            : base(aList)
        {
        }

        public static DMObjectList Objects(DataManager dm)
        {
            return dm.GetObjects("DM_RigFirstSectionTypes");
        }
    }
}
