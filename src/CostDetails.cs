/*
 * Computes one cost line of a cost option, choosing which figure it represents from its stored
 * CostDetailsType code. The constructor binds three CalcVal objects to CalcCost, CalcCostPerDepth
 * and CalcCostPerVolume, and the public Get methods read values through them. Costs are summed
 * from the owning CostOption's total material estimate and additional charges, or taken from its
 * manually entered figures when the well draft enables manual cost entry. A parallel set of
 * Is...Calculated checks and ...CalcErrorMsg builders walks the same sources. They report whether
 * every input cost is present and, if not, describe the first one missing.
 */
using Kernel;
using System;
using Kernel.Data;
using Kernel.Description;
using CalcLibrary;

namespace DataModel
{
	/// <summary>
	/// Description of CostDetails.
	/// </summary>
	[RealisationOf("CostDetails")]
	public class CostDetails : DMObjectEx
	{
	    #region Attribute properties
		/// <summary>
		/// Returned as nullable, so an absent value reaches callers such as
		/// CostOption.GetCostPerDepth as null.
		/// </summary>
		public Double? sCostPerDepth
		{
			get
			{
				return GetDouble("CostPerDepth", true);
			}
			set
			{
				SetValue("CostPerDepth", value, true);
			}
		}
		
		public Double? sCostPerVolume
		{
			get
			{
				return GetDouble("CostPerVolume", true);
			}
			set
			{
				SetValue("CostPerVolume", value, true);
			}
		}
		
		/// <summary>
		/// The getter casts the nullable result of GetDouble to Double, so a null stored cost
		/// raises InvalidOperationException; CalcCostPerDepth and CalcCostPerVolume read it before
		/// any other step.
		/// </summary>
		public Double Cost
		{
			get
			{
				return (Double) GetDouble("Cost", true);
			}
			set
			{
				SetValue("Cost", value, true);
			}
		}
		
		/// <summary>
		/// Reads the stored flag; the cast to bool throws if the stored value is null.
		/// </summary>
		public bool IsCalculated
		{
			get
			{
				return (bool) GetBoolean("IsCalculated");
			}
		}
		
		/// <summary>
		/// Selects which cost this object computes: CostOption.InternalFillNewChild sets it from
		/// the child list code, and every dispatch method below compares it with the
		/// DMConstants.cdt_ values. GetCalcErrorMsg also uses it as an index into this attribute's
		/// value list.
		/// </summary>
		public byte CostDetailsType
		{
			get
			{
				return (byte) GetByte("CostDetailsType", false);
			}
			set
			{
				SetValue("CostDetailsType", value);
			}
		}
		
		public string CalculationErrorMessage
		{
			get
			{
				return GetAsString("CalculationErrorMessage");
			}
		}
        #endregion
		
        #region Calculations
        /// <summary>
        /// Calculation wrappers created in the constructor, one per computed figure; GetCost,
        /// GetCostPerDepth and GetCostPerVolume return their GetCalcValue results.
        /// </summary>
        private CalcVal cvCost;
        private CalcVal cvCostPerDepth;
        private CalcVal cvCostPerVolume;

		public CostDetails(DMObjectList aList) : base (aList) 
		{
			cvCost = new CalcVal(this, new CalcValueProc(CalcCost));
			cvCostPerDepth = new CalcVal(this, new CalcValueProc(CalcCostPerDepth));
			cvCostPerVolume = new CalcVal(this, new CalcValueProc(CalcCostPerVolume));
		}
		
		/// <summary>
		/// Attribute codes used by the error-message builders: the Cost attribute of a priced item,
		/// and the type attribute whose value list names this cost line.
		/// </summary>
		protected string ppqCostAttrCode = "Cost";
		protected string cdTypeAttrCode = "CostDetailsType";
		
		/// <summary>
		/// Null when the owner is some other type. Most calculation members dereference this
		/// property and its DesignInterval directly, so they require the object to sit under a
		/// CostOption inside a DesignInterval.
		/// </summary>
		public CostOption CostOption
		{
			get
			{
				return Owner as CostOption;
			}
		}
		
		public DesignInterval DesignInterval
		{
			get
			{
				return CostOption == null? null: CostOption.DesignInterval;
			}
		}
		
		/// <summary>
		/// The first template takes an attribute name, a list name, an item name and the detail
		/// text. The second takes the cost line's type name and an inner message, so messages nest
		/// when one builder wraps another's output.
		/// </summary>
		protected string PPQCCostCalcErrorMsg = "Impossible to calculate {0} of {1} '{2}'.\n{3}";
		protected string CostDetailsCostCalcErrorMsg = "Impossible to correctly calculate the {0}.\n{1}";

		#region Implementation of CostDetails's calculation methods
		/// <summary>
		/// In manual mode the total is maintenance plus mixing as entered on the cost option.
		/// Otherwise it is the sum of sTotalCost over the estimate items; for example, items of
		/// 1200 and 800 give 2000.
		/// </summary>
		private double GetTotalCost()
		{
			if (DesignInterval.WellDraft.ManualCostEntering)
			    return CostOption.MMaintCost + CostOption.MMixingCost;
			double volume = 0;
			foreach (TotalProductUsage aItem in CostOption.TotalMaterialEstimate)
			    volume += aItem.sTotalCost;
			return volume;
		}
		
		private double GetMixingMudCost()
		{
			if (DesignInterval.WellDraft.ManualCostEntering)
			    return CostOption.MMixingCost;
			double volume = 0;
			foreach (TotalProductUsage aItem in CostOption.TotalMaterialEstimate)
			    volume += aItem.sMixCost;
			return volume;
		}
		
		/// <summary>
		/// Manual mode uses the entered additional cost. Otherwise a charge with a null Cost adds
		/// nothing, so the sum covers only priced charges.
		/// </summary>
		private double GetAdditionalCost()
		{
			if (DesignInterval.WellDraft.ManualCostEntering)
			    return CostOption.MAdditionalCost;
			double volume = 0;
			foreach (AdditionalChargeAmount aItem in CostOption.AdditionalCosts)
			    volume += aItem.Cost != null? (double) aItem.Cost: 0;
			return volume;
		}
		
		/// <summary>
		/// Credit and received fluid costs have no manual figure, so they are zero in manual mode.
		/// </summary>
		private double GetCreditFluidsCost()
		{
			if (DesignInterval.WellDraft.ManualCostEntering)
			    return 0;
			double volume = 0;
			foreach (TotalProductUsage aItem in CostOption.TotalMaterialEstimate)
			    volume += aItem.sFCCost;
			return volume;
		}
		
		private double GetReceivedFluidsCost()
		{
			if (DesignInterval.WellDraft.ManualCostEntering)
			    return 0;
			double volume = 0;
			foreach (TotalProductUsage aItem in CostOption.TotalMaterialEstimate)
			    volume += aItem.sFRCost;
			return volume;
		}
		
		private double GetFluidMaintenanceCost()
		{
			if (DesignInterval.WellDraft.ManualCostEntering)
			    return CostOption.MMaintCost;
			double volume = 0;
			foreach (TotalProductUsage aItem in CostOption.TotalMaterialEstimate)
			    volume += aItem.sMaintCost;
			return volume;
		}
		
		/// <summary>
		/// Each part follows its own manual-mode rule, so in manual mode this is maintenance +
		/// mixing + additional.
		/// </summary>
		private double GetTotalWithAdditionalCost()
		{
			return GetTotalCost() + GetAdditionalCost();
		}
		#endregion
		
		#region Implementation of CostDetails's methods for the is calculation state
		/// <summary>
		/// The estimate counts as calculated only when its Error text equals string.Empty. Every
		/// fluid, mixing and maintenance check below starts from this.
		/// </summary>
		private bool IsTMECalculated
		{
			get{return CostOption.TotalMaterialEstimate.Error == string.Empty;}
		}
		
		/// <summary>
		/// Requires all four components that feed the total. Additional charges are not part of it
		/// and are checked separately in IsTotalWithAdditionalCostCalculated.
		/// </summary>
		private bool IsTotalCostCalculated
		{
			get
			{
				if (!(IsReceivedFluidsCostCalculated && IsCreditFluidsCostCalculated && 
					IsMixingMudCostCalculated && IsFluidMaintenanceCostCalculated))
					    return false;
				return true;
			}
		}
		
		private bool IsAdditionalCostCalculated
		{
			get
			{
				foreach (AdditionalChargeAmount aAC in CostOption.AdditionalCosts)
				if (aAC.Cost == null)
				    return false;
				return true;
			}
		}
		
		/// <summary>
		/// A missing FluidMixing child counts as calculated. When the child is present, the base
		/// oil, base water and weighting material must each be either absent or priced, and every
		/// product concentration must have a Cost.
		/// </summary>
		private bool IsMixingMudCostCalculated
		{
			get
			{
				if (!IsTMECalculated)
				    return false;
				FluidMixing aFM = CostOption.FluidMixing;
				if (aFM != null)
				{
				    if ((aFM.BaseOilFluid != null && aFM.BaseOilFluid.Cost == null) ||
				        	(aFM.BaseWaterFluid != null && aFM.BaseWaterFluid.Cost == null) ||
				        	(aFM.WeightingMaterial != null && aFM.WeightingMaterial.Cost == null))
				        return false;
				    foreach (ProductConcentration aPC in aFM.ProductsConcentration)
				        if (aPC.Cost == null)
				            return false;
				}
				return true;
			}
		}
		
		private bool IsCreditFluidsCostCalculated
		{
			get
			{
				if (!IsTMECalculated)
				    return false;
				foreach (FluidAmount aFA in CostOption.CreditFluids)
				    if (aFA.Cost == null)
				        return false;
				return true;
			}
		}
		
		private bool IsReceivedFluidsCostCalculated
		{
			get
			{
				if (!IsTMECalculated)
				    return false;
				foreach (FluidAmount aFA in CostOption.RecievedFluids)
				    if (aFA.Cost == null)
				        return false;
				return true;
			}
		}
		
		/// <summary>
		/// Same pattern as mixing: having no FluidMaintenance passes. Otherwise the weighting
		/// material, every treatment product and every dilution product must carry a Cost.
		/// </summary>
		private bool IsFluidMaintenanceCostCalculated
		{
			get
			{
				if (!IsTMECalculated)
				    return false;
				FluidMaintenance aFM = CostOption.FluidMaintenance;
				if (aFM != null)
				{
				    if (aFM.WeightingMaterial != null && aFM.WeightingMaterial.Cost == null)
				        return false;
				    foreach (ProductConcentration aPC in aFM.TreatmentProducts)
				        if (aPC.Cost == null)
				            return false;
				    foreach (ProductVolume aPV in aFM.DilutionProducts)
				        if (aPV.Cost == null)
				            return false;
				}
				return true;
			}
		}
		
		private bool IsTotalWithAdditionalCostCalculated
		{
			get
			{
				if (!(IsAdditionalCostCalculated && IsTotalCostCalculated)) 
				    return false;
				return true;
			}
		}
		
		#region Implementation of CostDetails's methods for calculations error messages
		private string TMECalcErrorMsg
		{
			get
			{
				if (CostOption.TotalMaterialEstimate.Error != string.Empty)
				    return CostOption.TotalMaterialEstimate.Error;	
				return string.Empty;
			}
		}
		
		/// <summary>
		/// Reports only the first failing component, checked in the order received, credit, mixing,
		/// maintenance. That component's message is already wrapped by GetCalcErrorMsg, so the
		/// result carries two nested headings: the total-cost heading, then the component heading,
		/// then the item detail. When all components pass, the result is empty.
		/// </summary>
		private string TotalCostCalcErrorMsg()
		{
			string errorMsg = string.Empty;
			if (!IsReceivedFluidsCostCalculated)
			    errorMsg = ReceivedFluidsCostCalcErrorMsg();
			else 
			    if (!IsCreditFluidsCostCalculated)
			    	errorMsg = CreditFluidsCostCalcErrorMsg();
			else 
			    if (!IsMixingMudCostCalculated)
			    	errorMsg = MixingMudCostCalcErrorMsg();
			else 
			    if (!IsFluidMaintenanceCostCalculated)
			    	errorMsg = FluidMaintenanceCostCalcErrorMsg();
			return GetCalcErrorMsg(errorMsg, DMConstants.cdt_TotalCost);
		}
		
		/// <summary>
		/// An estimate error takes precedence over everything else. Otherwise the else chain
		/// reports the first unpriced item in the same order as IsMixingMudCostCalculated: base
		/// oil, base water, weighting material, then the first product concentration without a
		/// Cost.
		/// </summary>
		private string MixingMudCostCalcErrorMsg()
		{
			string errorMsg = string.Empty;
			if (!IsTMECalculated)
			    errorMsg = TMECalcErrorMsg;
			else
			{
			    FluidMixing aFM = CostOption.FluidMixing;
			    if (aFM != null)
			    {
			        if (aFM.BaseOilFluid != null && aFM.BaseOilFluid.Cost == null)
			            errorMsg = GetPPQCCostCalcErrorMsg(aFM.BaseOilFluid);
			        else
			            if (aFM.BaseWaterFluid != null && aFM.BaseWaterFluid.Cost == null)
			            	errorMsg = GetPPQCCostCalcErrorMsg(aFM.BaseWaterFluid);
			        else
			            if (aFM.WeightingMaterial != null && aFM.WeightingMaterial.Cost == null)
			            	errorMsg = GetPPQCCostCalcErrorMsg(aFM.WeightingMaterial);
			        else
			            foreach (ProductConcentration aPC in aFM.ProductsConcentration)
			                if (aPC.Cost == null)
			                {
			                	errorMsg = GetPPQCCostCalcErrorMsg(aPC);
			                    break;		
			                }
			    }
			}
			return GetCalcErrorMsg(errorMsg, DMConstants.cdt_MixingMudCost);
		}
		
		/// <summary>
		/// Uses the first unpriced charge's own indexed value under "Cost" as the detail text
		/// instead of the PPQC template.
		/// </summary>
		private string AdditionalCostCalcErrorMsg()
		{
			string errorMsg = string.Empty;
			foreach (AdditionalChargeAmount aAC in CostOption.AdditionalCosts)
			if (aAC.Cost == null)
			{
				errorMsg = aAC["Cost"];
			    break;
			}
			return GetCalcErrorMsg(errorMsg, DMConstants.cdt_AdditionalCost);
		}
		
		private string CreditFluidsCostCalcErrorMsg()
		{
			string errorMsg = string.Empty;
			if (!IsTMECalculated)
			    errorMsg = TMECalcErrorMsg;
			else
			{
				foreach (FluidAmount aFA in CostOption.CreditFluids)
				    if (aFA.Cost == null)
				    {
				    	errorMsg = GetPPQCCostCalcErrorMsg(aFA);
				        break;
				    }
			}
			return GetCalcErrorMsg(errorMsg, DMConstants.cdt_CreditFluidsCost);
		}
		
		private string ReceivedFluidsCostCalcErrorMsg()
		{
			string errorMsg = string.Empty;
			if (!IsTMECalculated)
				errorMsg = TMECalcErrorMsg;
			else
			{
				foreach (FluidAmount aFA in CostOption.RecievedFluids)
					if (aFA.Cost == null)
					{
						errorMsg = GetPPQCCostCalcErrorMsg(aFA);
						break;
					}
			}
			return GetCalcErrorMsg(errorMsg, DMConstants.cdt_ReceivedFluidsCost);
		}
		
		/// <summary>
		/// The weighting material and treatment products share one else chain. Dilution products
		/// are searched only when that chain found nothing, so at most one item is reported.
		/// </summary>
		private string FluidMaintenanceCostCalcErrorMsg()
		{
			string errorMsg = string.Empty;
			if (!IsTMECalculated)
				errorMsg = TMECalcErrorMsg;
			else
			{
				FluidMaintenance aFM = CostOption.FluidMaintenance;
				if (aFM != null)
				{
					if (aFM.WeightingMaterial != null && aFM.WeightingMaterial.Cost == null)
						errorMsg = GetPPQCCostCalcErrorMsg(aFM.WeightingMaterial);
					else
						foreach (ProductConcentration aPC in aFM.TreatmentProducts)
							if (aPC.Cost == null)
							{
								errorMsg = GetPPQCCostCalcErrorMsg(aPC);
								break;
							}
				        
					if (errorMsg == string.Empty)
				   		foreach (ProductVolume aPV in aFM.DilutionProducts)
				        if (aPV.Cost == null)
				        {
				        	errorMsg = GetPPQCCostCalcErrorMsg(aPV);
				            break;
				        }
				}
			}
			return GetCalcErrorMsg(errorMsg, DMConstants.cdt_FluidMaintenanceCost);
		}
		
		private string TotalWithAdditionalCostCalcErrorMsg()
		{
			string errorMsg = string.Empty;
			if (!IsAdditionalCostCalculated)
				errorMsg = AdditionalCostCalcErrorMsg();
			else
				if (!IsTotalCostCalculated)
					errorMsg = TotalCostCalcErrorMsg();
			return GetCalcErrorMsg(errorMsg, DMConstants.cdt_TotalWithAdditionalCost);
		}
		
		/// <summary>
		/// Empty input stays empty, which lets callers compare the result with string.Empty.
		/// Otherwise the type code indexes the CostDetailsType attribute's value list to name the
		/// cost line in the heading.
		/// </summary>
		private string GetCalcErrorMsg(string eMsg, byte cdType)
		{
            if (eMsg != string.Empty)
                return String.Format(CostDetailsCostCalcErrorMsg, Attribute(cdTypeAttrCode).ValueList[cdType], eMsg);
            else
                return eMsg;
		}
		
        /// <summary>
        /// Accepts every priced item checked here: mixing fluids, product concentrations and
        /// volumes, and fluid amounts. Returns empty when the item's Cost is set, so it only ever
        /// describes a missing cost.
        /// </summary>
        private string GetPPQCCostCalcErrorMsg(ProductPackageQuantityCost PPQC)
        {
        	if (PPQC.Cost == null)
        		return string.Format(PPQCCostCalcErrorMsg, PPQC.AttributeName(ppqCostAttrCode),
        			                 PPQC.List.Descriptor.Name, PPQC.Name, 
        			                 PPQC[ppqCostAttrCode]);
        	return string.Empty;
        }
        #endregion

		#endregion
		
		/// <summary>
		/// Dispatches on CostDetailsType to the matching state check; an unrecognised type reports
		/// true.
		/// </summary>
		public object GetIsCalculated()
		{
			if (CostDetailsType == DMConstants.cdt_ReceivedFluidsCost)
			    return IsReceivedFluidsCostCalculated;
	        if (CostDetailsType == DMConstants.cdt_CreditFluidsCost)
			    return IsCreditFluidsCostCalculated;
	        if (CostDetailsType == DMConstants.cdt_MixingMudCost)
			    return IsMixingMudCostCalculated;
	        if (CostDetailsType == DMConstants.cdt_FluidMaintenanceCost)
			    return IsFluidMaintenanceCostCalculated;
	        if (CostDetailsType == DMConstants.cdt_AdditionalCost)
			    return IsAdditionalCostCalculated;
	        if (CostDetailsType == DMConstants.cdt_TotalCost)
	            return IsTotalCostCalculated;
	        if (CostDetailsType == DMConstants.cdt_TotalWithAdditionalCost)
	            return IsTotalWithAdditionalCostCalculated;
	        return true;
		}
		
		/// <summary>
		/// Same dispatch as GetIsCalculated; an unrecognised type gets empty text.
		/// </summary>
		public object GetCalculationErrorMessage()
		{
			if (CostDetailsType == DMConstants.cdt_ReceivedFluidsCost)
			    return ReceivedFluidsCostCalcErrorMsg();
	        if (CostDetailsType == DMConstants.cdt_CreditFluidsCost)
			    return CreditFluidsCostCalcErrorMsg();
	        if (CostDetailsType == DMConstants.cdt_MixingMudCost)
			    return MixingMudCostCalcErrorMsg();
	        if (CostDetailsType == DMConstants.cdt_FluidMaintenanceCost)
			    return FluidMaintenanceCostCalcErrorMsg();
	        if (CostDetailsType == DMConstants.cdt_AdditionalCost)
			    return AdditionalCostCalcErrorMsg();
	        if (CostDetailsType == DMConstants.cdt_TotalCost)
			    return TotalCostCalcErrorMsg();
	        if (CostDetailsType == DMConstants.cdt_TotalWithAdditionalCost)
			    return TotalWithAdditionalCostCalcErrorMsg();
	        return string.Empty;
		}
		
		/// <summary>
		/// Same dispatch for the value. Each branch returns a boxed double, and an unrecognised
		/// type gives 0d, so the boxed type stays the same.
		/// </summary>
		private object CalcCost()
		{
			if (CostDetailsType == DMConstants.cdt_ReceivedFluidsCost)
			    return GetReceivedFluidsCost();
	        if (CostDetailsType == DMConstants.cdt_CreditFluidsCost)
			    return GetCreditFluidsCost();
	        if (CostDetailsType == DMConstants.cdt_MixingMudCost)
			    return GetMixingMudCost();
	        if (CostDetailsType == DMConstants.cdt_FluidMaintenanceCost)
			    return GetFluidMaintenanceCost();
	        if (CostDetailsType == DMConstants.cdt_AdditionalCost)
			    return GetAdditionalCost();
	        if (CostDetailsType == DMConstants.cdt_TotalCost)
	            return GetTotalCost();
	        if (CostDetailsType == DMConstants.cdt_TotalWithAdditionalCost)
	            return GetTotalWithAdditionalCost();
	        return 0d;
		}
		
		public object GetCost()
		{
			return cvCost.GetCalcValue();
		}

        private object CalcCostPerDepth()
        {
            // if total cost = 0 dont want to caclculate all the costs
            if(Cost == 0)
                return 0d;

            // Apart from the zero-cost case, the final well construction must be calculated; if it
            // is not, its build error is rethrown under the CostPerDepth attribute name.
            DIWellConstruction finalWC = DesignInterval.GetFinalWC(false);
            if (!finalWC.Calculated)
                throw new System.ApplicationException(string.Format("Impossible to calculate {0}.\n{1}",
                                        AttributeName("CostPerDepth"), finalWC.BuildException.Message));
            // Cost divided by the interval length; for example, 50000 with a bottom of 3500 and a
            // top of 1000 gives 20 per unit depth.
            return Cost / (DesignInterval.sBottomMD - (double)DesignInterval.sTopMD);
        }
        
        public object GetCostPerDepth()
		{
			return cvCostPerDepth.GetCalcValue();
		}

        private object CalcCostPerVolume()
        {
			Double volume = 0;
			// if total cost = 0 dont want to caclculate all the costs
			if(Cost == 0)
			    return 0d;

			// Every failure inside is rethrown as ApplicationException naming the CostPerVolume
			// attribute with the inner message, including the unknown-type exception and errors
			// from the owner's volume methods. The zero-cost check comes first, so a zero Cost
			// returns 0 for any type.
			try
			{
				// Credit, received and additional lines have no volume basis. Mixing uses the
				// mixing volume and maintenance uses the final maintenance volume. Both totals use
				// received minus credit plus mixed plus applied maintenance: 200 - 50 + 300 + 100
				// = 550, so a cost of 11000 gives 20.
				if (CostDetailsType == DMConstants.cdt_AdditionalCost ||
				    CostDetailsType == DMConstants.cdt_CreditFluidsCost ||
				    CostDetailsType == DMConstants.cdt_ReceivedFluidsCost)
				    return 0d;
				if (CostDetailsType == DMConstants.cdt_MixingMudCost)
				    volume = CostOption.GetFluidMixingVolume();
				else
				    if (CostDetailsType == DMConstants.cdt_FluidMaintenanceCost)
				        volume = CostOption.GetFluidMaintenanceFinalVolume();
				    else
				        if (CostDetailsType == DMConstants.cdt_TotalCost ||
				            CostDetailsType == DMConstants.cdt_TotalWithAdditionalCost)
				            volume = CostOption.GetRecievedFluidsVolume() - 
				            	CostOption.GetCreditFluidsVolume() + 	
				            	CostOption.GetFluidMixingVolume() +
				            	CostOption.GetFluidMaintenanceAppliedVolume();
				        else
				            throw new ObjectValueCustomException(this, "CostDetailsType", 
				            	"Unknown cost detail type");
				return Cost / volume;
			}
			catch(Exception e)
			{
				 throw new System.ApplicationException(string.Format("Impossible to calculate {0}.\n{1}",
				 		AttributeName("CostPerVolume"), e.Message));
			}
        }
        
        public object GetCostPerVolume()
		{
			return cvCostPerVolume.GetCalcValue();
		}
		#endregion
	}
}
