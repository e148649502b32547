/*
 * Derives calcium nitrate brine results from the weight percent stored as CaNOPW. GetSpGravity
 * turns the percent into a specific gravity. The concentration, water, salt-water and correction
 * results chain on it, each unboxing an earlier object result to double and recomputing it, since
 * nothing is cached. GetActivity instead reads the stored SpGravity value.
 */
using System;

namespace DataModel
{
	using System;
	using Kernel;
	using Kernel.Data;

	[RealisationOf("CalciumNitrate")]
	public class CalciumNitrate : DMObject
	{
		public object GetSpGravity()
		{
			// Fifth-degree polynomial in the percent: 0 gives 0.99915, and 10 gives about 1.0677.
			return 0.99915 + 0.00698967 * sCaNOPW-0.0000464249*Math.Pow(sCaNOPW, 2) +0.00000407689* Math.Pow(sCaNOPW, 3) -0.0000000867730* Math.Pow(sCaNOPW, 4) +0.000000000667653*Math.Pow(sCaNOPW, 5);
		}

		public object GetDensity()
		{
			return (double)GetSpGravity() * 8.333 * 119.826427;
		}

		public object GetCaNOConc()
		{
			// Percent times specific gravity times 10000, so 10 percent at 1.0677 gives about
			// 106768.
			return sCaNOPW * (double)GetSpGravity() * 10 * 1000;
		}

		public object GetCaNOH2O()
		{
			return (double)GetCaNOConc() * 1.43915;
		}

		public object GetSaltWater()
		{
			return ((double)GetCaNOH2O() - (double)GetCaNOConc() / 0.9982) / 1000.0;
		}

		public object GetInitialH2O()
		{
			return ((double)GetSpGravity() * 1000 - (double)GetCaNOConc() / 1000.0) / 0.9982 - (double)GetSaltWater();
		}

    public object GetCorrFactor()
    {
                
			return 1000.0 / (double)GetInitialH2O();
    }

		public object GetNO3()
		{
			return (double)GetCaNOConc() / 1000 * 755.7;
		}

		public object GetLbsSaltWater()
		{
			return (double)GetCaNOConc() / (double)GetInitialH2O();
		}

		public object GetActivity()
		{
										
		    // Uses the saved SpGravity, not GetSpGravity, so the result follows whatever value is
		    // stored under that name.
		    return 10.8699 - 495.33*Math.Pow(SpGravity, 2.5) + 1437.05*Math.Pow(SpGravity, 3) - 997.655*Math.Pow(SpGravity, 3.3) + 57.2551*Math.Pow(SpGravity, 5) - 11.1897*Math.Pow(SpGravity, 6);
		}


    #region "Properties definition"
    public double sCaNOPW
    {
      get { return GetDouble("CaNOPW",true).Value; }
      set { SetValue("CaNOPW", value); }
    } // end of CaNOPW
    public double sCaNOH2O
    {
      get { return GetDouble("CaNOH2O", true).Value; }
      set { SetValue("CaNOH2O", value); }
    } // end of CaNOH2O

    public double SpGravity
    {
      get { return GetDouble("SpGravity", true).Value; }
      
    } // end of SpGravity
    #endregion
    


    public CalciumNitrate(DMObjectList aList) : base(aList)
    {
    }
	}
}
