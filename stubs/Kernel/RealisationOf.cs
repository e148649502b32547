// Stand-in for the Kernel host framework (not available): binds a metadata code (entity, link,
// calculated list or business rule) to the class that realises it.
using System;

namespace Kernel
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
	public class RealisationOfAttribute : System.Attribute
	{
		public RealisationOfAttribute(string aCode) { Code = aCode; }
		public string Code { get; }
	}
}
