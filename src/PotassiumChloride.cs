/*
 * Computes potassium chloride brine results from the stored weight percent KClPW and a stored
 * SpGravity. GetCorrFactor is a cubic in the percent, and GetInitialH2O is 1000 divided by it.
 * Concentration uses the saved SpGravity, and chlorides and salt-water weight scale that
 * concentration. Nothing here calls GetSpGravity.
 */
using System;

namespace DataModel
{
	using System;
	using Kernel;
	using Kernel.Data;

	[RealisationOf("PotassiumChloride")]
	public class PotassiumChloride : DMObject
	{
		public object GetKClConc()
		{
			return sKClPW * 10 * 1000 * SpGravity;
		}

		public object GetSpGravity()
		{
			return 1.000009 + 0.006369465*sKClPW + 0.00001152084 *Math.Pow(sKClPW, 2) + 0.0000003468397 *Math.Pow(sKClPW, 3); 
		}

		public object GetInitialH2O()
		{
			// At 0 percent the factor is 0.9999124, giving about 1000.09.
			return 1000.0/(double)GetCorrFactor();
		}
    public object GetDensity() 
    { 
						return SpGravity * 8.33 * 119.826427; 
		}

    public object GetCorrFactor()
    {
				return 0.9999124+0.003665126*sKClPW + 0.00005886591*Math.Pow(sKClPW, 2) + 0.0000005959789*Math.Pow(sKClPW, 3);
		}

		public object GetChlorides()
		{
			return (double)GetKClConc() * 0.47555;
		}

		public object GetActivity()
		{
			// Cubic in the percent; 0 percent gives 0.999078.
			return 0.999078-0.003816643*sKClPW - 0.00008426952*Math.Pow(sKClPW, 2) + 0.0000002991621*Math.Pow(sKClPW, 3);
		}
		
		public object GetLbsSaltWater() 
		{ 
			return (double)GetKClConc() * (double)GetCorrFactor() * 0.001; 
		}

   #region "Properties definition"
    public double sKClPW
    {
      get { return GetDouble("KClPW", true).Value; }
      set { SetValue("KClPW", value); }
    } // end of KClPW

    public double SpGravity
    {
      get { return GetDouble("SpGravity", true).Value; }
      
    } // end of SpGravity
    #endregion

    public PotassiumChloride(DMObjectList aList) : base(aList)
    {
    }
	}
}
