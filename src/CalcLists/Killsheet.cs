/*
 * Builds the stroke rows for two killsheet tables, adding one HERecord or DPPRecord per increment
 * from zero up to the surface-to-bit stroke count. The count itself is always added as the last
 * row. Both classes share the same loop, and on failure each clears its list and rethrows with the
 * list name.
 */
using System;
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel.CalcLists
{

	[RealisationOf("Killsheet_HERecords")]
	public class Killsheet_HERecords : DMCalcObjectList
	{
		public Killsheet_HERecords(DataManager DM, DMObject aOwner, RelationShip aDescriptor) : base(DM, aOwner, aDescriptor) {}
		public Killsheet Killsheet { get { return Owner as Killsheet; } }

		protected override void InternalCalculate()
		{
			try
			{
				int strokes = 0;
				// The cast truncates, so 1050.7 strokes become 1050. With an increment of 100 the
				// rows are 0, 100, …, 1000 and then 1050. With a total of 0 the loop is skipped
				// and a single 0 row is added.
				int totalStrokes = (int)Killsheet.GetSurfaceToBitStks();
				// The increment is validated before it is used as the loop step.
				Killsheet.CheckAttributeBusinesRulles("StrokeIncrement", true);
				for (; strokes < totalStrokes; strokes += Killsheet.sStrokeIncrement)
					(New() as HERecord).sStrokes = strokes;
				(New() as HERecord).sStrokes = totalStrokes;
			}
			catch (Exception E)
			{
				Clear();
				throw new ApplicationException(String.Format("Error of calculating list '{0}'.\n{1}",
					Descriptor.Name, E.Message));
			}
		}
	}


	//--------------------------------------------------
	[RealisationOf("Killsheet_DPPRecords")]
	public class Killsheet_DPPRecords : DMCalcObjectList
	{
		public Killsheet_DPPRecords(DataManager DM, DMObject aOwner, RelationShip aDescriptor) : base(DM, aOwner, aDescriptor) {}
		public Killsheet Killsheet { get { return Owner as Killsheet; } }

		protected override void InternalCalculate()
		{
			try
			{
				int strokes = 0;
				int totalStrokes = (int)Killsheet.GetSurfaceToBitStks();
				Killsheet.CheckAttributeBusinesRulles("StrokeIncrement", true);
				for (; strokes < totalStrokes; strokes += Killsheet.sStrokeIncrement)
					(New() as DPPRecord).sStrokes = strokes;
				(New() as DPPRecord).sStrokes = totalStrokes;
			}
			catch (Exception E)
			{
				Clear();
				throw new ApplicationException(String.Format("Error of calculating list '{0}'.\n{1}",
					Descriptor.Name, E.Message));
			}
		}
	}
}
