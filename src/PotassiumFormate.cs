/*
 * Computes potassium formate brine results from the stored weight percent HCOOKPW and a stored
 * SpGravity. Concentration feeds initial water, initial water feeds GetCorrFactor, and
 * GetLbsSaltWater multiplies concentration by that factor, recomputing the chain on each call.
 * Activity is a polynomial in the saved SpGravity.
 */
using System;

namespace DataModel
{
	using System;
	using Kernel;
	using Kernel.Data;

	[RealisationOf("PotassiumFormate")]
	public class PotassiumFormate : DMObject
	{
		public object GetHCOOKConc()
		{
			return sHCOOKPW * 10 * 1000 * SpGravity;
		}

		public object GetSpGravity()
		{
			return 1+0.00636833*sHCOOKPW - 0.0000888773*Math.Pow(sHCOOKPW, 2)+ 0.00000479 *Math.Pow(sHCOOKPW, 3) - 0.00000007874* Math.Pow(sHCOOKPW, 4)+0.000000000453*Math.Pow(sHCOOKPW, 5);
		}

		public object GetInitialH2O()
		{
			// Since concentration is percent times 10000 times SpGravity, this equals SpGravity
			// times 10 times (100 minus percent) over 0.9982. For example, 50 percent at 1.5 gives
			// about 751.35 and a correction factor of about 1.331.
			return (SpGravity * 1000 - (double)GetHCOOKConc() / 1000.0) / 0.9982;
		}
    public object GetDensity() 
    { 
						return SpGravity * 8.33 * 119.826427; 
		}

    public object GetCorrFactor()
    {
			return 1000.0 / (double)GetInitialH2O();
    }

		public object GetPotassium()
		{
			return 0.46479196386115074 * (double)GetHCOOKConc();
		}

		public object GetActivity()
		{
			return -25.3595 + 87.5772 * SpGravity - 109.152 * Math.Pow(SpGravity, 2) + 62.6996* Math.Pow(SpGravity, 3) - 16.013 * Math.Pow(SpGravity, 4)+1.24498* Math.Pow(SpGravity, 5);
		}
		
		public object GetLbsSaltWater() 
		{ 
						return (double)GetHCOOKConc() * (double)GetCorrFactor() * 0.001; 
		}

   #region "Properties definition"
    public double sHCOOKPW
    {
      get { return GetDouble("HCOOKPW", true).Value; }
      set { SetValue("HCOOKPW", value); }
    } // end of HCOOKPW

    public double SpGravity
    {
      get { return GetDouble("SpGravity", true).Value; }
      
    } // end of SpGravity
    #endregion
		public PotassiumFormate(DMObjectList aList) : base(aList)
   {
    }
	}
}
