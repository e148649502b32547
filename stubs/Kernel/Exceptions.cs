// Stand-in for the Kernel host framework (not available): the exceptions that the data model
// raises and the checks that raise them. Bounds given to the checks are source values; the
// messages show them in the current unit system.
using System;
using System.Globalization;
using Kernel.Description;
using Attribute = Kernel.Description.Attribute;

namespace Kernel.Data
{
	/// <summary>How a bound is compared; several names stand for the same rule.</summary>
	public enum BoundsRules
	{
		Exclusive = 0,
		Inclusive = 1,
		Above = Exclusive,
		Greater = Exclusive,
		ExcludeMinBound = Exclusive,
		ExcludeStart = Exclusive,
		GreaterOrEqual = Inclusive,
		// The only user (HERecord.TimePoint) is asked for at the 0-stroke first row of every
		// killsheet schedule: the bound is included.
		inNotEq = Inclusive
	}

	/// <summary>An error about an object; an ApplicationException, as callers that catch only those expect.</summary>
	public class ObjectCustomException : ApplicationException
	{
		public ObjectCustomException(DMObject aObject, string aMessage) : base(aMessage) { Object = aObject; }
		public ObjectCustomException(DMObject aObject, string aMessage, Exception aInner) : base(aMessage, aInner) { Object = aObject; }
		public DMObject Object { get; }
	}

	public class ObjectListCustomException : Exception
	{
		public ObjectListCustomException(DMObjectList aList, string aMessage) : base(aMessage) { List = aList; }
		public ObjectListCustomException(DMObjectList aList, string aMessage, Exception aInner) : base(aMessage, aInner) { List = aList; }
		public DMObjectList List { get; }
	}

	/// <summary>A calculated list failed; InnerException (also through Exception) is the cause.</summary>
	public class CalcObjectListException : ObjectListCustomException
	{
		public CalcObjectListException(DMObjectList aList, Exception aInner)
			: base(aList, aInner.Message, aInner) { }
	}

	public class ObjectValueCustomException : ObjectCustomException
	{
		public ObjectValueCustomException(DMObject aObject, string aAttribute, string aMessage) : base(aObject, aMessage) { Attribute = aAttribute; }
		public ObjectValueCustomException(DMObject aObject, string aAttribute, string aMessage, Exception aInner) : base(aObject, aMessage, aInner) { Attribute = aAttribute; }
		public string Attribute { get; }

		internal static string Label(DMObject aObject, string aAttribute)
		{
			Attribute a = aObject == null ? null : aObject.Descriptor.Attributes.Find(aAttribute);
			return a == null ? aAttribute : a.Name;
		}
	}

	public class ObjectValueIsNullException : ObjectValueCustomException
	{
		public ObjectValueIsNullException(DMObject aObject, string aAttribute) : base(aObject, aAttribute, GetMessage(aObject, aAttribute)) { }

		public static string GetMessage(DMObject aObject, string aAttribute)
		{
			return "Value " + Label(aObject, aAttribute) + " is not specified";
		}

		/// <summary>Throws when the attribute has no value.</summary>
		public static void Check(DMObject aObject, string aAttribute)
		{
			if (aObject.GetValue(aAttribute, true) == null)
				throw new ObjectValueIsNullException(aObject, aAttribute);
		}
	}

	public class ObjectValueOutOfBoundsException : ObjectValueCustomException
	{
		public ObjectValueOutOfBoundsException(DMObject aObject, string aAttribute, object aMin, object aMax, BoundsRules aRule)
			: base(aObject, aAttribute, GetMessage(aObject, aObject.Descriptor.Attributes[aAttribute], aMin, aMax, aRule, true)) { }

		static double? D(object v) { return v == null ? (double?)null : Convert.ToDouble(v, CultureInfo.InvariantCulture); }

		/// <summary>Throws when the attribute has no value or lies outside the bounds.</summary>
		public static void Check(DMObject aObject, string aAttribute, object aMin, object aMax = null, BoundsRules aRule = BoundsRules.Exclusive)
		{
			ObjectValueIsNullException.Check(aObject, aAttribute);
			double v = aObject.GetDouble(aAttribute, true).Value;
			double? min = D(aMin), max = D(aMax);
			bool inclusive = aRule == BoundsRules.Inclusive;
			bool ok = (min == null || (inclusive ? v >= min : v > min)) && (max == null || (inclusive ? v <= max : v < max));
			if (!ok)
				throw new ObjectValueOutOfBoundsException(aObject, aAttribute, aMin, aMax, aRule);
		}

		/// <summary>The message for a value out of bounds; with aSource the bounds are source values.</summary>
		public static string GetMessage(DMObject aObject, Attribute aAttribute, object aMin, object aMax = null, BoundsRules aRule = BoundsRules.Exclusive, bool aSource = false)
		{
			Func<object, string> show = b =>
			{
				Description.Domain d = aObject == null ? null : aObject.GetDomain(aAttribute);
				if (d == null || b == null)
					return Convert.ToString(b, CultureInfo.InvariantCulture);
				DataManager dm = aObject.DataManager;
				object shown = aSource ? UnitSystem.GetValueInUS(dm.UnitSystem, d.ID, b) : b;
				return Convert.ToString(shown, CultureInfo.InvariantCulture) + " " + dm.GetMUAbreviation(d.ID);
			};
			string op = aRule == BoundsRules.Inclusive ? " or equal to " : " ";
			string msg = "Value " + aAttribute.Name + " must be";
			if (aMin != null)
				msg += " greater than" + op + show(aMin);
			if (aMin != null && aMax != null)
				msg += " and";
			if (aMax != null)
				msg += " less than" + op + show(aMax);
			return msg;
		}
	}

	public class ObjectRSNotSpecifiedException : ObjectCustomException
	{
		public ObjectRSNotSpecifiedException(DMObject aObject, string aRelationShip)
			: base(aObject, GetMessage(aObject, aRelationShip)) { RelationShip = aRelationShip; }
		public string RelationShip { get; }

		static string GetMessage(DMObject aObject, string aRelationShip)
		{
			RelationShip rs = aObject == null ? null : aObject.Descriptor.FindRS(aRelationShip);
			return (rs == null ? aRelationShip : rs.Name) + " is not specified";
		}

		/// <summary>Throws when the link has no object, or the child list (a relationship that is not a link) is empty.</summary>
		public static void Check(DMObject aObject, string aRelationShip)
		{
			if (!aObject.Descriptor.GetRS(aRelationShip).IsLink)
			{
				if (aObject.Childs(aRelationShip).Count == 0)
					throw new ObjectRSNotSpecifiedException(aObject, aRelationShip);
				return;
			}
			Check(aObject.GetLink(aRelationShip));
		}

		public static void Check(DMLink aLink)
		{
			if (aLink.Object == null)
				throw new ObjectRSNotSpecifiedException(aLink.Owner, aLink.Descriptor.Code);
		}
	}

	public class DMLinkIsMandatoryException : ObjectCustomException
	{
		public DMLinkIsMandatoryException(DMObject aObject, RelationShip aRelationShip) : base(aObject, GetMessage(aObject, aRelationShip)) { }

		public static string GetMessage(DMObject aObject, RelationShip aRelationShip)
		{
			return aRelationShip.Name + " is mandatory";
		}
	}

	/// <summary>Raised by a rule given a data source it does not apply to.</summary>
	public class BRCantBeApliedException : Exception
	{
		public BRCantBeApliedException(BusinessRule aBusinessRule, object aDataSource)
			: base("Business rule " + aBusinessRule.Code + " cannot be applied to " + aDataSource)
		{
			BusinessRule = aBusinessRule;
			DataSource = aDataSource;
		}
		public BusinessRule BusinessRule { get; }
		public object DataSource { get; }
	}
}
