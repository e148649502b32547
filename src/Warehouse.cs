/*
 * Named data-model record whose text form is its name or, when the name is empty, the descriptor's
 * name.
 */
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel
{
	[RealisationOf("Warehouse")]
	public class Warehouse: DMObject
	{
		#region Construção 

		public Warehouse(DMObjectList aList) : base(aList){}
		
		#endregion
		
		#region Nome
		public string Name
		{
			get {return GetAsString("Name");}
			set {SetValue("Name", value);}
		}
		#endregion

		public override string ToString()
		{
			if(Name.Length > 0) return Name;
			return Descriptor.Name;
		}
	}
}
