/*
 * Computes magnesium chloride brine results from two stored inputs, the weight percent MgChl2PW
 * and the value MgChl2H2O, plus a stored SpGravity. Concentration, chlorides and salt water scale
 * the stored MgChl2H2O directly rather than calling GetMgChl2H2O, which itself uses the saved
 * SpGravity. Initial water is 1000 over GetCorrFactor1 minus salt water, and GetCorrFactor2
 * inverts that, so results needing the second factor run the whole chain.
 */
using System;

namespace DataModel
{
	using System;
	using Kernel;
	using Kernel.Data;

	[RealisationOf("MagnesiumChloride")]
	public class MagnesiumChloride : DMObject
	{
		public object GetMgChl2Conc()
		{
			return sMgChl2H2O * 0.4683519;
		}
		public object GetMgChl2H2O()
		{
			return sMgChl2PW * SpGravity * 21.3483 * 1000;
		}

		public object GetSpGravity()
		{
			return 0.9997995 + 0.008167108*sMgChl2PW + 0.00002663247*Math.Pow(sMgChl2PW, 2) + 0.0000003679974*Math.Pow(sMgChl2PW, 3);	
		}

		public object GetInitialH2O()
		{
			// At 0 percent, GetCorrFactor1 is 1.000114, which gives about 999.886 before salt
			// water is subtracted.
			return 1000.0/(double)GetCorrFactor1() - (double)GetSaltWater();
		}

    public object GetDensity() 
    { 
						return SpGravity * 8.330636 * 119.826427; 
    }

    public object GetCorrFactor1()
    {
			
			return 1.000114+0.001889471*sMgChl2PW + 0.000048256*Math.Pow(sMgChl2PW, 2)+ 0.0000006255586*Math.Pow(sMgChl2PW, 3);
		}

		public object GetCorrFactor2()
		{
			return 1000.0 / (double)GetInitialH2O();
		}

		public object GetChlorides()
		{
			return sMgChl2H2O * 0.3487237;
		}
		public object GetSaltWater()
		{
			return sMgChl2H2O * 0.531648 / 1000;
		}

		public object GetActivity()
		{
			// Returns 0 whatever the inputs.
			return 0d;
		}
		
		public object GetLbsSaltWater() 
		{ 
						return sMgChl2PW * SpGravity * 3.5 * (double)GetCorrFactor2() * 2.13483 * 2.851249349;
		}

   #region "Properties definition"
    public double sMgChl2PW
    {
      get { return GetDouble("MgChl2PW", true).Value; }
      set { SetValue("MgChl2PW", value); }
    } // end of MgChl2PW
    public double sMgChl2H2O
    {
      get { return GetDouble("MgChl2H2O", true).Value; }
      set { SetValue("MgChl2H2O", value); }
    } // end of MgChl2H2O

    public double SpGravity
    {
      get { return GetDouble("SpGravity", true).Value; }
      
    } // end of SpGravity
    #endregion

    public MagnesiumChloride(DMObjectList aList) : base(aList)
    {
    }
	}
}
