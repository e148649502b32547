/*
 * Represents organization types stored in DM_OrganizationTypes. Static accessors fetch the fixed
 * service, supplier, operator, contractor, manufacturer and representative office rows by their
 * DMConstants IDs. These are the same constants that Organization's Is* properties compare
 * against, so each accessor returns the type those properties test for, or null if that row is
 * missing or of another class.
 */
using Kernel;
using Kernel.Data;
using Kernel.Data.Serialization;

namespace DataModel
{
    [RealisationOf("OrganizationType")]
    public class OrganizationType : DMObject
    {
        #region Static functions
        #region  public static OrganizationType Service(DataManager dm)
        static public OrganizationType Service(DataManager dm)
        {
            // Looks up the row with the service ID in the type list; the accessors below do the
            // same with their own constants.
            return Objects(dm).GetObject(DMConstants.id_ot_Service) as OrganizationType;
        }
        #endregion
        #region  public static OrganizationType Supplier(DataManager dm)
        static public OrganizationType Supplier(DataManager dm)
        {
            return Objects(dm).GetObject(DMConstants.id_ot_Supplier) as OrganizationType;
        }
        #endregion
        #region  public static OrganizationType Operator(DataManager dm)
        static public OrganizationType Operator(DataManager dm)
        {
            return Objects(dm).GetObject(DMConstants.id_ot_Operator) as OrganizationType;
        }
        #endregion
        #region  public static OrganizationType Contractor(DataManager dm)
        static public OrganizationType Contractor(DataManager dm)
        {
            return Objects(dm).GetObject(DMConstants.id_ot_Contractor) as OrganizationType;
        }
        #endregion
        #region  public static OrganizationType Manufacturer(DataManager dm)
        static public OrganizationType Manufacturer(DataManager dm)
        {
            return Objects(dm).GetObject(DMConstants.id_ot_Manufacturer) as OrganizationType;
        }
        #endregion
        #region  public static OrganizationType RepresentativeOffice(DataManager dm)
        static public OrganizationType RepresentativeOffice(DataManager dm)
        {
            return Objects(dm).GetObject(DMConstants.id_ot_RepresentativeOffice) as OrganizationType;
        }
        #endregion  
        #endregion

        #region Attributes
        #region  public System.string Name

        [Stored(PersistentStoreType.ObjectAttribute)]
        public string Name
        {
            get { return GetAsString("Name"); }
            set { SetValue("Name", value); }
        }
        #endregion        
        #endregion

        static public DMObjectList Objects(DataManager dm)
        {
            // Every static accessor above goes through this list, so they all read from the same
            // data manager that is passed in.
            return dm.GetObjects("DM_OrganizationTypes");
        }

        public OrganizationType(DMObjectList aList)
            : base(aList)
        { }
    }
}
