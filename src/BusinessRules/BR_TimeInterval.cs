/*
 * Rules that keep time intervals ordered, for objects implementing ITimeInterval, whose Start and
 * End identify the date attributes. Most classes implement IAttributeChangingBR. Their Check
 * receives a proposed value for one attribute and compares it with the object's current values or
 * with neighbouring objects in its list by Index. BR_TI_AddNew instead checks a whole DMObjectList
 * and passes only when its last object has an end date. Every GetMessage uses the business rule's
 * Name as the format string and fills its placeholders with attribute or entity names.
 */
namespace DataModel.BusinessRules
{
    using System;
	using Kernel;
	using Kernel.Data;
    using Kernel.Description;

	/// <summary>
	/// Business Rule to check if StartDate value is early, than EndDate value
	/// </summary>
	[RealisationOf("BR_TI_StartDateEarlyEndDate")]
	public class BR_TI_StartDateEarlyEndDate : Kernel.Data.CustomBusinessRule, IAttributeChangingBR
	{
		/// <summary>
		/// An empty End passes; otherwise End must be strictly later than Start, so equal dates
		/// fail. A source that is not an ITimeInterval throws, with the rule looked up by name from
		/// the data model.
		/// </summary>
		public override bool Check(Kernel.Description.BusinessRule aBusinessRule, object aDataSource)
		{
            if (!(aDataSource is ITimeInterval))
            {
                throw new BRCantBeApliedException(((aDataSource as DMObject).DataManager.DataModel.BusinessRules)["BR_TI_StartDateEarlyEndDate"], aDataSource);
            }

			ITimeInterval lTI = aDataSource as ITimeInterval;

			return (aDataSource as DMObject).GetValue(lTI.End, true) == null || (DateTime)((aDataSource as DMObject).GetValue(lTI.End, true)) > (DateTime)(aDataSource as DMObject).GetValue(lTI.Start, true);
		}

		/// <summary>
		/// A new Start must be strictly earlier than the current End unless End is empty. A new End
		/// must be empty or strictly later than the current Start. Changes to any other attribute
		/// pass. Example: with End on 1 March, a new Start on 1 March fails and one on 28 February
		/// passes.
		/// </summary>
		public bool Check(DMObject aObject, Kernel.Description.Attribute aAttribute, object aNewValue)
		{
			if (!(aObject is ITimeInterval))
			{
				throw new BRCantBeApliedException((aObject.DataManager.DataModel.BusinessRules)["BR_TI_StartDateEarlyEndDate"], aObject);
			}

			if (aAttribute == (aObject as ITimeInterval).Start)
			{
				return aObject.GetValue((aObject as ITimeInterval).End, true) == null || (DateTime)aNewValue < (DateTime)aObject.GetValue((aObject as ITimeInterval).End, true);
			}
			else if (aAttribute == (aObject as ITimeInterval).End)
			{
				return aNewValue == null || (DateTime)aNewValue > (DateTime)aObject.GetValue((aObject as ITimeInterval).Start, true);
			}

			return true;
		}

		/// <summary>
		/// {0} receives the Start attribute name and {1} the End attribute name.
		/// </summary>
		public override string GetMessage(Kernel.Description.BusinessRule aBusinessRule, object aDataSource)
		{
			return string.Format(aBusinessRule.Name, (aDataSource as ITimeInterval).Start.Name, (aDataSource as ITimeInterval).End.Name);
		}
	}

    /// <summary>
    /// Business Rule prevents empty 'EndDate' attribute for objects other than the last one
    /// </summary>
    [RealisationOf("BR_TI_EmptyEndDate")]
    public class BR_TI_EmptyEndDate : CustomBusinessRule, IAttributeChangingBR
    {
        /// <summary>
        /// A non-empty value always passes. An empty value passes only on the object that is Last
        /// in its List, so only the final interval may be left open.
        /// </summary>
        public bool Check(DMObject aObject, Kernel.Description.Attribute aAttribute, object aNewValue)
        {
            if (!(aObject is ITimeInterval))
            {
                throw new BRCantBeApliedException((aObject.DataManager.DataModel.BusinessRules)["BR_TI_EmptyEndDate"], aObject);
            }

            return aNewValue != null || (aObject == aObject.List.Last);
        }

        /// <summary>
        /// {0} is the object's descriptor name and {1} the End attribute name.
        /// </summary>
        public override string GetMessage(Kernel.Description.BusinessRule aBusinessRule, object aDataSource)
        {
            return string.Format(aBusinessRule.Name, (aDataSource as DMObject).Descriptor.Name, (aDataSource as ITimeInterval).End.Name);
        }
    }

    /// <summary>
    /// Business Rule prevents lowering 'StartDate' attribute for time intervals, than EndDate values of previous object (by index) has
    /// </summary>
    [RealisationOf("BR_TI_StartDateLaterPreviousEndDate")]
    public class BR_TI_StartDateLaterPreviousEndDate : CustomBusinessRule, IAttributeChangingBR
	{
        /// <summary>
        /// The first object in its list passes. Any other object compares the new value against the
        /// End of the object at Index - 1. The comparison is strict, so a start equal to the
        /// previous end fails.
        /// </summary>
        public bool Check(DMObject aObject, Kernel.Description.Attribute aAttribute, object aNewValue)
        {
            if (!(aObject is ITimeInterval))
            {
                throw new BRCantBeApliedException((aObject.DataManager.DataModel.BusinessRules)["BR_TI_StartDateLaterPreviousEndDate"], aObject);
            }

            return aObject == aObject.List.First ||
                (DateTime)aObject.List[aObject.Index - 1].GetValue((aObject as ITimeInterval).End, true) < (DateTime)aNewValue;
        }

		/// <summary>
		/// Placeholders take the Start name, the End name and the descriptor name, in that order.
		/// </summary>
		public override string GetMessage(Kernel.Description.BusinessRule aBusinessRule, object aDataSource)
		{
            return string.Format(aBusinessRule.Name, (aDataSource as ITimeInterval).Start.Name, (aDataSource as ITimeInterval).End.Name, (aDataSource as DMObject).Descriptor.Name);
		}
	}

    /// <summary>
    /// Business Rule prevents setting 'EndDate' attribute to a value not earlier than StartDate of the next object (by index);
    /// an empty value and the last object are always accepted.
    /// </summary>
    [RealisationOf("BR_TI_EndDateYearlyNextStartDate")]
    public class BR_TI_EndDateYearlyNextStartDate : CustomBusinessRule, IAttributeChangingBR
    {
        /// <summary>
        /// An empty value passes, and so does the last object. Otherwise the object at Index + 1
        /// must start strictly after the new value, so an end equal to the next start fails.
        /// </summary>
        public bool Check(DMObject aObject, Kernel.Description.Attribute aAttribute, object aNewValue)
        {
            if (!(aObject is ITimeInterval))
            {
                throw new BRCantBeApliedException((aObject.DataManager.DataModel.BusinessRules)["BR_TI_EndDateYearlyNextStartDate"], aObject);
            }

            return aNewValue == null || (aObject == aObject.List.Last ||
                (DateTime)aObject.List[aObject.Index + 1].GetValue((aObject as ITimeInterval).Start, true) > (DateTime)aNewValue);
        }

        /// <summary>
        /// The argument order is End name, Start name, then descriptor name, which differs from the
        /// start-date rule above.
        /// </summary>
        public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
        {
            return string.Format(aBusinessRule.Name, (aDataSource as ITimeInterval).End.Name, (aDataSource as ITimeInterval).Start.Name, (aDataSource as DMObject).Descriptor.Name);
        }
    }

    /// <summary>
    /// Business Rule prevents adding new objects to yearly time intervals if the last has empty end date
    /// </summary>
    [RealisationOf("BR_TI_AddNew")]
    public class BR_TI_AddNew : CustomBusinessRule
    {
        /// <summary>
        /// An empty list, where Last is null, passes. Otherwise the last object's End must be
        /// non-empty, so a list whose last interval is open fails.
        /// </summary>
        public override bool Check(BusinessRule aBusinessRule, object aDataSource)
        {
            DMObjectList lList = aDataSource as DMObjectList;
            return lList.Last == null || lList.Last.GetValue((lList.Last as ITimeInterval).End, true) != null;
        }

        /// <summary>
        /// {0} is the name of the list descriptor's Entity_2.
        /// </summary>
        public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
        {
            return string.Format(aBusinessRule.Name, (aDataSource as DMObjectList).Descriptor.Entity_2.Name);
        }
    }
}
