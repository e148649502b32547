/*
 * Realises CalciumChloride95 on the shared calcium chloride base by setting its two factors to
 * 0.95 and 0.05.
 */
namespace DataModel
{
	using Kernel;
	using Kernel.Data;

	[RealisationOf("CalciumChloride95")]
	public class CalciumChloride95 : _BaseCalciumChloride
	{
		public CalciumChloride95(DMObjectList aList) : base(aList)
		{
			ClorideFactor = 0.95;
			SaltWaterFactor = 0.05;
		}
	}
}
