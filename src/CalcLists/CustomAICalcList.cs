/*
 * Base list owned by an actual interval, exposing the owner typed as ActualInterval.
 */
using Kernel;
using Kernel.Description;
using Kernel.Data;
using DataModel;
using DataModel;
using System.Windows.Forms;
using CalcLibrary;

namespace DataModel.CalcLists
{
	public class CustomAICalcList : DMCalcObjectList
	{
		public CustomAICalcList(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : 
			base (aDatamanger, aOwner, aDescriptor)
		{
		}

		/// <summary>
		/// Null when the owner is some other kind of object.
		/// </summary>
		public ActualInterval Owner
		{
			get
			{
				return base.Owner as ActualInterval;
			}
		}
	}
}
