/*
 * Named rock-age record whose Name is read and written by attribute code. Objects returns the
 * DM_RockAges list from the data manager.
 */
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel
{
    [RealisationOf("RockAge")]
    public class RockAge : DMObject
    {
        public string Name
        {
            get { return GetAsString("Name"); }
            set { SetValue("Name", value); }
        }

        public RockAge(DMObjectList aList)
            : base(aList)
        {
        }

        public static DMObjectList Objects(DataManager dm)
        {
            return dm.GetObjects("DM_RockAges");
        }
    }
}
