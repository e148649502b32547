/*
 * Declares a class whose only member is a public parameterless constructor.
 */
using Kernel;
using Kernel.Data;
using CalcLibrary;

using Kernel.Description;


namespace DataModel
{
	public class DMMessages
	{
		public DMMessages() { }
	}
}
