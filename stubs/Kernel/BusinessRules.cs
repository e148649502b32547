// Stand-in for the Kernel host framework (not available): the base of business-rule
// realisations and the rule interfaces that the Kernel calls.
using Kernel.Description;
using Attribute = Kernel.Description.Attribute;

namespace Kernel.Data
{
	public class CustomBusinessRule
	{
		/// <summary>True when the data source (an object or a link) passes the rule.</summary>
		public virtual bool Check(BusinessRule aBusinessRule, object aDataSource) { return true; }

		public virtual string GetMessage(BusinessRule aBusinessRule, object aDataSource) { return aBusinessRule.Name; }

		/// <summary>Whether a modification of a child asks for the rule to be checked.</summary>
		public virtual bool CanCheckChild(BusinessRule aBusinessRule, CustomModification aModification) { return true; }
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
