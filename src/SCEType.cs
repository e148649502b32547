/*
 * Named type record for SCE units, listed under DM_SCETypes and linked from SCEUnit through the
 * SCEUnit_SCEType relation.
 */
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel
{
    [RealisationOf("SCEType")]
    public class SCEType : DMObject
    {
        public string Name
        {
            get { return GetAsString("Name"); }
            set { SetValue("Name", value); }
        }

        public SCEType(DMObjectList aList)
            : base(aList)
        {
        }

        public static DMObjectList Objects(DataManager dm)
        {
            return dm.GetObjects("DM_SCETypes");
        }
    }
}
