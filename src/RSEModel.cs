/*
 * Named model record holding one RSE child, the first child of the RSEModel_RSE relation. New
 * creates a record through the DM_RSEModels list that Objects returns.
 */
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel
{
    [RealisationOf("RSEModel")]
    public class RSEModel : DMObject
    {
        public RSE RSE
        {
            get { return Childs("RSEModel_RSE").First as RSE; }
        }

        public string Name
        {
            get { return GetAsString("Name"); }
            set { SetValue("Name", value); }
        }

        public static RSEModel New(DataManager dm)
        {
            // The as cast yields null if the list creates an object of another type.
            return Objects(dm).New() as RSEModel;
        }

        public RSEModel(DMObjectList aList) : base(aList)
        {
        }

        public static DMObjectList Objects(DataManager dm)
        {
            return dm.GetObjects("DM_RSEModels");
        }
    }
}
