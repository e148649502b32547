/*
 * A named numeric value with a unit text, plus lookups that find an attribute in a list by name
 * without regard to case.
 */
using System;

using Kernel;
using Kernel.Data;
using Kernel.Data.Serialization;

namespace DataModel
{
    [RealisationOf("OptionalAttribute")]
    [DisplayShortMember("{0}    {1} {2}", "Name", "siValue, measure", "MeasureUnit, -")]
    public class OptionalAttribute : DMObject
    {
        public OptionalAttribute(DMObjectList aList)
            : base(aList)
        { }

        #region Attribites
        #region public double Value
        public double Value
        {
            get { return (double)GetDouble("Value"); }
            set { SetValue("Value", value); }
        }
        #endregion

        #region public string Name
        public string Name
        {
            get { return GetAsString("Name"); }
            set { SetValue("Name", value); }
        }
        #endregion

        #region public string Unit
        public string Unit
        {
            // Unit is stored under the MeasureUnit attribute code.
            get { return GetAsString("MeasureUnit"); }
            set { SetValue("MeasureUnit", value); }
        }
        #endregion
        #endregion

        /// <summary>
        /// Returns the name alone when the unit text is empty, and "Name (Unit)" otherwise, for
        /// example "Density (sg)".
        /// </summary>
        public object GetNameWithMU()
        {
            if (Unit == string.Empty)
                return Name;
            return String.Format("{0} ({1})", Name, Unit);
        }

        /// <summary>
        /// Matches on Name only, ignoring case, and returns the first match in list order, or null
        /// when nothing matches.
        /// </summary>
        public static OptionalAttribute Find(DMObjectList aList, OptionalAttribute aAttribute)
        {
            foreach (OptionalAttribute oa in aList)
                if (String.Compare(aAttribute.Name, oa.Name, true) == 0)
                    return oa;
            return null;
        }

        /// <summary>
        /// Same lookup as the overload above, with the name given directly as a string.
        /// </summary>
        public static OptionalAttribute Find(DMObjectList aList, string aAttribute)
        {
            foreach (OptionalAttribute oa in aList)
                if (String.Compare(aAttribute, oa.Name, true) == 0)
                    return oa;
            return null;
        }
    }
}
