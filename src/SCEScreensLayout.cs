/*
 * Named screens-layout record reached through the DM_SCEScreensLayouts list. SCEUnit links to one
 * and prints its Name in its description.
 */
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel
{
    [RealisationOf("SCEScreensLayout")]
    public class SCEScreensLayout : DMObject
    {
        public string Name
        {
            get { return GetAsString("Name"); }
            set { SetValue("Name", value); }
        }

        public static DMObjectList Objects(DataManager dm)
        {
            return dm.GetObjects("DM_SCEScreensLayouts");
        }

        public SCEScreensLayout(DMObjectList aList)
            : base(aList)
        {
        }
    }
}
