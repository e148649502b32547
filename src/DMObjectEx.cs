/*
 * Extends DMObject with descriptor lookups by code and with business-rule checks. Each check gets
 * a rule's realisation and calls Check, and on failure calls GetMessage. Attribute and object
 * rules are evaluated against this object, and relationship rules against the link found for that
 * relationship. Loops stop at the first failing rule. Depending on the method, a failure throws
 * ObjectValueCustomException, returns false, or hands back the message text.
 */
using System;
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel
{
	public class DMObjectEx : DMObject
	{
		#region Методы

		// Получить полное имя связи объекта по коду
		public string RSName(string code)
		{
			return Descriptor.GetRS(code).Name;
		}

		// Получить полное имя атрибута объекта по коду
		public string AttributeName(string code)
		{
			return Descriptor.Attributes[code].Name;
		}

		// Получить атрибут объекта по коду
		public Kernel.Description.Attribute Attribute(string code)
		{
			return Descriptor.Attributes[code];
		}
		#endregion

		#region Методы для проверки всех бизнес-правил 

		/// <summary>
		/// Checks every rule attached to the object's descriptor; a failure always throws, with an
		/// empty attribute code in the exception.
		/// </summary>
		public void CheckBusinesRulles()
		{
			foreach (AttachedBusinessRule ABR in Descriptor.AttachedBusinessRules)
			{
				if (!ABR.BusinessRule.GetRealisation().Check(ABR.BusinessRule, this))
					throw new ObjectValueCustomException(this, "",
						ABR.BusinessRule.GetRealisation().GetMessage(ABR.BusinessRule, this));
			}
		}

		/// <summary>
		/// Same check for the single rule attached under aCode.
		/// </summary>
		public void CheckBusinesRulle(string aCode)
		{
			AttachedBusinessRule ABR = Descriptor.AttachedBusinessRules[aCode];
			if (!ABR.BusinessRule.GetRealisation().Check(ABR.BusinessRule, this))
				throw new ObjectValueCustomException(this, "",
					ABR.BusinessRule.GetRealisation().GetMessage(ABR.BusinessRule, this));
		}

		/// <summary>
		/// Relationship rules receive the DMLink, not the object, and the exception names
		/// link.Owner and rsName. Returns true when all rules pass or none are attached.
		/// </summary>
		public bool CheckRSBusinesRulles(string rsName, bool raiseException = true)
		{
			RelationShip rs = Descriptor.GetRS(rsName);
			DMLink link = GetLink(rs);
			foreach (AttachedBusinessRule ABR in rs.AttachedBusinessRules)
			{
				if (!ABR.BusinessRule.GetRealisation().Check(ABR.BusinessRule, link))
				{
					if (raiseException)
						throw new ObjectValueCustomException(link.Owner, rsName,
							ABR.BusinessRule.GetRealisation().GetMessage(ABR.BusinessRule, link));
					else
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Returns the first failing rule's message, or an empty string when every attribute rule
		/// passes.
		/// </summary>
		public string GetMsgCheckAttributeBusinesRulles(string attrName)
		{
			Kernel.Description.Attribute attr = Descriptor.Attributes[attrName];
			foreach (AttachedBusinessRule ABR in attr.AttachedBusinessRules)
			{
				if (!ABR.BusinessRule.GetRealisation().Check(ABR.BusinessRule, this))
				{
					return ABR.BusinessRule.GetRealisation().GetMessage(ABR.BusinessRule, this);
				}
			}
			return "";
		}

		/// <summary>
		/// Thrown exceptions carry attr.Code, which ties the failure to that attribute.
		/// </summary>
		public bool CheckAttributeBusinesRulles(string attrName, bool raiseException = true)
		{
			Kernel.Description.Attribute attr = Descriptor.Attributes[attrName];
			foreach (AttachedBusinessRule ABR in attr.AttachedBusinessRules)
			{
				if (!ABR.BusinessRule.GetRealisation().Check(ABR.BusinessRule, this))
				{
					if (raiseException)
						throw new ObjectValueCustomException(this, attr.Code,
							ABR.BusinessRule.GetRealisation().GetMessage(ABR.BusinessRule, this));
					else
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Non-throwing variant: the first failing message is written to msgException, which is
		/// left unchanged when all rules pass.
		/// </summary>
		public bool CheckAttributeBusinesRulles(string attrName, ref string msgException)
		{
			Kernel.Description.Attribute attr = Descriptor.Attributes[attrName];
			foreach (AttachedBusinessRule ABR in attr.AttachedBusinessRules)
			{
				if (!ABR.BusinessRule.GetRealisation().Check(ABR.BusinessRule, this))
				{
					msgException = ABR.BusinessRule.GetRealisation().GetMessage(ABR.BusinessRule, this);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Checks one relationship rule picked by brCode; here raiseException has no default.
		/// </summary>
		public bool CheckRSBusinesRulle(string rsName, string brCode, bool raiseException)
		{
			RelationShip rs = Descriptor.GetRS(rsName);
			DMLink link = GetLink(rs);
			AttachedBusinessRule ABR = rs.AttachedBusinessRules[brCode];
			if (!ABR.BusinessRule.GetRealisation().Check(ABR.BusinessRule, link))
			{
				if (raiseException)
					throw new ObjectValueCustomException(link.Owner, rsName,
						ABR.BusinessRule.GetRealisation().GetMessage(ABR.BusinessRule, link));
				else
					return false;
			}
			return true;
		}

		/// <summary>
		/// The rule is looked up through the attribute descriptor first, then by brCode.
		/// </summary>
		public bool CheckAttributeBusinesRulle(string aCode, string brCode, bool raiseException)
		{
			AttachedBusinessRule ABR = Descriptor.Attributes[aCode].AttachedBusinessRules[brCode];
			if (!ABR.BusinessRule.GetRealisation().Check(ABR.BusinessRule, this))
			{
				if (raiseException)
					throw new ObjectValueCustomException(this, aCode,
						ABR.BusinessRule.GetRealisation().GetMessage(ABR.BusinessRule, this));
				else
					return false;
			}
			return true;
		}

		/// <summary>
		/// Returns the rule's message without running its Check, so the text is built even when the
		/// rule would pass.
		/// </summary>
		public string AttributeBusinesRulleMessage(string aCode, string brCode)
		{
			AttachedBusinessRule ABR = Descriptor.Attributes[aCode].AttachedBusinessRules[brCode];
			return ABR.BusinessRule.GetRealisation().GetMessage(ABR.BusinessRule, this);
		}
		#endregion

		#region Конструкторы

		public DMObjectEx(DMObjectList aList) : base(aList) { }

		#endregion
	}
}
