// The host's part in business rules: the messages of the rules attached to an object's entity,
// attributes and relationships that the object fails now, in metadata order.
using System;
using System.Collections.Generic;
using Kernel.Data;
using Kernel.Description;
using Attribute = Kernel.Description.Attribute;

namespace Host
{
	public static class Rules
	{
		public static IEnumerable<string> Failing(DMObject aObject)
		{
			var result = new List<string>();
			foreach (AttachedBusinessRule abr in aObject.Descriptor.AttachedBusinessRules)
				Check(abr.BusinessRule, aObject, result);
			foreach (Attribute a in aObject.Descriptor.Attributes)
				foreach (AttachedBusinessRule abr in a.AttachedBusinessRules)
					Check(abr.BusinessRule, aObject, result);
			foreach (RelationShip rs in aObject.Descriptor.AllRelationShips())
				foreach (AttachedBusinessRule abr in rs.AttachedBusinessRules)
					Check(abr.BusinessRule, rs.IsLink ? (object)aObject.GetLink(rs) : aObject.Childs(rs.Code), result);
			return result;
		}

		static void Check(BusinessRule aRule, object aSource, List<string> aResult)
		{
			try
			{
				CustomBusinessRule r = aRule.GetRealisation();
				if (r is IAttributeChangingBR)
					return;
				if (!r.Check(aRule, aSource))
					aResult.Add(aRule.Code + ": " + r.GetMessage(aRule, aSource));
			}
			catch (Exception e)
			{
				aResult.Add(aRule.Code + ": error: " + e.Message);
			}
		}
	}
}
