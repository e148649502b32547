using Kernel;
using Kernel.Forms;
using Kernel.Data;
using Kernel.Data.Query;
using CalcLibrary;

using DataModel.Lists;
using Kernel.Forms.FormEditValue;
using Kernel.Forms.FormView.Tabs;
using Kernel.Description;
using Kernel.Forms.FormView;


namespace DataModel
{
	/// <summary>
	/// Holds no members at present.
	/// </summary>
	public class DMMessages
	{
		public DMMessages() { }
	}
}
