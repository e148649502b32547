// Stand-in for the Kernel host framework (not available): numeric helpers of the Kernel.
using System;

namespace Kernel
{
	public static class Calculator
	{
		/// <summary>The next multiple of aGrid above aValue.</summary>
		public static double GetNextGridValue(double aValue, double aGrid)
		{
			if (aGrid <= 0)
				throw new ArgumentOutOfRangeException("aGrid", "The grid step must be greater than 0");
			return (Math.Floor(aValue / aGrid + 1e-9) + 1) * aGrid;
		}
	}
}
