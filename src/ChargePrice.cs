/*
 * Holds a price linked to an additional charge and names itself after that charge.
 */
using Kernel;
using Kernel.Data;
using Kernel.Description;
using System;

namespace DataModel {
    [RealisationOf("ChargePrice")]
    public class ChargePrice : DMObjectEx {
        public double Price {
            get { return GetDouble("Price", true).Value; }
            set { SetValue("Price", value); }
        }

        public AdditionalCharge AdditionalCharge {
            get { return GetLink("ChargePrice_AdditionalCharge").Object as AdditionalCharge; }
            // Assignment goes through the ChargePrice_AdditionalCharge link, so the getter reads
            // back whatever object is linked.
            set { GetLink("ChargePrice_AdditionalCharge").Object = value; }
        }

        /// <summary>
        /// Falls back to the descriptor name when no charge is linked or the charge's name is
        /// empty.
        /// </summary>
        public override string ToString()
        {
            return (AdditionalCharge != null && AdditionalCharge.Name.Length > 0) ? AdditionalCharge.Name : Descriptor.Name;
        }

        public ChargePrice(DMObjectList aList) : base(aList) { }
    }
}
