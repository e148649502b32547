// Stand-in for the Kernel host framework (not available): the base of business-rule
// realisations and the rule interfaces that the Kernel calls.
using System;
using System.Collections.Generic;
using Kernel.Description;
using Attribute = Kernel.Description.Attribute;

namespace Kernel.Data
{
	public class CustomBusinessRule
	{
		/// <summary>True when the data source (an object or a link) passes the rule.</summary>
		public virtual bool Check(BusinessRule aBusinessRule, object aDataSource) { return true; }

		public virtual string GetMessage(BusinessRule aBusinessRule, object aDataSource) { return aBusinessRule.Name; }

		/// <summary>Whether a modification of a descendant asks for this rule of an owner to be checked on that descendant.</summary>
		public virtual bool CanCheckChild(BusinessRule aBusinessRule, CustomModification aModification) { return false; }
	}

	/// <summary>A rule checked before an attribute takes a new value.</summary>
	public interface IAttributeChangingBR
	{
		bool Check(DMObject aObject, Attribute aAttribute, object aNewValue);
	}

	/// <summary>A rule on one attribute of an object.</summary>
	public interface IAttributeBR
	{
		bool Check(DMObject aObject, Attribute aAttribute);
	}

	/// <summary>A rule of an object on an attribute of one of its children.</summary>
	public interface IChildAttributeBR
	{
		bool IsApplicable(DMObject aObject, DMObject aChild, Attribute aAttribute);
		bool Check(DMObject aObject, DMObject aChild, Attribute aAttribute);
		string GetMessage(BusinessRule aBR, DMObject aObject, DMObject aChild, Attribute aAttribute);
	}

	public class CustomModification
	{
		public CustomModification(DMObject aObject) { Object = aObject; }
		public DMObject Object { get; }
	}

	public class ValueChanged : CustomModification
	{
		public ValueChanged(DMObject aObject, Attribute aAttribute) : base(aObject) { Desciptor = aAttribute; }
		public Attribute Desciptor { get; }
	}
}

namespace Kernel.Data
{
	/// <summary>
	/// The Kernel's checking of the rules that concern an object, in metadata order: the rules of
	/// its entity (plain, per attribute for IAttributeBR, per descendant attribute for
	/// IChildAttributeBR), of its attributes and of its relationships, and the rules of its owners
	/// that ask (CanCheckChild) to be checked on it.
	/// </summary>
	public static class BusinessRuleChecker
	{
		public static List<string> GetFailing(DMObject aObject)
		{
			var result = new List<string>();
			foreach (AttachedBusinessRule abr in aObject.Descriptor.AttachedBusinessRules)
				Run(abr.BusinessRule, result, r =>
				{
					if (abr.OnDelete)
						return;
					// A rule that is both an attribute and a child-attribute rule checks both.
					if (r is IAttributeBR)
					{
						foreach (Attribute a in aObject.Descriptor.Attributes)
							if (!((IAttributeBR)r).Check(aObject, a))
								result.Add(abr.BusinessRule.Code + " (" + a.Code + "): " + r.GetMessage(abr.BusinessRule, aObject));
					}
					if (r is IChildAttributeBR)
						CheckDescendants((IChildAttributeBR)r, abr.BusinessRule, aObject, aObject, result);
					else if (!(r is IAttributeBR) && !r.Check(abr.BusinessRule, aObject))
						result.Add(abr.BusinessRule.Code + ": " + r.GetMessage(abr.BusinessRule, aObject));
				});
			foreach (Attribute a in aObject.Descriptor.Attributes)
				foreach (AttachedBusinessRule abr in a.AttachedBusinessRules)
					Run(abr.BusinessRule, result, r =>
					{
						if (r is IAttributeChangingBR)
							return;
						bool ok = r is IAttributeBR ? ((IAttributeBR)r).Check(aObject, a) : r.Check(abr.BusinessRule, aObject);
						if (!ok)
							result.Add(abr.BusinessRule.Code + ": " + r.GetMessage(abr.BusinessRule, aObject));
					});
			foreach (RelationShip rs in aObject.Descriptor.AllRelationShips())
				foreach (AttachedBusinessRule abr in rs.AttachedBusinessRules)
					Run(abr.BusinessRule, result, r =>
					{
						if (abr.OnAdd)
							return;
						object source = rs.IsLink ? (object)aObject.GetLink(rs) : aObject.Childs(rs.Code);
						if (!r.Check(abr.BusinessRule, source))
							result.Add(abr.BusinessRule.Code + ": " + r.GetMessage(abr.BusinessRule, source));
					});
			for (DMObject owner = aObject.Owner; owner != null; owner = owner.Owner)
				foreach (AttachedBusinessRule abr in owner.Descriptor.AttachedBusinessRules)
					Run(abr.BusinessRule, result, r =>
					{
						foreach (Attribute a in aObject.Descriptor.Attributes)
							if (r.CanCheckChild(abr.BusinessRule, new ValueChanged(aObject, a)))
							{
								if (!r.Check(abr.BusinessRule, aObject))
									result.Add(abr.BusinessRule.Code + ": " + r.GetMessage(abr.BusinessRule, aObject));
								break;
							}
					});
			return result;
		}

		static void CheckDescendants(IChildAttributeBR aRule, BusinessRule aBR, DMObject aObject, DMObject aParent, List<string> aResult)
		{
			foreach (RelationShip rs in aParent.Descriptor.AllRelationShips())
			{
				if (rs.IsLink)
					continue;
				foreach (DMObject child in aParent.Childs(rs.Code))
				{
					foreach (Attribute a in child.Descriptor.Attributes)
						if (aRule.IsApplicable(aObject, child, a) && !aRule.Check(aObject, child, a))
							aResult.Add(aBR.Code + " (" + child.Descriptor.Code + " #" + child.ID + "): " + aRule.GetMessage(aBR, aObject, child, a));
					CheckDescendants(aRule, aBR, aObject, child, aResult);
				}
			}
		}

		static void Run(BusinessRule aRule, List<string> aResult, Action<CustomBusinessRule> aCheck)
		{
			try
			{
				aCheck(aRule.GetRealisation());
			}
			catch (Exception e)
			{
				aResult.Add(aRule.Code + ": error: " + e.Message);
			}
		}
	}
}
