/*
 * Caches the result of a calculation delegate and reruns the delegate only when the owner's data
 * manager reports a LastModification value different from the one stored.
 */
using System;
using DataModel;
using Kernel.Data;

namespace DataModel
{
	public class CalcVal
	{
		/// <summary>
		/// Starts at -1 so the first call computes, unless the counter itself is -1.
		/// </summary>
		private int miValue = -1;
		private object svValue;
		private Exception exValue;
		private CalcValueProc CalcValueProc;
		private DMObject Owner;

		public object GetCalcValue()
		{
			if (Owner.List.DataManager.LastModification != miValue)
			{
				miValue = Owner.List.DataManager.LastModification;
				try
				{
					svValue = CalcValueProc();
					exValue = null;
				}
				catch (Exception ex)
				{
					svValue = null;
					// Keeps the failure so later calls with the same counter rethrow it instead of
					// rerunning the delegate.
					exValue = ex;
					throw;
				}
			}
			if (exValue != null)
				throw exValue;
			return svValue;
		}

		public CalcVal(DMObject owner, CalcValueProc calcProc)
		{
			Owner = owner;
			CalcValueProc = calcProc;
		}
	}
}
