/*
 * Computes potassium carbonate brine results from the stored weight percent K2CO3PW and a stored
 * SpGravity. Concentration, density, potassium and activity use the saved SpGravity. GetSpGravity
 * evaluates its own polynomial in the percent, and the other methods do not call it.
 * GetLbsSaltWater combines concentration with GetCorrFactor, which in turn calls GetInitialH2O.
 */
using System;

namespace DataModel
{
	using System;
	using Kernel;
	using Kernel.Data;

	[RealisationOf("PotassiumCarbonate")]
	public class PotassiumCarbonate : DMObject
	{
		public object GetK2CO3Conc()
		{
			return sK2CO3PW * 10 * 1000 * SpGravity;
		}

		public object GetSpGravity()
		{
				return 1.000153 + 0.008880505*sK2CO3PW + 0.00003184941*Math.Pow(sK2CO3PW, 2) +0.0000002031476 *Math.Pow(sK2CO3PW, 3) - 0.000000001000021*Math.Pow(sK2CO3PW, 4);
		}

		public object GetInitialH2O()
		{
			// Fourth-degree polynomial scaled by 350: at 0 percent it is about 349.63, so
			// GetCorrFactor gives about 1.0011.
			return (0.9989394 - 0.001269800*sK2CO3PW - 0.00004511778*Math.Pow(sK2CO3PW, 2)-0.0000004658432*Math.Pow(sK2CO3PW, 3)+0.0000000009227712*Math.Pow(sK2CO3PW, 4))*350;
		}
    public object GetDensity() 
    { 
						return SpGravity * 8.3445 * 119.826427; 
		}

		public object GetCorrFactor()
		{
			return 350.0 / (double)GetInitialH2O();
		}

		public object GetKPlus()
		{
			return (double)GetK2CO3Conc() * 0.5658466;
		}

		public object GetActivity()
		{
			// Polynomial in the saved SpGravity, not in the percent.
			return 45.0292 - 160.096*SpGravity + 229.043*Math.Pow(SpGravity, 2) - 160.74*Math.Pow(SpGravity, 3) + 55.2529*Math.Pow(SpGravity, 4) - 7.49062*Math.Pow(SpGravity, 5);
		}
		
		public object GetLbsSaltWater() 
		{ 
						return (double)GetK2CO3Conc() * (double)GetCorrFactor() * 0.001; 
		}

   #region "Properties definition"
    public double sK2CO3PW
    {
      get { return GetDouble("K2CO3PW", true).Value; }
      set { SetValue("K2CO3PW", value); }
    } // end of K2CO3PW

    public double SpGravity
    {
      get { return GetDouble("SpGravity", true).Value; }
      
    } // end of SpGravity
    #endregion

    public PotassiumCarbonate(DMObjectList aList) : base(aList)
    {
    }
	}
}
