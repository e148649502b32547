/*
 * Represents a named oil field linked to a concession, with static helpers that reach every field
 * through the data manager's DM_OilFields list.
 */
using System;

using Kernel;
using Kernel.Data;
using Kernel.Data.Serialization;

namespace DataModel
{
    [RealisationOf("OilField")]
    public class OilField : DMObject
    {
        #region Attribites
        #region string Name
        [Stored(PersistentStoreType.ObjectAttribute)]
        public string Name
        {
            get { return GetAsString("Name"); }
            set { SetValue("Name", value); }
        }
        #endregion
        #endregion

        #region Links
        #region public DataModel.Concession Concession
        public Concession Concession
        {
            // Reads and writes go through the OilField_Concession link; the as cast gives null
            // when the link holds no Concession.
            get { return GetLink("OilField_Concession").Object as Concession; }
            set { GetLink("OilField_Concession").Object = value; }
        }
        #endregion
        #endregion

        #region New
         /// <summary>
         /// Creates a new object in the DM_OilFields list and returns it as an OilField.
         /// </summary>
         static public OilField New(DataManager dm)
        {
            return Objects(dm).New() as OilField;
        }
        #endregion

        public OilField(DMObjectList aList)
            : base(aList)
        { }

        static public DMObjectList Objects(DataManager dm)
        {
            return dm.GetObjects("DM_OilFields");
        }
    }
}
