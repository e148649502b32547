namespace DataModel
{
  using Kernel;
  using Kernel.Data;
  using System;

  /// <summary>
  /// Class definition for NaAC
  /// </summary>
  [RealisationOf("NaAC")]
  public class NaAC : DMObject
  {
    #region "Properties definition"
    public double sDensity
    {
      get { return GetDouble("Density", true).Value; }
    } // end of Density
    public double sWaterVolume
    {
      get { return GetDouble("WaterVolume", true).Value; }
    } // end of WaterVolume
    public double sSaltWeight
    {
      get { return GetDouble("SaltWeight", true).Value; }
    } // end of SaltWeight
    #endregion
    public NaAC(DMObjectList aList) : base(aList)
   {
    }

    #region "Methods definition"
    ///<summary>This method calculates the value variable SpecificGravity</summary>
    public object GetSpecificGravity()
    {
      // Specific gravity as density over a fixed water density.
      return sDensity / 998.1541394090001;
    }
    ///<summary>This method calculates the value variable FreshWater</summary>
    public object GetFreshWater()
    {
      // CalculateSource takes the water volume as its source value; the returned value is in the
      // source's units.
      return CalculateSource("FreshWater", sWaterVolume); 
    }
    ///<summary>This method calculates the value variable 100NaAcetate</summary>
    public object Get100NaAcetate()
    {
      
      // The ratio of the fresh-water result to sWaterVolume carries the unit scaling into the salt
      // weight. A zero sWaterVolume gives NaN or infinity.
      double lVal = (double)GetFreshWater();
      lVal/=sWaterVolume;
      return sSaltWeight * 2.853009789 * lVal;
    }
    #endregion
  } // end of NaAC

  /// <summary>
  /// Class definition for KAC
  /// </summary>
  [RealisationOf("KAC")]
  public class KAC : DMObject
  {
    #region "Properties definition"
    public double sSpecificGravity
    {
      get { return GetDouble("SpecificGravity", true).Value; }
    } // end of SpecificGravity
    public double sPercentByWeight
    {
      get { return GetDouble("PercentByWeight", true).Value; }
    } // end of PercentByWeight

    public double sKACppm
    {
      get { return GetDouble("KACppm", true).Value; }
    }
    #endregion
    public KAC(DMObjectList aList) : base(aList)
   {
    }

    #region "Methods definition"
    ///<summary>This method calculates the value variable Density</summary>
    public object GetDensity()
    {
      // SG to kg/m3 by ×1000, e.g. SG 1.3 gives 1300.
      return sSpecificGravity * 1000;
    }
    ///<summary>This method calculates the value variable FreshWater</summary>
    public object GetFreshWater()
    {
			
      // Water mass share of density: (100 − 40) × 1300 / 100 = 780 at 40 %.
      double lVal =  (100-sPercentByWeight)*(double)GetDensity()/100;

      // Divided by 1000 before being passed as the source value.
      return CalculateSource("FreshWater", lVal/1000); 
    }
    ///<summary>This method calculates the value variable 100KAcetate</summary>
    public object Get100KAcetate()
    {

			// The denominator repeats the water share from GetFreshWater, so at 100 % it divides
			// by zero.
			return sPercentByWeight * sSpecificGravity * 8.345 * 0.420 * 2.853009789 * (double)GetFreshWater()/((100-sPercentByWeight)*(double)GetDensity()/100)*1000;
    }

		public object GetKACConc()
		{
				// ppm scaled by specific gravity.
				return sKACppm*sSpecificGravity;
		}

    #endregion
  } // end of KAC

  /// <summary>
  /// Class definition for NaNO4
  /// </summary>
  [RealisationOf("NaNO4")]
  public class NaNO4 : DMObject
  {
    #region "Properties definition"
    public double sSpecificGravity
    {
      get { return GetDouble("SpecificGravity", true).Value; }
    } // end of SpecificGravity
    public double sWaterVolume
    {
      get { return GetDouble("WaterVolume", true).Value; }
    } // end of WaterVolume
    public double sSaltWeight
    {
      get { return GetDouble("SaltWeight", true).Value; }
    } // end of SaltWeight
    #endregion
    public NaNO4(DMObjectList aList) : base(aList)
    {
    }

    #region "Methods definition"
    ///<summary>This method calculates the value variable Density</summary>
    public object GetDensity()
    {
      return sSpecificGravity * 1000;
    }
    ///<summary>This method calculates the value variable FreshWater</summary>
    public object GetFreshWater()
    {
      return CalculateSource("FreshWater", sWaterVolume); 
    }
    ///<summary>This method calculates the value variable 100NaNO4</summary>
    public object Get100NaNO4()
    {
      
      double lVal = (double)GetFreshWater();
      lVal/=sWaterVolume;
      // Same pattern as NaAC: weight × constant × unit ratio.
      return sSaltWeight * 2.853009789 * lVal;
    }
    #endregion
  } // end of NaNO4

  /// <summary>
  /// Class definition for NH4Cl
  /// </summary>
  [RealisationOf("NH4Cl")]
  public class NH4Cl : NaNO4
  {
    public NH4Cl(DMObjectList aList) : base(aList)
   {
    }
    #region "Methods definition"

    ///<summary>This method calculates the value variable 100NH4Cl</summary>
    public object Get100NH4Cl()
    {
      
      double lVal = (double)GetFreshWater();
      lVal/=sWaterVolume;
      return sSaltWeight * 2.853009789 * lVal;
    }
    #endregion
  } // end of NH4Cl

  /// <summary>
  /// Class definition for KCl
  /// </summary>
  [RealisationOf("KCl")]
  [RealisationOf("NaCl")]
  [RealisationOf("CaCl2Dry")]
  [RealisationOf("KBr")]
  [RealisationOf("NaBr")]
	public class KCl : NaNO4
  {
    public KCl(DMObjectList aList) : base(aList)
   {
    }
    #region "Methods definition"

    ///<summary>This method calculates the value variable 100Salt</summary>
    public virtual object Get100Salt()
    {
      
      double lVal = (double)GetFreshWater();
      lVal/=sWaterVolume;
      return sSaltWeight * 2.853009789 * lVal;
    }
    #endregion
  } // end of KCl

	/// <summary>
	/// Class definition for NaClWithKCl
	/// </summary>
	[RealisationOf("NaClWithKCl")]
	public class NaClWithKCl: DMObject
	{
		#region "Properties definition"
		public double sKClContent
		{
			get { return GetDouble("KClContent", true).Value; }
		} // end of KClContent
    #endregion
    public NaClWithKCl(DMObjectList aList) : base(aList)
    {
    }
	} // end of NaClWithKCl

	/// <summary>
	/// Class definition for CaCl2Liquid
	/// </summary>
	[RealisationOf("CaCl2Liquid")]
	public class CaCl2Liquid : KCl
	{
    public CaCl2Liquid(DMObjectList aList) : base(aList)
    {
    }
    #region "Methods definition"

    ///<summary>This method calculates the value variable 100Salt</summary>
    public override object Get100Salt()
    {
      
      // Uses the SaltVolume source value rather than the weight formula.
      return CalculateSource("100Salt", GetSourceValue("SaltVolume"));
    }
    #endregion
  } // end of CaCl2Liquid

	/// <summary>
	/// Class definition for KBrWithNaBr
	/// </summary>
	[RealisationOf("KBrWithNaBr")]
	public class KBrWithNaBr : DMObject
	{
		#region "Properties definition"
		public double sSpecificGravity
		{
			get { return GetDouble("SpecificGravity", true).Value; }
		} // end of SpecificGravity
		public double sNaBr
		{
			get { return GetDouble("NaBr", true).Value; }
		} // end of NaBr
		public double sKBr
		{
			get { return GetDouble("KBr", true).Value; }
		} // end of KBr
    #endregion
    public KBrWithNaBr(DMObjectList aList) : base(aList){}

	#region "Methods definition"
	///<summary>This method calculates the value variable Density</summary>
	public object GetDensity()
	{
	  return sSpecificGravity * 1000;
	}

  ///<summary>This method calculates the value variable NaBrVolume</summary>
  public object GetNaBrVolume()
  {
	return CalculateSource("NaBrVolume", sNaBr); 
  }
  
  ///<summary>This method calculates the value variable KBrWeight</summary>
  public object GetKBrWeight()
  {
	// Unit ratio of the NaBr volume result to its input; a zero sNaBr gives NaN.
	double lVal = (double)GetNaBrVolume();
	lVal/=sNaBr;
	return sKBr * 2.853009789 * lVal;
  }
#endregion
  } // end of KBrWithNaBr

  //-----------------------------------------------------------------------------------------------------------------------------
  /// <summary>
  /// Class definition for NaClWithKClForDensity
  /// </summary>
  [RealisationOf("NaClWithKClForDensity")]
  public class NaClWithKClForDensity : DMObject
  {
    #region "Properties definition"
    public double sFactorA
    {
      get { return GetDouble("FactorA", true).Value; }
    } // end of FactorA
    public double sFactorB
    {
      get { return GetDouble("FactorB", true).Value; }
    } // end of FactorB
    public double sDensity
    {
      get { return GetDouble("Density", true).Value; }
    } // end of Density
    #endregion
    public NaClWithKClForDensity(DMObjectList aList) : base(aList){}

    /// <summary>
    /// Fixed per-lb volume factor for KCl in GetFreshWater_bbl.
    /// </summary>
    private const double factorC = 0.00120499845594114;
    private double GetFreshWater_bbl()
    {
      // One barrel minus the volume displaced by each salt.
      return 1 - GetKCl_lb() * factorC - GetNaCl_lb() * sFactorB;
    }

    /// <summary>
    /// Solves the density balance for NaCl pounds per barrel after subtracting the KCl mass.
    /// Multiplying 42 gal by 8.34 gives the water weight.
    /// </summary>
    public double GetNaCl_lb()
    {
			return (sDensity/1000*8.345*42-(1-GetKCl_lb()*factorC)*42*8.34-GetKCl_lb())/(1-sFactorB*42*8.34);
    }

    public double GetKCl_lb()
    {
       // Percent of the brine weight per barrel; Owner must be a NaClWithKCl, otherwise this
       // throws NullReferenceException.
       return Owner.sKClContent/100*CalcLibrary.Converter.Density.kgm3_to_ppg(sDensity)*42; 
    }

    public object GetFreshWater()
    {
      return CalculateSource("FreshWater", GetFreshWater_bbl()); //m3
    }

    public object GetNaCl()
    {
      // Scales the pounds per barrel to the actual fresh-water volume by dividing by the barrel
      // water in m3.
      return CalcLibrary.Converter.Mass.lb_to_kg(GetNaCl_lb()) * ((double)GetFreshWater())  / CalcLibrary.Converter.Volume.bbl_to_m3(GetFreshWater_bbl()); //kg
    }

    public object GetKCl()
    {
      return CalcLibrary.Converter.Mass.lb_to_kg(GetKCl_lb()) * ((double)GetFreshWater()) / CalcLibrary.Converter.Volume.bbl_to_m3(GetFreshWater_bbl()); //kg
    }

    /// <summary>
    /// Hides the base Owner with a typed cast that is null for any other owner type.
    /// </summary>
    public NaClWithKCl Owner
    {
      get { return base.Owner as NaClWithKCl; }
    }
  } // end of NaClWithKClForDensity

  /// <summary>
  /// Class definition for NaClWithCaCl2
  /// </summary>
  [RealisationOf("NaClWithCaCl2")]
  public class NaClWithCaCl2 : DMObject
  {
    #region "Properties definition"
    public double sSpecificGravity
    {
      get { return GetDouble("SpecificGravity", true).Value; }
    } // end of SpecificGravity
    public double sWaterVolume
    {
      get { return GetDouble("WaterVolume", true).Value; }
    } // end of WaterVolume
    public double sCaCl2
    {
      get { return GetDouble("CaCl2", true).Value; }
    } // end of CaCl2
    public double sNaCl
    {
      get { return GetDouble("NaCl", true).Value; }
    } // end of NaCl
    #endregion
    public NaClWithCaCl2(DMObjectList aList) : base(aList){}

    #region "Methods definition"
    ///<summary>This method calculates the value variable FreshWater</summary>
    public object GetFreshWater()
    {
			return CalculateSource("FreshWater", sWaterVolume); //DB units : m3
    }
  

    ///<summary>This method calculates the value variable Density</summary>
    public object GetDensity()
    {
      return sSpecificGravity * 1000;
    }
    ///<summary>This method calculates the value variable CaCl2Volume</summary>
    public object GetCaCl2Volume()
    {
      return CalculateSource("CaCl2Volume", sCaCl2); //DB units : m3
    }

    ///<summary>This method calculates the value variable NaClWeight</summary>
    public object GetNaClWeight()
    {
      
      // A zero sWaterVolume gives NaN or infinity.
      double lVal = (double)GetFreshWater();
      lVal/=sWaterVolume;
      return sNaCl * 2.853009789 * lVal;
    }
    #endregion
  } // end of NaClWithCaCl2
	/// <summary>
	/// Class definition for NaClWithCaCl2Dry
	/// </summary>
	[RealisationOf("NaClWithCaCl2Dry")]
	public class NaClWithCaCl2Dry : NaClWithCaCl2
	{
    public NaClWithCaCl2Dry(DMObjectList aList) : base(aList)
    {
    }
    #region "Methods definition"
    ///<summary>This method calculates the value variable CaCl2Weight</summary>
    public object GetCaCl2Weight()
    {
      
      double lVal = (double)GetFreshWater();
      lVal/=sWaterVolume;
      return sCaCl2 * 2.853009789*lVal;
    }
    
    ///<summary>This method calculates the value variable NaClWeight</summary>
    public new object GetNaClWeight()
    {
      
      double lVal = (double)GetFreshWater();
      lVal/=sWaterVolume;
      return sNaCl * 2.853009789 * lVal;
    }
    #endregion

    #region "Properties definition"
    /// <summary>
    /// Redeclared with new; these read the same fields as the base properties.
    /// </summary>
    public new double sSpecificGravity
    {
      get { return GetDouble("SpecificGravity", true).Value; }
    } // end of SpecificGravity
    public new double sWaterVolume
    {
      get { return GetDouble("WaterVolume", true).Value; }
    } // end of WaterVolume
    public new double sCaCl2
    {
      get { return GetDouble("CaCl2", true).Value; }
    } // end of CaCl2
    public new double sNaCl
    {
      get { return GetDouble("NaCl", true).Value; }
    } // end of NaCl
    #endregion
  } // end of NaClWithCaCl2Dry

  /// <summary>
  /// Class definition for NaBrLiquid
  /// </summary>
  [RealisationOf("NaBrLiquid")]
  public class NaBrLiquid : DMObject
  {
    #region "Properties definition"
    public double sSpecificGravity
    {
      get { return GetDouble("SpecificGravity", true).Value; }
    } // end of SpecificGravity
    #endregion
    public NaBrLiquid(DMObjectList aList) : base(aList)
    {
    }

    #region "Methods definition"
    ///<summary>This method calculates the value variable Density</summary>
    public object GetDensity()
    {
      return sSpecificGravity * 1000;
    }
    
    ///<summary>This method calculates the value variable FreshWater</summary>
    public object GetFreshWater()
    {
      // Water fraction from density in ppg: 10.372 ppg gives 1 − 2.027/4.055 ≈ 0.5.
      double lVal = 1-(CalcLibrary.Converter.Density.kgm3_to_ppg((double)GetDensity())-8.345)/4.055;
      return CalculateSource("FreshWater", lVal); //DB unit : m3
    }
    ///<summary>This method calculates the value variable NaBr</summary>
    public object GetNaBr()
    {
      // Complement of the GetFreshWater fraction; the two add to 1.
      double lVal = (CalcLibrary.Converter.Density.kgm3_to_ppg((double)GetDensity())-8.345)/4.055;
      return CalculateSource("NaBr", lVal);
    }
    #endregion
  } // end of NaBrLiquid

  /// <summary>
  /// Class definition for NaBrMixed
  /// </summary>
  [RealisationOf("NaBrMixed")]
  public class NaBrMixed : DMObject
  {
    #region "Properties definition"
    public double sSpecificGravity
    {
      get { return GetDouble("SpecificGravity", true).Value; }
    } // end of SpecificGravity
    /// <summary>
    /// Nullable, so GetNaBrWeight returns null when NaBr is unset.
    /// </summary>
    public double? NaBr
    {
      get { return GetDouble("NaBr", true); }
    } // end of NaBr
    public double NaBrVolume
    {
      get { return GetDouble("NaBrVolume", true).Value; }
    } // end of NaBrVolume
    public double? NaClVolume
    {
      get { return GetDouble("NaClVolume", true); }
    } // end of NaClVolume
    #endregion
    public NaBrMixed(DMObjectList aList) : base(aList)
   {
    }
    #region "Methods definition"
    ///<summary>This method calculates the value variable Density</summary>
    public object GetDensity()
    {
      return sSpecificGravity * 1000;
    }
    
    ///<summary>This method calculates the value variable NaBr_Weight</summary>
    public object GetNaBrWeight()
    {
      // Converts the volume out of the active unit system when one is set; otherwise the ratio in
      // the next line is 1.
      double w = DataManager.UnitSystem != null ? DataManager.UnitSystem.GetValueFromUS(DMConstants.domain_Volume, NaBrVolume) : NaBrVolume;
      return (NaBr * 2.853009789 * w) / NaBrVolume;
    }

    public object GetNaBrpwt()
    {
      
      // Indexes 22–26 return fixed percentages; any other index falls back to the formula.
      switch (Index) {
      case 26: return 44.88;
      case 25: return 44.286;
      case 24: return 43.555;
      case 23: return 42.8849;
      case 22: return 42.0199; 
      default: return NaBrVolume * 217.075 / CalcLibrary.Converter.Density.kgm3_to_ppg((double)GetDensity()) / 42 * 100;
      }
    }

    public object GetNaClpwt()
    {
      
      // Result is a nullable double, null when NaClVolume is unset.
      return (NaClVolume * 109) / CalcLibrary.Converter.Density.kgm3_to_ppg((double)GetDensity()) / 42 * 100;
    }
    #endregion
  } // end of NaBrMixed

  [RealisationOf("CaBr")]
  public class CaBr : DMObject
  {
    #region "Properties definition"
    public double sSpecificGravity
    {
      get { return GetDouble("SpecificGravity", true).Value; }
    } // end of SpecificGravity
    public double Salt
    {
      get { return GetDouble("Salt", true).Value; }
    } // end of Salt
    public double FreshWater
    {
      get { return GetDouble("FreshWater", true).Value; }
    } // end of FreshWater
    #endregion
    public CaBr(DMObjectList aList) : base(aList)
    {
    }
    #region "Methods definition"
    ///<summary>This method calculates the value variable Density</summary>
    public object GetDensity()
    {
      return sSpecificGravity * 1000;
    }
    ///<summary>This method calculates the value variable SaltWeight</summary>
    public object GetSaltWeight()
    {
      
      // Converts from the active unit system when one is set; a zero FreshWater gives NaN.
      double w = DataManager.UnitSystem != null ? DataManager.UnitSystem.GetValueFromUS(DMConstants.domain_Volume, FreshWater) : FreshWater;
      return Salt * 2.853009789 * w / FreshWater;
    }
    #endregion
  } // end of CaBr

}
