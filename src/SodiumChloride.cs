/*
 * Computes sodium chloride brine results from the stored weight percent NaClPW and a stored
 * SpGravity. GetCorrFactor is 1000 over a cubic in the percent, and GetInitialH2O divides 1000 by
 * that factor, so it returns the cubic itself. Concentration uses the saved SpGravity, while
 * GetSpGravity is a separate polynomial that nothing here calls.
 */
using System;

namespace DataModel
{
	using System;
	using Kernel;
	using Kernel.Data;

	[RealisationOf("SodiumChloride")]
	public class SodiumChloride : DMObject
	{
		public object GetNaClConc()
		{
			return sNaClPW * 10 * 1000 * SpGravity;
		}

		public object GetSpGravity()
		{
			return 1.000029 + 0.007077645*sNaClPW + 0.00001569988*Math.Pow(sNaClPW, 2) + 0.000000169733*Math.Pow(sNaClPW, 3) + 0.000000003672277*Math.Pow(sNaClPW, 4);
		}

		public object GetInitialH2O()
		{
			return 1000.0/(double)GetCorrFactor();
		}
    public object GetDensity() 
    { 
						return SpGravity * 8.33 * 119.826427; 
		}

    public object GetCorrFactor()
    {
			// At 0 percent the cubic is 1000.045, giving a factor of about 0.99996.
			return 1000.0 / (1000.045 - 2.912807 * sNaClPW - 0.05641102 * Math.Pow(sNaClPW, 2) + 0.00007858408*Math.Pow(sNaClPW, 3));
		}
		public object GetChlorides()
		{
			return (double)GetNaClConc() * 0.606628;
		}

		public object GetActivity()
		{
			// Cubic in the percent that gives exactly 1 at 0 percent.
			return 1-0.00557492*sNaClPW - 0.0000637742*Math.Pow(sNaClPW, 2)-0.00000300152*Math.Pow(sNaClPW, 3);
		}
		
		public object GetLbsSaltWater() 
		{ 
						return (double)GetNaClConc() * (double)GetCorrFactor() * 0.001; 
		}

   #region "Properties definition"
    public double sNaClPW
    {
      get { return GetDouble("NaClPW", true).Value; }
      set { SetValue("NaClPW", value); }
    } // end of NaClPW
    public double SpGravity
    {
      get { return GetDouble("SpGravity", true).Value; }
      
    } // end of SpGravity
    #endregion

    public SodiumChloride(DMObjectList aList) : base(aList)
   {
    }
	}
}
