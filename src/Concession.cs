/*
 * Data-model object for a concession, holding a name and links to a state and a country. Objects
 * returns the data manager's DM_Concessions list.
 */
using System;
using Kernel;
using Kernel.Data;

namespace DataModel
{
    [RealisationOf("Concession")]
    public class Concession : DMObject
    {
        public Concession(DMObjectList aList)
            : base(aList)
        {
        }

        public State State
        {
            get
            {
                return this.GetLink("Concession_State").Object as State;
            }
            set
            {
                this.GetLink("Concession_State").Object = value;
            }
        }

        public Country Country
        {
            get
            {
                return this.GetLink("Concession_Country").Object as Country;
            }
            set
            {
                this.GetLink("Concession_Country").Object = value;
            }
        }

        public string Name 
        {
            get
            {
                return this.GetAsString("Name");
            }
            set
            {
                this.SetValue("Name", value);
            }
        }

       
        /// <summary>
        /// Static lookup of the whole concession list from the given data manager, with no
        /// filtering.
        /// </summary>
        public static Kernel.Data.DMObjectList Objects(DataManager dm)
        {
            return dm.GetObjects("DM_Concessions");
        }
    }
}
