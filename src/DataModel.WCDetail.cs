/*
 * Holds one segment of a well construction: top, bottom, outer and inner diameter, and a type
 * code. It copies segments between a data-model list and a CalcLibrary WellConstruction: FillList
 * turns calculated details into new list objects, and FillWC turns list objects back into
 * calculation details. The s-prefixed properties pass true to GetDouble and SetValue. The
 * unprefixed ones pass false and are read-only. Tag lives in a field rather than an attribute.
 */
using Kernel;
using Kernel.Description;
using Kernel.Data;
using CalcLibrary.WellDesign;
using CalcLibrary;

namespace DataModel
{
  [RealisationOf("WCDetail")]
	public class WCDetail : DMObject
	{
		public WCDetail(DMObjectList aList)
			: base(aList)
		{
		}

		/// <summary>
		/// Bottom minus top from the s-prefixed values, e.g. top 100 and bottom 350 give 250.
		/// </summary>
		public object GetLength()
		{
			return sBottom - sTop;
		}

		/// <summary>
		/// Diameters are divided by 1000 before the cylinder volume is taken, e.g. 244.5 and 220.5
		/// become 0.2445 and 0.2205. Length comes from the Length attribute, not from GetLength.
		/// </summary>
		public object GetVolume()
		{
			return Volume.Cilinder(sODm / 1000, sIDm / 1000, sLength);
		}

		/// <summary>
		/// Appends one new object per calculation detail without clearing aList first. The detail
		/// type enum is narrowed to a byte, and Tag is cast to DMObject, so a Tag of another type
		/// throws.
		/// </summary>
		public static void FillList(DMObjectList aList, CalcLibrary.WellDesign.WellConstruction aSource)
		{
			foreach (CalcLibrary.WellDesign.WCDetail detail in aSource.Details)
			{
				WCDetail detail2 = aList.New() as WCDetail;
				detail2.sTop = detail.Top;
				detail2.sBottom = detail.Bottom;
				detail2.sODm = detail.OD;
				detail2.sIDm = detail.ID;
				detail2.DetailType = (byte)detail.DetailType;
				detail2.Tag = (DMObject)detail.Tag;
			}
		}

		/// <summary>
		/// Appends to aWC.Details without clearing it, one calculation detail per list object. The
		/// stored byte is cast back to WCDetailType.
		/// </summary>
		public static void FillWC(DMObjectList aList, CalcLibrary.WellDesign.WellConstruction aWC)
		{
			foreach (WCDetail detail in aList)
			{
				CalcLibrary.WellDesign.WCDetail item = new CalcLibrary.WellDesign.WCDetail(detail.sTop, detail.sBottom, detail.sODm, detail.sIDm, detail.Tag, (CalcLibrary.WellDesign.WCDetailType)detail.DetailType);
				aWC.Details.Add(item);
			}
		}

    #region "Value"

    public double sTop
    {
      get
      {
        return GetDouble("Top", true).Value;
      }
      set
      {
        SetValue("Top", value, true);
      }
    }

    public double sBottom
    {
      get
      {
        return GetDouble("Bottom", true).Value;
      }
      set
      {
        SetValue("Bottom", value, true);
      }
    }

    public double sLength
    {
      get
      {
        return GetDouble("Length", true).Value;
      }
      set
      {
        SetValue("Length", value, true);
      }
    }

    public double sODm
    {
      get
      {
        return GetDouble("ODm", true).Value;
      }
      set
      {
        SetValue("ODm", value, true);
      }
    }

    public double sIDm
    {
      get
      {
        return GetDouble("IDm", true).Value;
      }
      set
      {
        SetValue("IDm", value, true);
      }
    }

    public double Top
    {
      get
      {
        return GetDouble("Top", false).Value;
      }
    }

    public double Bottom
    {
      get
      {
        return GetDouble("Bottom", false).Value;
      }
    }

    public double Length
    {
      get
      {
        return GetDouble("Length", false).Value;
      }
    }

    public double ODm
    {
      get
      {
        return GetDouble("ODm", false).Value;
      }
    }

    public double IDm
    {
      get
      {
        return GetDouble("IDm", false).Value;
      }
    }

    /// <summary>
    /// Holds a CalcLibrary WCDetailType value as a byte. FillList and FillWC convert it in each
    /// direction.
    /// </summary>
    public byte DetailType
    {
      get
      {
        return this.GetByte("DetailType", false).Value;
      }
      set
      {
        SetValue("DetailType", value);
      }
    }

    private DMObject tag;

    /// <summary>
    /// The object the detail was built from (the calculation detail's Tag); held in memory only,
    /// like the calculated list the detail belongs to.
    /// </summary>
    public DMObject Tag
    {
      get { return tag; }
      set { tag = value; }
    }

    #endregion
  }
}
