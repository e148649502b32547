/*
 * Computes sodium formate brine results from the stored weight percent HCOONaPW and a stored
 * SpGravity. Concentration, initial water and GetCorrFactor chain into GetLbsSaltWater, and each
 * call recomputes from the stored values. GetSpGravity is a separate fifth-degree polynomial in
 * the percent that nothing here calls.
 */
using System;

namespace DataModel
{
	using System;
	using Kernel;
	using Kernel.Data;

	[RealisationOf("SodiumFormate")]
	public class SodiumFormate : DMObject
	{
		public object GetHCOONaConc()
		{
			return sHCOONaPW * 10 * 1000 * SpGravity;
		}

		public object GetSpGravity()
		{
				return 1+0.00470175*sHCOONaPW+ 0.000214101*Math.Pow(sHCOONaPW, 2) - 0.0000121139*Math.Pow(sHCOONaPW, 3)+ 0.000000329461* Math.Pow(sHCOONaPW, 4) - 0.00000000315458* Math.Pow(sHCOONaPW, 5);
		}

		public object GetInitialH2O()
		{
			
			// Equals SpGravity times 10 times (100 minus percent) over 0.9982, so 20 percent at
			// SpGravity 1.2 gives about 961.73.
			return (SpGravity * 1000 - (double)GetHCOONaConc() / 1000.0) / 0.9982;
		}
    public object GetDensity() 
    { 
						return SpGravity * 8.33 * 119.826427; 
		}

    public object GetCorrFactor()
    {
			return 1000.0 / (double)GetInitialH2O();
    }
		public object GetSodium()
		{
			return 0.3380351418908984 * (double)GetHCOONaConc();
		}

		public object GetActivity()
		{
			// Polynomial in the saved SpGravity; at 1.0 it gives about 0.9989.
			return 1+96.2569*SpGravity - 333.241*Math.Pow(SpGravity, 2)+ 433.114* Math.Pow(SpGravity, 3) - 250.17* Math.Pow(SpGravity, 4) + 54.039* Math.Pow(SpGravity, 5);
		}
		
		public object GetLbsSaltWater() 
		{ 
						return (double)GetHCOONaConc() * (double)GetCorrFactor() * 0.001; 
		}

   #region "Properties definition"
    public double sHCOONaPW
    {
      get { return GetDouble("HCOONaPW", true).Value; }
      set { SetValue("HCOONaPW", value); }
    } // end of HCOONaPW

    public double SpGravity
    {
      get { return GetDouble("SpGravity", true).Value; }
      
    } // end of SpGravity
    #endregion
		public SodiumFormate(DMObjectList aList) : base(aList)
   {
    }
	}
}
