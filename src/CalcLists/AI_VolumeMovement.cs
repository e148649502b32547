/*
 * Fills an actual interval's VolumeMovement from the accumulated volume accounting of its last mud
 * report, after making sure this list holds at least one item.
 */
using System.Collections.Generic;
using System;
using Kernel;
using Kernel.Description;
using Kernel.Data;
using DataModel;
using DataModel;
using System.Windows.Forms;
using CalcLibrary;

namespace DataModel.CalcLists
{
	[RealisationOf("AI_VolumeMovement")]
	public class AI_VolumeMovement : CustomAICalcList
	{
		public AI_VolumeMovement(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : 
			base (aDatamanger, aOwner, aDescriptor)
		{
		}
		
		protected override void InternalCalculate()
		{
			// An item is created even when no mud report is found, and it is then left as it is.
			if (First == null)
				New();
			
			MudReport MR = Owner.FindLastMudReport();
			
			if (MR != null)
				MR.AccumulatedVolumeAccounting.CopyTo(Owner.VolumeMovement, false);
		}
		
		/// <summary>
		/// Returns a fixed false in place of the base value.
		/// </summary>
		public override bool ClearOld
		{
			get
			{
				return false;
			}
		}
	}
}
