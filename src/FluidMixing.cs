/*
 * Works out how a fluid mix of a given volume splits into base oil, base water, weighting
 * material, LGS and additive products, and derives concentrations and density from that split. In
 * DesiredDensity mode, the oil-and-water volume is solved so the mix reaches a target density, and
 * the weighting material fills what is left. In FinalDensity mode, oil and water fill everything
 * left after LGS and additives. The formulas check the business rules of each attribute before
 * reading it. The later classes wrap stored attributes, links and child lists, with depth and
 * volume helpers for hole sections.
 */
using System;
using System.Collections.Generic;
using Kernel.Data;
using Kernel;
using Kernel.Description;
using CalcLibrary;

namespace DataModel
{
    [RealisationOf("FluidMixing")]
	public class FluidMixing : DMObjectEx, IUsedProductOwner, IFluidVolume
	{
		public FluidMixing(DMObjectList aList):
			base(aList)
		{
		}

        #region class properties

		/// <summary>
		/// Any stored byte other than the two known constants reads as Unknown. The setter stores
		/// DesiredDensity only for DesiredDensity; any other value, Unknown included, is stored as
		/// FinalDensity.
		/// </summary>
		public MixingType MixingType { get { 
				byte type = GetByte("MixingType", false).Value;
				if (type == DMConstants.tFluidMixing_FinalDensity) return MixingType.FinalDensity;
				if (type == DMConstants.tFluidMixing_DesiredDensity) return MixingType.DesiredDensity;
				return MixingType.Unknown; }
            set { SetValue("MixingType", value == MixingType.DesiredDensity ? DMConstants.tFluidMixing_DesiredDensity : DMConstants.tFluidMixing_FinalDensity); } }

		public bool UseExternalVolume { get { return GetBoolean("UseExternalVolume").Value; }
            set { SetValue("UseExternalVolume", value); } }
		/// <summary>
		/// Each of these returns null when its child list has no UsedProduct first. The calculators
		/// guard this with ObjectRSNotSpecifiedException.Check before using it.
		/// </summary>
		public UsedProduct BaseOilFluid { get { return Childs("FluidMixing_BaseOil").First as UsedProduct; } }
		public UsedProduct BaseWaterFluid { get { return Childs("FluidMixing_BaseWater").First as UsedProduct; } }
		public UsedProduct WeightingMaterial { get { return Childs("FluidMixing_WeightingMaterial").First as UsedProduct; } }
		public DMObjectList ProductsConcentration { get { return Childs("FluidMixing_ProductsConcentration"); } }
        /// <summary>
        /// Throws ObjectCustomException when the owner does not implement IFluidMixingOwner, so
        /// GetMixedVolume fails the same way.
        /// </summary>
        public IFluidMixingOwner FluidMixingOwner { get { 
				if (!(Owner is IFluidMixingOwner))
					throw new ObjectCustomException(Owner, "Object not support interface IFluidMixingOwner");
				return Owner as IFluidMixingOwner; } }

        public double sVolume { get { return GetDouble("Volume", true).Value; } 
            set { SetValue("Volume", value, true); } }

        public double sMixedVolume { get { return GetDouble("MixedVolume", true).Value; } }   
        public double sExternalVolume { get { return GetDouble("ExternalVolume", true).Value; } set { SetValue("ExternalVolume", value, true); } }
        public double sOilRatio { get { return GetDouble("OilRatio", true).Value; } set { SetValue("OilRatio", value, true); } }
        public double sLGSSpGravity { get { return GetDouble("LGSSpGravity", true).Value; } set { SetValue("LGSSpGravity", value, true); } }
        public double? sFinalDensity { get { return GetDouble("FinalDensity", true); } }
        public double sDesiredDensity { get { return GetDouble("DesiredDensity", true).Value; } set { SetValue("DesiredDensity", value, true); } }
        public double sLGSConcentration { get { return GetDouble("LGSConcentration", true).Value; } set { SetValue("LGSConcentration", value, true); } }
        #endregion
        #region calculators

		/// <summary>
		/// OilRatio is a percentage (0 to 100). The base-oil product is required only when some oil
		/// is in the mix. Otherwise the result is 0, which removes the oil term from the blended
		/// density.
		/// </summary>
		private double ODensity { get { 
			CheckAttributeBusinesRulles("OilRatio");
			if (sOilRatio > 0)
			{
				ObjectRSNotSpecifiedException.Check(this, "FluidMixing_BaseOil");
				ObjectRSNotSpecifiedException.Check(BaseOilFluid, "UsedProduct_Product");
				return (double)BaseOilFluid.Product.GetDensity();
			}
			else return 0;
		} }
		/// <summary>
		/// Mirrors ODensity for water. Base water is required only while OilRatio is below 100.
		/// </summary>
		private double WDensity { get { 
			CheckAttributeBusinesRulles("OilRatio");
			if (sOilRatio < 100)
			{
				ObjectRSNotSpecifiedException.Check(this, "FluidMixing_BaseWater");
				ObjectRSNotSpecifiedException.Check(BaseWaterFluid, "UsedProduct_Product");
				return (double)BaseWaterFluid.Product.GetDensity();
			}
			else return 0;
		} }
		/// <summary>
		/// Unlike the base fluids, weighting material is always required here. Any DesiredDensity
		/// calculation, which reads this value, needs it.
		/// </summary>
		private double WMDensity { get { 
			CheckAttributeBusinesRulles("OilRatio");
			ObjectRSNotSpecifiedException.Check(this, "FluidMixing_WeightingMaterial");
			ObjectRSNotSpecifiedException.Check(WeightingMaterial, "UsedProduct_Product");
			return (double)WeightingMaterial.Product.GetDensity();
		} }

		/// <summary>
		/// Water takes the rest of the oil-and-water volume. For example, 80 with OilRatio 70 gives
		/// 80 × 30 / 100 = 24.
		/// </summary>
		private double GetWBVolume()
		{
			CheckAttributeBusinesRulles("OilRatio");
			if (sOilRatio == 100) return 0;
			return GetOilWaterVolume() * (100 - sOilRatio) / 100; 
		}
		/// <summary>
		/// Oil takes OilRatio percent. With 80 and 70, that is 56, so oil and water together always
		/// equal GetOilWaterVolume.
		/// </summary>
		private double GetOBVolume()
		{
			CheckAttributeBusinesRulles("OilRatio");
			if (sOilRatio == 0) return 0;
			return GetOilWaterVolume() * sOilRatio / 100;
		}
		/// <summary>
		/// Weighting material is whatever volume is left. In FinalDensity mode, oil and water
		/// already fill V − LGS − products, so this comes out as zero.
		/// </summary>
		private double GetWMVolume() 
		{ 
			CheckAttributeBusinesRulles("Volume");
			return sVolume - GetOBVolume() - GetWBVolume() - (double)GetLGSVolume() - GetProductsVolume(); 
		}
		/// <summary>
		/// A zero volume returns early, so no weighting material has to be set in that case.
		/// Otherwise the mass is volume × specific gravity × 1000; for example, 0.5 × 4.2 × 1000 =
		/// 2100.
		/// </summary>
		private double GetWMWeight() {
			double v = GetWMVolume();
			if (v == 0) return 0;
			ObjectRSNotSpecifiedException.Check(this, "FluidMixing_WeightingMaterial");
			ObjectRSNotSpecifiedException.Check(WeightingMaterial, "UsedProduct_Product");
			WeightingMaterial.Product.CheckAttributeBusinesRulles("SpecificGravity");
			return v * WeightingMaterial.Product.SpecificGravity * 1000;
		}

		/// <summary>
		/// Dry concentration × total volume for each additive. The sum is used as a mass term in
		/// the density balance and in GetFinalDensity, while GetProductsVolume gives the space the
		/// additives occupy.
		/// </summary>
		private double GetProductsVR()
		{
			CheckAttributeBusinesRulles("Volume");
			double res = 0;
			foreach (ProductConcentration conc in ProductsConcentration)
			{
				res += conc.GetDryConcentration() * sVolume;
			}
			return res;
		}
		private double GetProductsVolume()
		{
			double res = 0;
			foreach (ProductConcentration conc in ProductsConcentration)
			{
				res += (double)conc.GetVolume();
			}
			return res;
		}

		/// <summary>
		/// Solves the mass balance D·V = VR1 + Vow·baseDen + (V − Vow − VR2)·WMDen for Vow, where
		/// baseDen is the oil/water density blended by OilRatio. With V = 10, D = 1.2, no LGS or
		/// additives, OilRatio 0, water 1.0 and weighting material 4.2: num = 12 − 42 = −30 and den
		/// = 1.0 − 4.2 = −3.2, so Vow = 9.375 and weighting material is 0.625. If baseDen equals
		/// WMDen, den is 0 and the double division gives infinity or NaN.
		/// </summary>
		private double GetOilWaterVolume()
		{			
			CheckAttributeBusinesRulles("Volume");
			if (MixingType == MixingType.DesiredDensity)
			{
				CheckAttributeBusinesRulles("OilRatio");
				CheckAttributeBusinesRulles("DesiredDensity");
				CheckAttributeBusinesRulles("LGSConcentration");

				double VR1 = GetProductsVR() + sVolume * sLGSConcentration;
				double VR2 = GetProductsVolume() + (double)GetLGSVolume();

				double oilDen = ODensity;
				double WDen = WDensity;
				double WMDen = WMDensity;

				double num = (sDesiredDensity * sVolume) - VR1 - sVolume * WMDen + VR2 * WMDen;
				double den = (((100 - sOilRatio) * WDen + oilDen * sOilRatio) / 100) - WMDen;
				return num / den;
			}
			else return sVolume - (double)GetLGSVolume() - GetProductsVolume();
		}

		/// <summary>
		/// Mass of base water per unit of total volume (volume × SG × 1000 / V). A zero water
		/// volume returns 0 before the volume rule and the base-water product are checked.
		/// </summary>
		private double GetWBConcentration()
		{
			double v = GetWBVolume();
			if (v == 0) return 0;
			CheckAttributeBusinesRulles("Volume");
			ObjectRSNotSpecifiedException.Check(this, "FluidMixing_BaseWater");
			ObjectRSNotSpecifiedException.Check(BaseWaterFluid, "UsedProduct_Product");
			BaseWaterFluid.Product.CheckAttributeBusinesRulles("SpecificGravity");
			return v * BaseWaterFluid.Product.SpecificGravity * 1000 / sVolume;
		}
        
		/// <summary>
		/// Same as the water version, using the oil share and the base-oil product.
		/// </summary>
		private double GetOBConcentration()
		{
			double v = GetOBVolume();
			if (v == 0) return 0;
			CheckAttributeBusinesRulles("Volume");
			ObjectRSNotSpecifiedException.Check(this, "FluidMixing_BaseOil");
			ObjectRSNotSpecifiedException.Check(BaseOilFluid, "UsedProduct_Product");
			BaseOilFluid.Product.CheckAttributeBusinesRulles("SpecificGravity");
			return v * BaseOilFluid.Product.SpecificGravity * 1000 / sVolume;
		}
        
		/// <summary>
		/// Weighting-material mass divided by total volume. This is 0 whenever GetWMVolume is 0, as
		/// in FinalDensity mode.
		/// </summary>
		private double GetWMConcentration()
		{
			CheckAttributeBusinesRulles("Volume");
			return GetWMWeight() / sVolume;
		}

		/// <summary>
		/// Volume fraction rather than mass: 24 of 80 gives 0.3. Zero returns early without the
		/// Volume check.
		/// </summary>
		private double GetWBTotalConcentration()
		{
			double res = GetWBVolume();
			if (res == 0) return 0;
			CheckAttributeBusinesRulles("Volume");
			return res / sVolume;
		}
        
		private double GetOBTotalConcentration()
		{
			double res = GetOBVolume();
			if (res == 0) return 0;
			CheckAttributeBusinesRulles("Volume");
			return res / sVolume;
		}
        
		private double GetWMTotalConcentration()
		{
			return GetWMConcentration();
		}

		/// <summary>
		/// Chooses between the stored external volume and the stored mixed volume; it does not call
		/// GetMixedVolume.
		/// </summary>
		public object GetVolume() {
			return UseExternalVolume ? sExternalVolume : sMixedVolume;
		}
		/// <summary>
		/// LGS volume = V × concentration / 1000 / SG. For example, 10 × 50 / 1000 / 2.6 ≈ 0.192. A
		/// concentration of 0 or less returns 0.0 without using SG. The result is boxed, so callers
		/// cast it back to double.
		/// </summary>
		public object GetLGSVolume()
		{
			CheckAttributeBusinesRulles("Volume");
			CheckAttributeBusinesRulles("LGSSpGravity");
			CheckAttributeBusinesRulles("LGSConcentration");
			return sLGSConcentration > 0 ? sVolume * sLGSConcentration / 1000 / sLGSSpGravity : 0.0;
		}
		/// <summary>
		/// The owner decides the mixed volume for this mixing and is passed the mixing itself.
		/// </summary>
		public object GetMixedVolume() {
			return FluidMixingOwner.GetVolume(this);
		}
        /// <summary>
        /// The density is the summed mass of water, oil, LGS and additives divided by the total
        /// volume. The weighting-material mass is not included here.
        /// </summary>
        public object GetFinalDensity()
        {
            // Each volume is multiplied by its density only when it is positive. A mix with no oil
            // therefore never asks for the base-oil product, and the same holds for water.
            CheckAttributeBusinesRulles("Volume");	
			double waterMass = GetWBVolume();
			if (waterMass > 0) waterMass = waterMass * WDensity;
			double oilMass = GetOBVolume();
			if (oilMass > 0) oilMass = oilMass * ODensity;
			CheckAttributeBusinesRulles("LGSSpGravity");						
			// LGS mass comes back out of its volume as volume × SG × 1000. The additive term
			// reuses GetProductsVR.
			double LGSMass = (double)GetLGSVolume() * sLGSSpGravity * 1000; // Kg
			return (oilMass + waterMass + LGSMass + GetProductsVR()) / sVolume;	
        }
		/// <summary>
		/// Additives with no cost are skipped, not counted as zero. An empty list gives 0.
		/// </summary>
		public object GetProductsConcCost()
		{ 
			double res = 0;
			foreach (ProductConcentration conc in ProductsConcentration)
			{
				if (conc.Cost.HasValue)
					res += conc.Cost.Value;
			}
			return res;
		}
        
        #endregion
        #region overrides

        /// <summary>
        /// A new mixing starts in DesiredDensity mode with one empty weighting-material entry, the
        /// same state OnValueChange sets up for that mode.
        /// </summary>
        protected override void InternalFillNew()
		{ 
            MixingType = MixingType.DesiredDensity;
			Childs("FluidMixing_WeightingMaterial").New();
		}

		/// <summary>
		/// Проверить возможность использования объекта в cвязи
		/// </summary>
		/// <param name="aLink">Свясь</param>
		/// <param name="aObject">Объект</param>
		/// <returns>Можно ли использовать</returns>
		protected override bool CanBeUsed(Kernel.Data.DMLink aLink, Kernel.Data.DMObject aObject)
		{
			// The allowed product group for a UsedProduct_Product link depends on which
			// FluidMixing list owns the used product. Additive concentrations accept any product
			// outside the base-fluid groups. Links not listed here are always allowed.
			if (aLink.Descriptor.Code.Equals("UsedProduct_Product") && aLink.Owner.List.Descriptor.Code.Equals("FluidMixing_BaseOil"))
				return (aObject as Product).ProductsGroup.ID == DMConstants.pg_BaseFluidsOil;
			else
			if (aLink.Descriptor.Code.Equals("UsedProduct_Product") && aLink.Owner.List.Descriptor.Code.Equals("FluidMixing_BaseWater"))
				return (aObject as Product).ProductsGroup.ID == DMConstants.pg_BaseFluidsWater;
			else
			if (aLink.Descriptor.Code.Equals("UsedProduct_Product") && aLink.Owner.List.Descriptor.Code.Equals("FluidMixing_WeightingMaterial"))
				return (aObject as Product).ProductsGroup.ID == DMConstants.pg_WeightingAgent;
			else if (aLink.Descriptor.Code.Equals("ProductConcentration_Product"))
			{
				Product p = aObject as Product;
				return p != null && p.ProductsGroup.ID != DMConstants.pg_BaseFluidsOil
					 && p.ProductsGroup.ID != DMConstants.pg_BaseFluidsWater
					 && p.ProductsGroup.ID != DMConstants.pg_OilBaseFluidTypes
					 && p.ProductsGroup.ID != DMConstants.pg_WaterBaseFluidTypes;
			}
			else
				return true; 				
		}

		/// <summary>
		/// Проверить необходимость обработки изменения значения атрибута объекта в дополнение к проверкам, заданным типом данных
		/// </summary>
		/// <param name="aAttribute">Атрибут</param>
		/// <param name="aOldValue">Старое значение</param>
		protected override void OnValueChange(Kernel.Description.Attribute aAttribute, object aOldValue)
		{
			// Switching to DesiredDensity clears any existing weighting material and adds one
			// fresh entry. Any other mode removes it, which matches FinalDensity leaving no volume
			// for it.
			if (aAttribute.Code.Equals("MixingType"))
			{
				if (MixingType == MixingType.DesiredDensity)
				{
					if (WeightingMaterial != null)
						Childs("FluidMixing_WeightingMaterial").Clear();
					Childs("FluidMixing_WeightingMaterial").New();
				}
				else
				{
					Childs("FluidMixing_WeightingMaterial").Clear();
				}
			}
		}
        #endregion
        #region IFluidVolume Members

        /// <summary>
        /// Final and initial volumes are both the checked total Volume; mixing does not change the
        /// volume here.
        /// </summary>
        public double GetFinalFluidVolume()
        {
			CheckAttributeBusinesRulles("Volume");	
			return sVolume;
        }

        public double GetInitialFluidVolume()
        {
			CheckAttributeBusinesRulles("Volume");	
			return sVolume;
        }

        /// <summary>
        /// Chooses the formula by the code of the list that holds the used product. Products from
        /// any other list throw NotImplementedException.
        /// </summary>
        public double GetConcentration(UsedProduct aProduct)
        {
			if (aProduct.List.Descriptor.Code.Equals("FluidMixing_BaseOil")) return GetOBConcentration();
			if (aProduct.List.Descriptor.Code.Equals("FluidMixing_BaseWater")) return GetWBConcentration();
			if (aProduct.List.Descriptor.Code.Equals("FluidMixing_WeightingMaterial")) return GetWMConcentration();
			throw new NotImplementedException();
        }

        /// <summary>
        /// Same dispatch as GetConcentration, but returns the total-concentration variants.
        /// </summary>
        public double GetTotalConcentration(UsedProduct aProduct)
        {
			if (aProduct.List.Descriptor.Code.Equals("FluidMixing_BaseOil")) return GetOBTotalConcentration();
			if (aProduct.List.Descriptor.Code.Equals("FluidMixing_BaseWater")) return GetWBTotalConcentration();
			if (aProduct.List.Descriptor.Code.Equals("FluidMixing_WeightingMaterial")) return GetWMTotalConcentration();
			throw new NotImplementedException();
        }

        #endregion
    }

    [RealisationOf("Formation")]
    public class Formation : DMObject
    {
		#region Class properties
		public string Name { get { return GetAsString("Name"); } set { SetValue("Name", value); } }
        public State State { get { return GetLink("Formation_State").Object as State; } set { GetLink("Formation_State").Object = value; } }
        public Country Country { get { return GetLink("Formation_Country").Object as Country; } set { GetLink("Formation_Country").Object = value; } }
        public DMObjectList Members { get { return Childs("Formation_FormationMembers"); } }
		#endregion
        #region Static class methods
		/// <summary>
		/// Creates the new formation in the DM_Formations list from Objects.
		/// </summary>
		public static Formation New(DataManager dm)
		{
			return Objects(dm).New() as Formation;
		}
		public static DMObjectList Objects(DataManager dm)
		{
			return dm.GetObjects("DM_Formations");
		}
		#endregion
        public Formation(DMObjectList aList)
            : base(aList)
        {
        }
    }

    [RealisationOf("FormationMember")]
    public class FormationMember : DMObject
    {
		#region Class properties
		public string Name { get { return GetAsString("Name"); } set { SetValue("Name", value); } }
        public Formation Formation { get { return Owner as Formation; } }
        #endregion
        public FormationMember(DMObjectList aList)
            : base(aList)
        {
        }
    }

    [RealisationOf("FPComponent")]
    public class FPComponent : ProductAmountEx
    {
        public FPComponent(DMObjectList aList)
            : base(aList)
        {
        }

        public bool AddToConc { get { return GetBoolean("AddToConc").Value; }
            set { SetValue("AddToConc", value); } }

        /// <summary>
        /// Only components with AddToConc set add to the sum; an empty list gives 0.0.
        /// </summary>
        public static double GetVolume(DMObjectList aList)
        {
			double res = 0.0;
			foreach (FPComponent comp in aList)
			{
				if(comp.AddToConc)
				res += ProductAmount.GetVolume(comp);
			}
			return res;
        }
    }

    [RealisationOf("HCData")]
    public class HCData : DMObject
	{
		public HCData(DMObjectList aList): base(aList)
		{
		}
		#region Class properties
		public double? sSlipVelocity { get { return GetDouble("SlipVelocity", true); } set { SetValue("SlipVelocity", value, true); } }	
		public double? sTransportEff { get { return GetDouble("TransportEff", true); } set { SetValue("TransportEff", value, true); } }
		public double? sCuttVolume { get { return GetDouble("CuttVolume", true); } set { SetValue("CuttVolume", value, true); } }	
		public double? sMWWithCuttings { get { return GetDouble("MWWithCuttings", true); } set { SetValue("MWWithCuttings", value, true); } }
		public double? sEffMudWeight { get { return GetDouble("EffMudWeight", true); } set { SetValue("EffMudWeight", value, true); } }
		public double? sCCI { get { return GetDouble("CCI", true); } set { SetValue("CCI", value, true); } }
        #endregion
    }

    [RealisationOf("HoleSection")]
    public class HoleSection : DMObject
	{
		public HoleSection(DMObjectList aList): base(aList)
		{
		}
        #region calculator
		/// <summary>
		/// Length is bottom minus top; for example, 1500 − 1200 = 300.
		/// </summary>
		public object GetLength() { 
			double? value = sBottom - sTop;
			return value.HasValue ? value.Value : (object)null; 
		}
		public object GetName() { return GetLabel("HSType"); }
		/// <summary>
		/// Diameter is divided by 1000 before the cylinder volume is computed. For HSType 0
		/// sections owned by an IOpenHoleWashoutSource, the washout percent is added; for example,
		/// 10 gives volume × 1.1.
		/// </summary>
		public object GetVolume() 
        { 
			double volume = Volume.Cilinder(sDiameter / 1000, sLength);
			if (sHSType == 0 && Owner is IOpenHoleWashoutSource)
			{
				volume += volume * (Owner as IOpenHoleWashoutSource).OpenHoleWashout / 100;
			}
			return volume; 
        }
        #endregion
        #region Class properties

		public double sTop { get { return GetDouble("Top", true).Value; } }
		public double sBottom { get { return GetDouble("Bottom", true).Value; } }
		public double sLength { get { return GetDouble("Length", true).Value; } }
		public double sVolume { get { return GetDouble("Volume", true).Value; } }
		public double sDiameter { get { return GetDouble("Diameter", true).Value; } }
		public byte sHSType { get { return GetByte("HSType", true).Value; } }
        #endregion
        #region Static methods
		/// <summary>
		/// Depths are compared after rounding to 4 decimals. The scan stops at the first section
		/// whose bottom is at or below the depth. If that section does not contain the depth, the
		/// result is null, so sections are expected in order of increasing depth.
		/// </summary>
		public static HoleSection GetSection(DMObjectList aList, double aDepth)
		{
			foreach (HoleSection section in aList)
			{
				if (Math.Round(aDepth, 4) <= Math.Round(section.sBottom, 4) && Math.Round(aDepth, 4) >= Math.Round(section.sTop, 4)) return section;
				if (Math.Round(aDepth, 4) <= Math.Round(section.sBottom, 4)) break;
			}
			return null;
		}
        #endregion
    }

    [RealisationOf("HoleSize")]
    public class HoleSize : DMObjectEx
	{
		public HoleSize(DMObjectList aList): base(aList)
		{
		}
        #region Class properties

		public double Diameter { 
			get { return GetDouble("Diameter", false).Value; } 
			set { SetValue("Diameter", value); } }

		public double sDiameter { 
			get { return GetDouble("Diameter", true).Value; } 
			set { SetValue("Diameter", value, true); } }
        #endregion
        #region Static methods

		public static DMObjectList Objects(DataManager dm)
		{
			return dm.GetObjects("DM_HoleSizes");
		}
        #endregion
        #region overrides
        /// <summary>
        /// Shows the Diameter attribute read with false, not sDiameter.
        /// </summary>
        public override string ToString()
		{
			return this.Diameter.ToString();
		}
        #endregion
    }

    [Kernel.RealisationOf("JobRole")]
    public class JobRole : Kernel.Data.DMObject
    {
		#region Object methods implementation
		public string Name { get { return GetAsString("Name"); } set { SetValue("Name", value); } }
        #endregion
        #region Static class methods

        /// <summary>
        /// Returns the DM_JobRoles list from the data manager.
        /// </summary>
        public static DMObjectList Objects(DataManager dm)
        {
            return dm.GetObjects("DM_JobRoles");
        }
        #endregion
        public JobRole(DMObjectList aList)
            : base(aList)
        {
        }
    }
}
