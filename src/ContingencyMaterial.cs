/*
 * Represents a contingency product line whose quantity is its usage value. Its product, package
 * and price links use ContingencyMaterial_* link codes, and cost handling comes from
 * ProductPackageQuantityCost. MinConc and MaxConc take their value domain from the chosen product,
 * and GetConcMUAbr uses that domain to show the concentration unit abbreviation.
 */
using System;
using Kernel;
using Kernel.Data;
using Kernel.Description;
using DataModel.Links;

namespace DataModel
{
    [RealisationOf("ContingencyMaterial")]
    public class ContingencyMaterial : ProductPackageQuantityCost
    {
        public ContingencyMaterial(DMObjectList aList)
            : base(aList)
        {
        }

        protected override object CalcQuantity()
        {
            // Usage is checked against its business rules, with the flag true, before it becomes
            // the quantity.
            this.CheckAttributeBusinesRulles("Usage", true);

            return sUsage;
        }

        public override Kernel.Description.Domain GetDomain(Kernel.Description.Attribute aAttr)
        {
            // Both concentration attributes share the product's concentration domain; with no
            // product they have no domain. The non-short-circuit | only means both comparisons are
            // evaluated.
            if (aAttr.Code.Equals("MinConc") | aAttr.Code.Equals("MaxConc"))
            {
                if (this.Product != null)
                    return Product.GetConcentrationDomain(this.Product);
                else
                    return null;
            }

            return base.GetDomain(aAttr);
        }
        #region Atributes Value
        public double sUsage
        {
            get
            {
                return this.GetDouble("Usage", true).Value;
            }
            set
            {
                this.SetValue("Usage", value, true); 
            }
        }

        public double? sMinConc
        {
            get
            {
                return this.GetDouble("MinConc", true);
            }
            set
            {
                this.SetValue("MinConc", value, true);
            }
        }

        public double? sMaxConc
        {
            get
            {
                return this.GetDouble("MaxConc", true);
            }
            set
            {
                this.SetValue("MaxConc", value, true);
            }
        }
        #endregion
        public override DMLink ProductLink
        {
            get
            {
                return this.GetLink("ContingencyMaterial_Product");
            }
        }

        public override DMLink PackageLink
        {
            get
            {
                return this.GetLink("ContingencyMaterial_ProductPackage");
            }
        }

        public override PriceLink PriceLink
        {
            get
            {
                return this.GetLink("ContingencyMaterial_ProductPrice") as PriceLink;
            }
        }

        public string GetConcMUAbr()
        {
            if (this.Product != null)
            {
                // The unit comes from MinConc's domain, which also serves MaxConc. With no product
                // or no domain, the result is an empty string.
                Kernel.Description.Domain D = this.GetDomain(this.Descriptor.Attributes["MinConc"]);

                if (D == null)
                    return "";
                else
                    return this.DataManager.GetMUAbreviation(D.ID);
            }
            else
                return "";
        }
    }
}
