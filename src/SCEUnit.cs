/*
 * Describes an SCE unit through links to its type, manufacturer organization and screens layout,
 * plus optional numeric attributes. GetDescription joins the attributes that have values into one
 * summary line. Description reads a separately stored attribute.
 */
using System;
using System.Collections.Generic;
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel
{
    [RealisationOf("SCEUnit")]
    public class SCEUnit : DMObject
    {
        public object GetDescription()
        {
            // Each non-null field adds a 'label=value; ' segment in a fixed order. Numeric labels
            // come from GetNameWithMU; the layout segment uses the relation's descriptor name and
            // the layout's Name. Values are formatted with the current culture.
            string result =
                (ConesQuantity != null ? String.Format("{0}={1}; ",
                                                       Descriptor.Attributes["ConesQuantity"].
                                                           GetNameWithMU(DataManager), ConesQuantity) : "") +
                (ConeSize != null ? String.Format("{0}={1}; ",
                                                  Descriptor.Attributes["ConeSize"].GetNameWithMU(DataManager),
                                                  ConeSize) : "") +
                (ScreensQuantity != null ? String.Format("{0}={1}; ",
                                                         Descriptor.Attributes["ScreensQuantity"].
                                                             GetNameWithMU(DataManager), ScreensQuantity) : "") +
                (SCEScreensLayout != null ? String.Format("{0}={1}; ",
                                                          Descriptor.GetRS("SCEUnit_SCEScreensLayout").Name,
                                                          SCEScreensLayout.Name) : "") +
                (RPM != null ? String.Format("{0}={1}; ",
                                             Descriptor.Attributes["RPM"].GetNameWithMU(DataManager), RPM) : "");

            // Drops the trailing separator: with only ConesQuantity 4 and RPM 1800 set, 'A=4;
            // B=1800; ' becomes 'A=4; B=1800', where A and B are the two labels. With nothing set
            // the result is empty and nothing is removed.
            if (result.EndsWith("; ")) result = result.Remove(result.LastIndexOf("; "));

            return result;
        }        

        public SCEType SCEType
        {
            get { return GetLink("SCEUnit_SCEType").Object as SCEType; }
            set { GetLink("SCEUnit_SCEType").Object = value; }
        }

        public Organization Manufacturer
        {
            get { return GetLink("SCEUnit_Manufacturer").Object as Organization; }
            set { GetLink("SCEUnit_Manufacturer").Object = value; }
        }

        public SCEScreensLayout SCEScreensLayout
        {
            get { return GetLink("SCEUnit_SCEScreensLayout").Object as SCEScreensLayout; }
            set { GetLink("SCEUnit_SCEScreensLayout").Object = value; }
        }


        public string Name
        {
            get { return GetAsString("Name"); }
            set { SetValue("Name", value); }
        }

        public string Description
        {
            // Read-only stored text, independent of GetDescription.
            get { return GetAsString("Description"); }
        }

        public double? RPM
        {
            get { return GetDouble("RPM"); }
            set { SetValue("RPM", value); }
        }

        public double? ConeSize
        {
            get { return GetDouble("ConeSize"); }
            set { SetValue("ConeSize", value); }
        }

        /// <summary>
        /// Nullable, so GetDescription skips an unset value instead of printing zero.
        /// </summary>
        public int? ConesQuantity
        {
            get { return GetInt32("ConesQuantity"); }
            set { SetValue("ConesQuantity", value); }
        }

        public int? ScreensQuantity
        {
            get { return GetInt32("ScreensQuantity"); }
            set { SetValue("ScreensQuantity", value); }
        }

        public SCEUnit(DMObjectList aList)
            : base(aList)
        {
        }
    }
}
