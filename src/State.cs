/*
 * Data-model record with a stored name whose owner is exposed as a Country; the as-cast yields
 * null when the owner is of another type.
 */
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel
{
	[RealisationOf("State")]
	public class State: DMObject
	{
		#region Construction and Initializations

		public State(DMObjectList aList): base(aList){}

		#endregion

		#region Name Atributos de Descriçăo
		
		public string Name
		{
			get { return GetAsString("Name"); }
			set { SetValue("Name", value); }
		}

		#endregion
		
		#region Property
		
		public Country Country { get { return this.Owner as Country; } }
		#endregion
	}
}
