// Stand-in for the Kernel host framework (not available): the annotations that the data model
// puts on its members for the host (how a value is stored, which member a calculation is, what
// a calculation depends on, how an object shows itself in short). They carry their arguments.
using System;

namespace Kernel.Data.Serialization
{
	public enum PersistentStoreType { Object, ObjectAttribute }
	public enum MetaMeasureType { Length, Money, Time_Day }
	public enum DMRealisationFunctionType { ParentObject }

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class CalculatorAttribute : System.Attribute { }

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class CalculatorValueCacheAttribute : System.Attribute { }

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class ChildsFieldOwnerAttribute : System.Attribute { }

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class StoredAttribute : System.Attribute
	{
		public StoredAttribute(PersistentStoreType aType) { StoreType = aType; }
		public PersistentStoreType StoreType { get; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class AttributeStoreTypeAttribute : System.Attribute
	{
		public AttributeStoreTypeAttribute(PersistentStoreType aType) { StoreType = aType; }
		public PersistentStoreType StoreType { get; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class MeasureTypeAttribute : System.Attribute
	{
		public MeasureTypeAttribute(MetaMeasureType aType) { MeasureType = aType; }
		public MetaMeasureType MeasureType { get; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class RealisationFunctionAttribute : System.Attribute
	{
		public RealisationFunctionAttribute(DMRealisationFunctionType aType) { FunctionType = aType; }
		public DMRealisationFunctionType FunctionType { get; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class ContainerReferenceAttribute : System.Attribute
	{
		public ContainerReferenceAttribute(string aKind, string aPath) { Kind = aKind; Path = aPath; }
		public string Kind { get; }
		public string Path { get; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class RealisationDepends_OLDAttribute : System.Attribute
	{
		public RealisationDepends_OLDAttribute(params string[] aPaths) { Paths = aPaths; }
		public string[] Paths { get; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class CalcDependsOnAttribute : System.Attribute
	{
		public enum dependsWhere { here }
		public CalcDependsOnAttribute(string aPath, dependsWhere aWhere) { Path = aPath; Where = aWhere; }
		public string Path { get; }
		public dependsWhere Where { get; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public class DisplayShortMemberAttribute : System.Attribute
	{
		public DisplayShortMemberAttribute(string aFormat, params string[] aMembers) { Format = aFormat; Members = aMembers; }
		public string Format { get; }
		public string[] Members { get; }
	}
}
