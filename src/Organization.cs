/*
 * Represents an organization with contact details, contracts, employees and warehouses as
 * children, and a country and an organization type as links. The Is* role properties compare the
 * type's ID with fixed DMConstants IDs, and HasRoleInCountry combines such a test with a country
 * check. Wells lists the wells that point to a representative office, and Save_LogoImage writes
 * the stored logo to a JPEG file through a save dialog.
 */
using System;
using System.Collections.Generic;

using Kernel;
using Kernel.Data;
using Kernel.Data.Serialization;
using Kernel.Description;

using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace DataModel
{
    [RealisationOf("Organization")]
    [DisplayShortMember("{0} (Roles: {3}, {4})", "Name", "LogoImage, picture", "Country.Name, comment", "Roles", "ContactDetails.WebSite, comment")]
    public class Organization : DMObject
    {
        #region Children
        #region public DataModel.ContactDetails ContactDetails
        public ContactDetails ContactDetails
        {
            // First child of the contact details list, or null if there is none.
            get { return Childs("Organization_ContactDetails").First as ContactDetails; }
        }
        #endregion

        #region public DMObjectList Contracts
        public DMObjectList Contracts
        {
            get { return Childs("Organization_Contracts"); }
        }
        #endregion

        #region public DMObjectList Employees
        public DMObjectList Employees
        {
            get { return Childs("Organization_Employees"); }
        }
        #endregion

        #region public DMObjectList Warehouses
        public DMObjectList Warehouses
        {
            get { return Childs("Organization_Warehouses"); }
        }
        #endregion
        #endregion

        #region Links
        #region public DataModel.Country Country
        public Country Country
        {
            get { return GetLink("Organization_Country").Object as Country; }
            set { GetLink("Organization_Country").Object = value; }
        }
        #endregion

        #region public DataModel.OrganizationType OrganizationType
        public OrganizationType OrganizationType
        {
            get { return GetLink("Organization_Type").Object as OrganizationType; }
            set { GetLink("Organization_Type").Object = value; }
        }
        #endregion
        #endregion

        #region Attributes
        #region public string Name
        [Stored(PersistentStoreType.ObjectAttribute)]
        public string Name
        {
            get { return GetAsString("Name"); }
            set { SetValue("Name", value); }
        }
        #endregion         

        #region  public System.Drawing.Image LogoImage
        [Stored(PersistentStoreType.ObjectAttribute)]
        public Image LogoImage
        {
            get { return GetImage("LogoImage"); }
            set { SetValue("LogoImage", value); }
        }
        #endregion
        #endregion

        #region  public bool IsService
        public bool IsService
        {
            // Each Is* property reads OrganizationType.ID directly, so an organization type must
            // be linked before it is used.
            get { return this.OrganizationType.ID == DMConstants.id_ot_Service; }
        }
        #endregion         

        #region  public bool IsSupplier
        public bool IsSupplier
        {
            get { return this.OrganizationType.ID == DMConstants.id_ot_Supplier; }
        }
        #endregion

        #region  public bool IsOperator
        public bool IsOperator
        {
            get { return this.OrganizationType.ID == DMConstants.id_ot_Operator; }
        }
        #endregion     

        #region  public bool IsContractor
        public bool IsContractor
        {
            get { return this.OrganizationType.ID == DMConstants.id_ot_Contractor; }
        }
        #endregion  

        #region public bool IsManufacturer
        public bool IsManufacturer
        {
            get { return this.OrganizationType.ID == DMConstants.id_ot_Manufacturer; }
        }
        #endregion

        #region public bool IsRepresentativeOffice
        public bool IsRepresentativeOffice
        {
            get { return this.OrganizationType.ID == DMConstants.id_ot_RepresentativeOffice; }
        }

        #endregion
        
        #region public bool HasRoleInCountry(long roleID, Country country)
        public bool HasRoleInCountry(long roleID, Country country)
        {
            // Null checks come before each ID access, so a missing type or country on either side
            // gives false instead of failing. Countries are matched by ID, not by reference.
            return OrganizationType != null && OrganizationType.ID == roleID && Country != null && country != null && Country.ID == country.ID;
        }
        #endregion
        #region public System.Collections.Generic.List<DataModel.Well> Wells

        public List<DataModel.Well> Wells
        {
            get 
            {
                // Organizations other than representative offices get an empty list. Otherwise
                // every well in the data manager is scanned and kept when its RepresentativeOffice
                // is this same object.
                List<Well> wells = new List<Well>();
                if (IsRepresentativeOffice)
                {
                    foreach (Well w in Well.Objects(DataManager))
                    {
                        if (w.RepresentativeOffice == this)
                            wells.Add(w);
                    }
                }
                return wells;
            }
        }
#endregion
        
        public void Save_LogoImage()
        {
            // Does nothing when no logo is stored.
            if (LogoImage != null)
            {
                using (SaveFileDialog save = new SaveFileDialog())
                {
                    save.DefaultExt = "jpeg";
                    save.AddExtension = true;
                    save.Title = "Save logo image to disk";
                    save.Filter = "Jpeg files (*.jpeg)|*.jpeg";
                    if (save.ShowDialog() == DialogResult.OK)
                    {
                        // The wait cursor is restored in finally, whether or not the save
                        // succeeds, and a failed save is reported in an error message box instead
                        // of being thrown.
                        Cursor currCursor = Cursor.Current;
                        Cursor.Current = Cursors.WaitCursor;
                        try
                        {
                            LogoImage.Save(save.FileName, ImageFormat.Jpeg);
                        }
                        catch (Exception exc)
                        {
                            MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        finally
                        {
                            Cursor.Current = currCursor;
                        }
                    }
                }
            }
        }

        public override string ToString()
        {
            // Display text falls back from the organization's name to its type's name, and then to
            // the descriptor name when no type is linked.
            if (Name.Length > 0)
                return Name;
            if (OrganizationType == null)
                return Descriptor.Name;
            return OrganizationType.Name;
        }

        static public DMObjectList Objects(DataManager dm)
        {
            return dm.GetObjects("DM_Organizations");
        }

        public Organization(DMObjectList aList)
            : base(aList)
        { }
    }
}
