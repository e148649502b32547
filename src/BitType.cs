/*
 * Named catalog entry for a bit type, with Objects returning the DM_BitTypes list of a data
 * manager.
 */
using Kernel.Data;

namespace DataModel
{
    [Kernel.RealisationOf("BitType")]
    public class BitType : DMObject
    {
        #region Properties
        public string Name
        {
            get
            {
                return GetAsString("Name");
            }
            set
            {
                SetValue("Name", value);
            }
        }
        #endregion Properties

        #region Functions
        public static DMObjectList Objects(DataManager dm)
        {
            return dm.GetObjects("DM_BitTypes");
        }
        #endregion Functions

        public BitType(DMObjectList aList)
            : base(aList)
        {
        }
    }
}
