/*
 * Base for step reference lists. Recalculate answers true only while the list is empty, and
 * InternalCalculate creates maxValue × 2 items, setting ItemStepProperty on the i-th item to 0.5 ×
 * i.
 */
using Kernel;
using Kernel.Description;
using Kernel.Data;
using DataModel;
using CalcLibrary;

namespace DataModel.CalcLists
{
	public class _BaseRefList : DMCalcObjectList
	{
		/// <summary>
		/// The default of 54 gives 108 items, from 0.5 up to 54.
		/// </summary>
		protected int maxValue = 54;
		protected override bool Recalculate()
		{
			return Count == 0;
		}
		
		public _BaseRefList(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : 
			base (aDatamanger, aOwner, aDescriptor)
		{
		}
		
		protected virtual string ItemStepProperty
		{
			get
			{
				return "";
			}
		}

		protected override void InternalCalculate()
		{
			double Step = 0.5;
			
			for (int i = 1; i <= maxValue * 2; i++)
				New().SetValue(ItemStepProperty, Step * i, true);
		}
	}
}
