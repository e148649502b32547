/*
 * Computes sodium bromide brine results from the stored weight percent NaBrPW and a stored
 * SpGravity. Concentration, initial water and GetCorrFactor combine in GetLbsSaltWater, which also
 * drives the private ActivityFactor used by GetActivity. GetSpGravity is a separate tenth-degree
 * polynomial in the percent, and nothing here calls it.
 */
using System;

namespace DataModel
{
	using System;
	using Kernel;
	using Kernel.Data;

	[RealisationOf("SodiumBromide")]
	public class SodiumBromide : DMObject
	{
		public object GetNaBrConc()
		{
			return sNaBrPW * 10.0 * 1000 * SpGravity;
		}

		public object GetSpGravity()
		{
			return 1.00000077344086 + 0.00773895948886033 *sNaBrPW + 0.0000708551965406625 *Math.Pow(sNaBrPW, 2) - 0.000012221554841562*Math.Pow(sNaBrPW, 3) + 0.00000227139406625435 *Math.Pow(sNaBrPW, 4) - 0.000000212381402202737 * Math.Pow(sNaBrPW, 5)+ 0.0000000117079411291511 *Math.Pow(sNaBrPW, 6) - 0.000000000394990256596008 *Math.Pow(sNaBrPW, 7) + 0.00000000000803038977341679* Math.Pow(sNaBrPW, 8) - 0.0000000000000904217549286172* Math.Pow(sNaBrPW, 9) + 0.000000000000000433318599641602* Math.Pow(sNaBrPW, 10);
		}
		public object GetInitialH2O()
		{			
			// Multiplies by 0.9982 rather than dividing by it. At 100 percent this is 0, and
			// GetCorrFactor then returns infinity under double division.
			return SpGravity * 10.0 * (100.0 - sNaBrPW) * 0.9982;
		}

    public object GetDensity() 
    { 
						return SpGravity * 8.33 * 119.826427; 
    }

    public object GetCorrFactor()
    {
			return 1000.0 / (double)GetInitialH2O();
    }
		public object GetBromides()
		{
			return (double)GetNaBrConc() * 0.776436;
		}


		private double ActivityFactor
		{
			get
			{
				// Recomputed on every read, so GetActivity evaluates the concentration chain five
				// times; 0 percent gives 0.
				return (double)GetLbsSaltWater() / 0.35 / 102.9;
			}
		}

		public object GetActivity()
		{
			// With ActivityFactor 0 the result is 0.9996.
			return 0.9996 - 0.03116 * ActivityFactor - 0.002112 * Math.Pow(ActivityFactor, 2) - 0.00009347 * Math.Pow(ActivityFactor, 3) + 0.00005 * Math.Pow(ActivityFactor, 4) - 0.0000005472 * Math.Pow(ActivityFactor, 5);
		}

		public object GetLbsSaltWater()
		{
			return (double)GetNaBrConc() * (double)GetCorrFactor() * 0.001;
		}

   #region "Properties definition"
    public double sNaBrPW
    {
      get { return GetDouble("NaBrPW", true).Value; }
      set { SetValue("NaBrPW", value); }
    } // end of NaBrPW
    public double SpGravity
    {
      get { return GetDouble("SpGravity", true).Value; }
      
    } // end of SpGravity
		#endregion
		public SodiumBromide(DMObjectList aList) : base(aList)
   {
   }
	}

}
