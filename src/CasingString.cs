/*
 * Models a casing or liner string built from pipe sections and derives its outer diameter, shoe
 * depth and true vertical depths. Hole depth, casing top and MD-to-TVD conversion come from an
 * owner implementing ICasingStringOwner. The TVD getters throw when the owner does not implement
 * it. The byte CasingType attribute selects casing or liner, which changes where MDTop comes from
 * and how long the column may be. Only casing pipes may be placed in the column.
 */
using System;
using Kernel;
using Kernel.Data;
using Kernel.Description;
using System.Windows.Forms;
using CalcLibrary;

namespace DataModel
{
    [RealisationOf("CasingString")]
    public class CasingString : ColumnPipe
    {
        /// <summary>
        /// Only sections used in the column count, and the min and max of their outer diameters are
        /// tracked. Sections of 244.5 and 244.5 return 244.5, while 244.5 and 177.8 raise the
        /// mismatch error.
        /// </summary>
        public object GetODm()
        {
            double? MinODm = null;
            double? MaxODm = null;
            foreach (PipesSection aPipesSection in PipesSections) {
                if (aPipesSection.IsUsedInColumn) {
                    // The first used section seeds both bounds, so a single section always passes
                    // the equality check.
                    if (MinODm == null && MaxODm == null) {
                        MinODm = (double)aPipesSection.GetODm();
                        MaxODm = (double)aPipesSection.GetODm();
                    } else {
                        MinODm = Math.Min((double)MinODm, (double)aPipesSection.GetODm());
                        MaxODm = Math.Max((double)MaxODm, (double)aPipesSection.GetODm());
                    }
                }
            }
            // Both bounds stay null when no section is used in the column.
            if (MinODm == null | MaxODm == null) {
                throw new ObjectValueCustomException(this, "ODm", System.String.Format("Not specified sections of casing string"));
            }
            if (MinODm == MaxODm) {
                return (double)MinODm;
            }
            throw new ObjectValueCustomException(this, "ODm", System.String.Format("Sections of casing string must have the same outer diameter"));
        }

        public object GetTVDTop()
        {
            if (Owner is ICasingStringOwner) {
                // A negative top MD yields null instead of a TVD lookup.
                if (sMDTop >= 0) {
                    return (Owner as ICasingStringOwner).GetTVD(sMDTop, true);
                }
            }
            else {
                throw new ObjectCustomException(Owner, "Object not support interface ICasingStringOwner");
            }
            return null;
        }

        /// <summary>
        /// Shoe MD is the top plus the length, so a top of 1500 and a length of 800 give 2300.
        /// </summary>
        public object GetMDShoe() {
            return sMDTop + sLength;
        }

        public object GetTVDShoe()
        {
            if (Owner is ICasingStringOwner) {
                // Reads the stored MDShoe attribute, not GetMDShoe, before asking the owner for
                // the TVD.
                if (sMDShoe >= 0) {
                    return (Owner as ICasingStringOwner).GetTVD(sMDShoe, true);
                }
            }
            else {
                throw new ObjectCustomException(Owner, "Object not support interface ICasingStringOwner");
            }
            return null;
        }

        /// <summary>
        /// The raw byte is interpreted only through CasingStringType.
        /// </summary>
        private byte Type {
            get { return (byte)GetByte("CasingType", true); }
            set { SetValue("CasingType", value, true); }
        }

        public double sODm {
            get { return GetDouble("ODm", true).Value; }
        }

        public double sMDTop {
            get { return GetDouble("MDTop", true).Value; }
            set { SetValue("MDTop", value, true); }
        }

        public double sMDShoe {
            get { return GetDouble("MDShoe", true).Value; }
        }

        /// <summary>
        /// For a casing, MDTop's source value is the owner's casing top, or 0 when the owner lacks
        /// the interface. Liners and all other attributes defer to the base class.
        /// </summary>
        public override object GetSourceValue(int aIndex, bool aCatchError) {
            if (Descriptor.Attributes[aIndex].Code.Equals("MDTop") && IsCasing)  {
                return Owner is ICasingStringOwner ? (Owner as ICasingStringOwner).GetCasingTop() : 0d;
            }
            return base.GetSourceValue(aIndex, aCatchError);
        }

        public bool CementToBottom {
            get { return GetBoolean("CementToBottom").Value; }
            set { SetValue("CementToBottom", value); }
        }

        /// <summary>
        /// A casing may span the whole hole MD. A liner gets only the part below its top, so a hole
        /// of 3000 and a top of 2200 give 800. An unknown type, a missing hole MD or a top below
        /// the hole all give null.
        /// </summary>
        public override double? sMaxColumnLength {
            get {
                double? holeMD = Owner is ICasingStringOwner ? (Owner as ICasingStringOwner).GetHoleMD() : null;
                if (IsCasing) {
                    return holeMD;
                }

                if (IsLiner && holeMD != null && sMDTop <= (double)holeMD) {
                    return (double)holeMD - sMDTop;
                }
                return null;
            }
        }

        public override DMObjectList PipesSections {
            get { return Childs("CasingString_PipesSections"); }
        }

        public override bool IsFirstSectionPipeCalculated
        {
            get { return false; }
        }

        /// <summary>
        /// Null pipes and pipes not flagged as casing are refused.
        /// </summary>
        public override bool CanBeUsedPipeInColumn(Pipe pipe) {
            return pipe != null && pipe.IsCasing;
        }

        public bool IsLiner {
            get { return CasingStringType == DataModel.CasingStringType.Liner; }
        }

        public bool IsCasing {
            get { return CasingStringType == DataModel.CasingStringType.Casing; }
        }

        public ICasingStringOwner CSOwner {
            get { return Owner as ICasingStringOwner; }
        }

        /// <summary>
        /// Any byte other than the two constants maps to Unknown, which makes both IsCasing and
        /// IsLiner false.
        /// </summary>
        public CasingStringType CasingStringType {
            get {
                byte v = Type;
                if (v == DMConstants.cst_Casing) {
                    return CasingStringType.Casing;
                }
                if (v == DMConstants.cst_Liner) {
                    return CasingStringType.Liner;
                }
                return CasingStringType.Unknown;
            }
        }

        public void CheckWellGeometryAttributes() {
            CheckAttributeBusinesRulles("ODm", true);
            CheckAttributeBusinesRulles("Length", true);
            CheckAttributeBusinesRulles("MDTop", true);
            CheckAttributeBusinesRulles("MDShoe", true);
            
        }

        public override string ToString() {
            string v = "";

            foreach (PipesSection aPipesSection in PipesSections) {
                // Each section adds one line: the type, the string ODm with its hole-size unit,
                // the pipe weight with its pipe-weight unit, and the pipe name. A section without
                // a pipe leaves the weight and name blank.
                v += String.Format("{3} {0}{5}, {1}{4}, {2}; {6}", GetValue("ODm"),
                    aPipesSection.Pipe != null ? aPipesSection.Pipe.GetValue("Weight") : string.Empty,
                    aPipesSection.Pipe != null ? aPipesSection.Pipe.GetValue("Name") : string.Empty,
                    CasingStringType, DataManager.GetMUAbreviation(DMConstants.domain_PipeWeight), DataManager.GetMUAbreviation(DMConstants.domain_HoleSize),
                    Environment.NewLine);
            }
            // With no sections, the text falls back to the type and ODm alone.
            if (v == "") {
                v = String.Format("{0} {1}{2}", CasingStringType, GetValue("ODm"), DataManager.GetMUAbreviation(DMConstants.domain_HoleSize));
            }
            return v;

        }

        public CasingString(DMObjectList aList)
            : base(aList)
        {
        }
    }
}
