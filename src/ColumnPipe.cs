/*
 * Computes figures for a column of pipe sections: the largest outer diameter among sections that
 * have a pipe, and two length sums that filter sections differently. Subclasses supply the section
 * list and the column-specific rules. DepthInterval finds the interval that contains a depth by
 * scanning the list in order.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Collections;
using System.Windows.Forms;
using CalcLibrary;
using Kernel.Description;
using Kernel.Data;
using Kernel;

namespace DataModel
{
	public abstract class ColumnPipe : DMObjectEx, IColumnPipe
	{
		public ColumnPipe(DMObjectList aList): base(aList)
		{
		}
		public override string ToString()
		{
			return this.Descriptor.Name;
		}
		#region Обязательные реализации
		public abstract DMObjectList PipesSections { get; }
		#endregion

		/// <summary>
		/// Keeps the largest sODm seen so far and skips sections with no pipe. If no section has a
		/// pipe, the result is 0.0, not null.
		/// </summary>
		public object GetMaxOD() {
			double? res = null;
			foreach (PipesSection section in PipesSections)
			{
				if (section.Pipe != null)
				{
					if (res.HasValue)
					{
						if (res.Value < section.Pipe.sODm)
							res = section.Pipe.sODm;
					}
					else res = section.Pipe.sODm;
				}
			}
			return res.HasValue ? res.Value : 0.0;
		}
        #region Class properties
		public double? Length { get { return GetDouble("Length", false); } }

		public double sLength { get { return GetDouble("Length", true).Value; } }

		public double sColumnLengthForCalcFirstSection
		{ 
			get
			{
				double res = 0.0;
				// Skips sections whose Index is 0 or less. For sections indexed 0, 1 and 2 with
				// lengths 100, 200 and 300, the result is 500.
				foreach (PipesSection sec in PipesSections)
				{
					if (sec.Index > 0)
						res += sec.sLength;
				}
				return res;
			}
		}
		public object GetLength()
		{
			double len = 0.0;
			foreach (PipesSection section in PipesSections)
			{
				if (section.IsUsedInColumn)
					len += section.sLength;
			}
			return len;
		}

        #endregion
        public abstract bool CanBeUsedPipeInColumn(Pipe pipe);
		public abstract double? sMaxColumnLength { get; }
		public abstract bool IsFirstSectionPipeCalculated { get; }
	}

	public class DepthInterval
	{
		#region Static methods
		public static IDepthInterval Find(System.Collections.IList aList, double aDepth)
		{
			// Both ends of Top..Bottom count as inside the interval, so a depth on a shared
			// boundary goes to the earlier interval in the list. Returns null if no interval
			// matches.
			foreach (IDepthInterval interval in aList)
			{
				if (interval.Top <= aDepth && interval.Bottom >= aDepth)
					return interval;
			}
			return null;
		}
		#endregion
	}
}
