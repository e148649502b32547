/*
 * Holds contact fields (phone, fax, mailing address, e-mail, web site) and a logo image as
 * attributes of a data-model object. The object is displayed through its owner.
 */
using Kernel;
using Kernel.Data;

namespace DataModel
{
    [RealisationOf("ContactDetails")]
    public class ContactDetails : DMObject
    {
        public ContactDetails(DMObjectList aList)
            : base(aList)
        {
        }

        public string Phone
        {
            get
            {
                return this.GetAsString("Phone");
            }
            set
            {
                this.SetValue("Phone", value);
            }
        }
        
        public string Fax
        {
            get
            {
                return this.GetAsString("Fax");
            }
            set
            {
                this.SetValue("Fax", value);
            }
        }
        
        public string MailingAddress
        {
            get
            {
                return this.GetAsString("MailingAddress");
            }
            set
            {
                this.SetValue("MailingAddress", value);
            }
        }
        
        public string eMail
        {
            get
            {
                return this.GetAsString("eMail");
            }
            set
            {
                this.SetValue("eMail", value);
            }
        }
        
        public string WebSite
        {
            get
            {
                return this.GetAsString("WebSite");
            }
            set
            {
                this.SetValue("WebSite", value);
            }
        }

        public System.Drawing.Image LogoImage
        {
            get
            {
                return this.GetImage("LogoImage");
            }
            set
            {
                this.SetValue("LogoImage", value);
            }
        }
		/// <summary>
		/// Shows the owner's text so contact details read as part of their holder. Without an
		/// owner, the descriptor name is used.
		/// </summary>
		public override string ToString()
		{
			return Owner == null ? Descriptor.Name : Owner.ToString();
		}

		protected override void InternalFillNew()
		{
			// New records get empty strings, not null, in all five text fields; the logo is left
			// unset.
			Fax = "";
			Phone = "";
			eMail = "";
			WebSite = "";
			MailingAddress = "";
		}
	}
}
