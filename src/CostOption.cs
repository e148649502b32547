/*
 * Represents one costing scenario of a design interval, holding child lists of credit and received
 * fluids, additional charges, contingency materials, the total material estimate and seven
 * CostDetails lines. It also holds a fluid mixing child and a fluid maintenance child, which the
 * Add methods create only when absent. Each new CostDetails child gets its type from the code of
 * the list it is created in, which is what makes each line compute its own figure. The volume and
 * cost methods sum these children. When the design interval's well draft enables manual cost
 * entry, most of them switch to the M-prefixed manual values or to zero.
 */
using Kernel;
using System;
using Kernel.Data;
using Kernel.Description;

namespace DataModel
{
    /// <summary>
    /// Description of CostOption.
    /// </summary>
    [RealisationOf("CostOption")]
    public class CostOption : DMObjectEx, IFluidMixingOwner
    {
        #region Attribute properties
        /// <summary>
        /// Stored totals cast to double; each cast throws if the stored value is null.
        /// </summary>
        public double Cost
        {
            get
            {
                return (double)GetDouble("Cost", false);
            }
        }

        public double CostPerDepth
        {
            get
            {
                return (double)GetDouble("CostPerDepth", false);
            }
        }

        public double CostPerVolume
        {
            get
            {
                return (double)GetDouble("CostPerVolume", false);
            }
        }

        public double CMCost
        {
            get
            {
                return (double)GetDouble("CMCost", false);
            }
        }

        public byte CostType
        {
            get
            {
                return (byte)GetByte("CostType", false);
            }
            set
            {
                SetValue("CostType", value);
            }
        }

        /// <summary>
        /// Any stored code other than the three P values reads as Unknown, and assigning Unknown
        /// leaves CostType unchanged.
        /// </summary>
        public CostOptionType CostOptionType
        {
            get
            {
                if (CostType == DMConstants.cot_P10)
                    return CostOptionType.P10;
                else
                    if (CostType == DMConstants.cot_P50)
                        return CostOptionType.P50;
                    else
                        if (CostType == DMConstants.cot_P90)
                            return CostOptionType.P90;
                return CostOptionType.Unknown;
            }
            set
            {
                if (value == CostOptionType.P10)
                    CostType = DMConstants.cot_P10;
                else
                    if (value == CostOptionType.P50)
                        CostType = DMConstants.cot_P50;
                    else
                        if (value == CostOptionType.P90)
                            CostType = DMConstants.cot_P90;
            }
        }

        /// <summary>
        /// Manually entered costs, which CostDetails uses instead of the estimate sums when manual
        /// cost entry is on.
        /// </summary>
        public double MMixingCost
        {
            get
            {
                return (double)GetDouble("MMixingCost", true);
            }
        }

        public double MMaintCost
        {
            get
            {
                return (double)GetDouble("MMaintCost", true);
            }
        }

        public double MAdditionalCost
        {
            get
            {
                return (double)GetDouble("MAdditionalCost", true);
            }
        }

        /// <summary>
        /// The s-prefixed getters cast to double and so need a stored value, while sTotalVolume and
        /// sDilutionVolume pass null through.
        /// </summary>
        public double sMixedVolume
        {
            get
            {
                return (double)GetDouble("MixedVolume", true);
            }
        }

        public Double? sTotalVolume
        {
            get
            {
                return GetDouble("TotalVolume", true);
            }
        }

        public double sFluidRecieved
        {
            get
            {
                return (double)GetDouble("FluidRecieved", true);
            }
        }

        public double sSalvagedVolume
        {
            get
            {
                return (double)GetDouble("SalvagedVolume", true);
            }
            set
            {
                SetValue("SalvagedVolume", value, true);
            }
        }

        public double sDownHoleLosses
        {
            get
            {
                return (double)GetDouble("DownHoleLosses", true);
            }
            set
            {
                SetValue("DownHoleLosses", value, true);
            }
        }

        public double sDilutionFactor
        {
            get
            {
                return (double)GetDouble("DilutionFactor", true);
            }
            set
            {
                SetValue("DilutionFactor", value, true);
            }
        }

        public Double? sDilutionVolume
        {
            get
            {
                return GetDouble("DilutionVolume", true);
            }
        }

        /// <summary>
        /// Manual volumes: in manual mode, GetMixedVolume and GetFluidMixingVolume return this one,
        /// and both maintenance volume methods return sMMaintVolume.
        /// </summary>
        public double sMMixedVolume
        {
            get
            {
                return (double)GetDouble("MMixedVolume", true);
            }
            set
            {
                SetValue("MMixedVolume", value);
            }
        }

        public double sMMaintVolume
        {
            get
            {
                return (double)GetDouble("MMaintVolume", true);
            }
            set
            {
                SetValue("MMaintVolume", value);
            }
        }
        #endregion

        /// <summary>
        /// Gives each new CostDetails child its type from the code of the list it is created in,
        /// one code per cd property below, so the child's CalcCost dispatch computes the matching
        /// figure. A non-CostDetails child, or a child in a list with any other code, is left
        /// untouched. Adding a new cost line therefore needs a branch here as well as in the
        /// CostDetails dispatch methods.
        /// </summary>
        protected override void InternalFillNewChild(DMObject aChild)
        {
            CostDetails aCD = aChild as CostDetails;
            if (aCD != null)
            {
                string aCode = aCD.List.Descriptor.Code;
                if (aCode.Equals("CostOption_TotalCost"))
                    aCD.CostDetailsType = DMConstants.cdt_TotalCost;
                else
                    if (aCode.Equals("CostOption_MixingMudCost"))
                        aCD.CostDetailsType = DMConstants.cdt_MixingMudCost;
                    else
                        if (aCode.Equals("CostOption_AdditionalCost"))
                            aCD.CostDetailsType = DMConstants.cdt_AdditionalCost;
                        else
                            if (aCode.Equals("CostOption_CreditFluidsCost"))
                                aCD.CostDetailsType = DMConstants.cdt_CreditFluidsCost;
                            else
                                if (aCode.Equals("CostOption_ReceivedFluidsCost"))
                                    aCD.CostDetailsType = DMConstants.cdt_ReceivedFluidsCost;
                                else
                                    if (aCode.Equals("CostOption_FluidMaintenanceCost"))
                                        aCD.CostDetailsType = DMConstants.cdt_FluidMaintenanceCost;
                                    else
                                        if (aCode.Equals("CostOption_TotalWithAdditionalCost"))
                                            aCD.CostDetailsType = DMConstants.cdt_TotalWithAdditionalCost;
            }
        }

        public DMObjectList CreditFluids
        {
            get
            {
                return Childs("CostOption_CreditFluids");
            }
        }

        public DMObjectList RecievedFluids
        {
            get
            {
                return Childs("CostOption_ReceivedFluids");
            }
        }

        public DMObjectList AdditionalCosts
        {
            get
            {
                return Childs("CostOption_AdditionalCosts");
            }
        }

        public DMObjectList ContingencyMaterials
        {
            get
            {
                return Childs("CostOption_ContingencyMaterials");
            }
        }

        #region IFluidMixingOwner Members
        /// <summary>
        /// Ignores the aFM argument and unboxes GetMixedVolume.
        /// </summary>
        public double GetVolume(FluidMixing aFM)
        {
            return (double)GetMixedVolume();
        }
        #endregion

        public DesignInterval DesignInterval
        {
            get
            {
                return Owner as DesignInterval;
            }
        }

        /// <summary>
        /// Dilution volume plus downhole losses plus circulating volume, for example 120 + 30 + 400
        /// = 550, and zero in manual mode. The result is returned as 0d rather than 0 because
        /// callers unbox it with a (double) cast, which needs a boxed double.
        /// </summary>
        public object GetTotalVolume()
        {
            if (DesignInterval.WellDraft.ManualCostEntering)
                return 0d;
            // The DownHoleLosses business rule is checked before that value is read.
            CheckAttributeBusinesRulles("DownHoleLosses", true);
            return (double)GetDilutionVolume() + sDownHoleLosses + 
                (double)DesignInterval.GetCirculatingVolume();
        }

        /// <summary>
        /// Total volume minus salvaged volume minus received fluid volume, for example 550 - 50 -
        /// 200 = 300. Manual mode returns the entered mixed volume instead.
        /// </summary>
        public object GetMixedVolume()
        {
            if (DesignInterval.WellDraft.ManualCostEntering)
                return sMMixedVolume;
            CheckAttributeBusinesRulles("SalvagedVolume", true);
            return (double) GetTotalVolume() - sSalvagedVolume - (double) GetFluidRecieved();
        }

        /// <summary>
        /// First child of the mixing list, or null when the list is empty or its first child is
        /// another type.
        /// </summary>
        public FluidMixing FluidMixing
        {
            get
            {
                return Childs("CostOption_FluidMixing").First as FluidMixing;
            }
        }

        /// <summary>
        /// Creates a mixing child only when none is found; DeleteFluidMixing clears the whole list.
        /// </summary>
        public void AddFluidMixing()
        {
            if (FluidMixing == null)
                Childs("CostOption_FluidMixing").New();
        }

        public void DeleteFluidMixing()
        {
            Childs("CostOption_FluidMixing").Clear();
        }

        /// <summary>
        /// Boxes GetRecievedFluidsVolume, which itself returns 0 in manual mode.
        /// </summary>
        public object GetFluidRecieved()
        {
            if (DesignInterval.WellDraft.ManualCostEntering)
                return 0d;
            return GetRecievedFluidsVolume();
        }

        /// <summary>
        /// Dilution interval times dilution factor, for example 600 × 0.2 = 120.
        /// </summary>
        public object GetDilutionVolume()
        {
            if (DesignInterval.WellDraft.ManualCostEntering)
                return 0d;
            CheckAttributeBusinesRulles("DilutionFactor", true);
            return (double)DesignInterval.GetDilutionInterval() * sDilutionFactor;
        }

        /// <summary>
        /// These three read the total-cost line, so they depend on a CostDetails child in the
        /// CostOption_TotalCost list. GetCostPerDepth and GetCostPerVolume yield null when the
        /// line's stored value is null.
        /// </summary>
        public object GetCost()
        {
            return cdTotalCost.Cost;
        }

        public object GetCostPerDepth()
        {
            return cdTotalCost.sCostPerDepth;
        }

        public object GetCostPerVolume()
        {
            return cdTotalCost.sCostPerVolume;
        }

        /// <summary>
        /// Sums contingency material costs, treating a null Cost as zero; manual mode gives 0.
        /// </summary>
        public object GetCMCost()
        {
            if (DesignInterval.WellDraft.ManualCostEntering)
                return 0d;
            double cost = 0;
            foreach (ContingencyMaterial aItem in ContingencyMaterials)
                cost += aItem.Cost != null? (double) aItem.Cost: 0;
            return cost;
        }

        /// <summary>
        /// Unlike the CostDetails sums over the same estimate, these three never switch to manual
        /// values.
        /// </summary>
        public object GetTotalCost()
        {
            double volume = 0;
            foreach (TotalProductUsage aItem in TotalMaterialEstimate)
                volume += aItem.sTotalCost;
            return volume;
        }

        public object GetMixingMudCost()
        {
            double volume = 0;
            foreach (TotalProductUsage aItem in TotalMaterialEstimate)
                volume += aItem.sMixCost;
            return volume;
        }

        public object GetMaintenanceCost()
        {
            double volume = 0;
            foreach (TotalProductUsage aItem in TotalMaterialEstimate)
                volume += aItem.sMaintCost;
            return volume;
        }

        /// <summary>
        /// Adds zero for any item with a null Cost, so unpriced items do not stop the sum.
        /// </summary>
        public object GetCreditFluidsCost()
        {
            double volume = 0;
            foreach (FluidAmount aItem in CreditFluids)
                volume += aItem.Cost != null ? (double)aItem.Cost : 0;
            return volume;
        }

        public object GetReceivedFluidsCost()
        {
            double volume = 0;
            foreach (FluidAmount aItem in RecievedFluids)
                volume += aItem.Cost != null ? (double)aItem.Cost : 0;
            return volume;
        }

        public object GetAdditionalChargesCost()
        {
            double volume = 0;
            foreach (AdditionalChargeAmount aItem in AdditionalCosts)
                volume += aItem.Cost != null ? (double)aItem.Cost : 0;
            return volume;
        }

        /// <summary>
        /// With a mixing child, reads the external volume when UseExternalVolume is set and the
        /// mixed volume otherwise, checking that attribute's business rule first. With no child the
        /// volume is 0.
        /// </summary>
        public double GetFluidMixingVolume()
        {
            if (DesignInterval.WellDraft.ManualCostEntering)
                return sMMixedVolume;
            double volume = 0;
            if (FluidMixing != null)
            {
                if (FluidMixing.UseExternalVolume)
                {
                    FluidMixing.CheckAttributeBusinesRulles("ExternalVolume", true);
                    volume = FluidMixing.sExternalVolume;
                }
                else
                {
                    FluidMixing.CheckAttributeBusinesRulles("MixedVolume", true);
                    volume = FluidMixing.sMixedVolume;
                }
            }
            return volume;
        }

        /// <summary>
        /// Each item's Volume rule is checked before its volume is added. Manual mode gives 0 here
        /// and for received fluids, so the total-volume basis in CostDetails reduces to the manual
        /// mixed volume plus the manual maintenance volume.
        /// </summary>
        public double GetCreditFluidsVolume()
        {
            if (DesignInterval.WellDraft.ManualCostEntering)
                return 0;
            double volume = 0;
            foreach (FluidAmount aItem in CreditFluids)
            {
                aItem.CheckAttributeBusinesRulles("Volume", true);
                volume += aItem.sVolume;
            }
            return volume;
        }

        public double GetRecievedFluidsVolume()
        {
            if (DesignInterval.WellDraft.ManualCostEntering)
                return 0;
            double volume = 0;
            foreach (FluidAmount aItem in RecievedFluids)
            {
                aItem.CheckAttributeBusinesRulles("Volume", true);
                volume += aItem.sVolume;
            }
            return volume;
        }   

        public double GetFluidMaintenanceFinalVolume()
        {
            if (DesignInterval.WellDraft.ManualCostEntering)
                return sMMaintVolume;
            double volume = 0;
            if (FluidMaintenance != null)
            {
                // The FinalVolume rule is checked only after GetFinalVolume has produced the
                // value; without a maintenance child the volume is 0.
                volume = (Double)FluidMaintenance.GetFinalVolume();
                FluidMaintenance.CheckAttributeBusinesRulles("FinalVolume", true);
            }
            return volume;
        }

        /// <summary>
        /// Reads the applied volume from the maintenance child and checks it afterwards. In manual
        /// mode this and the final-volume method return the same entered value.
        /// </summary>
        public double GetFluidMaintenanceAppliedVolume()
        {
            if (DesignInterval.WellDraft.ManualCostEntering)
                return sMMaintVolume;
            double volume = 0;
            if (FluidMaintenance != null)
            {
                volume = FluidMaintenance.sAppliedVolume;
                FluidMaintenance.CheckAttributeBusinesRulles("AppliedVolume", true);
            }
            return volume;
        }

		/// <summary>
		/// First child of the maintenance list, or null; AddFluidMaintenance creates a child only
		/// when this is null.
		/// </summary>
		public FluidMaintenance FluidMaintenance
		{
			get
			{
				return Childs("CostOption_FluidMaintenance").First as FluidMaintenance;
			}
		}
		
		public void AddFluidMaintenance()
        {
            if (FluidMaintenance == null)
                Childs("CostOption_FluidMaintenance").New();
        }

        public void DeleteFluidMaintenance()
        {
            Childs("CostOption_FluidMaintenance").Clear();
        }
        
        /// <summary>
        /// Estimate items whose cost fields feed the sums here and in CostDetails. CostDetails
        /// treats this list's Error text as the gate for most of its checks.
        /// </summary>
        public DMObjectList TotalMaterialEstimate
		{
			get
			{
				return Childs("CostOption_TME");
			}
		}
	
		/// <summary>
		/// Each cd property returns the first CostDetails in its own list, or null. The list codes
		/// are the ones InternalFillNewChild recognises.
		/// </summary>
		public CostDetails cdTotalCost
		{
			get
			{
				return Childs("CostOption_TotalCost").First as CostDetails;
			}
		}
		
		public CostDetails cdMixingMudCost
		{
			get
			{
				return Childs("CostOption_MixingMudCost").First as CostDetails;
			}
		}
		
		public CostDetails cdAdditionalCost
		{
			get
			{
				return Childs("CostOption_AdditionalCost").First as CostDetails;
			}
		}
		
		public CostDetails cdCreditFluidsCost
		{
			get
			{
				return Childs("CostOption_CreditFluidsCost").First as CostDetails;
			}
		}
		
		public CostDetails cdReceivedFluidsCost
		{
			get
			{
				return Childs("CostOption_ReceivedFluidsCost").First as CostDetails;
			}
		}
		
		public CostDetails cdFluidMaintenanceCost
		{
			get
			{
				return Childs("CostOption_FluidMaintenanceCost").First as CostDetails;
			}
		}
		
		public CostDetails cdTotalWithAdditionalCost
		{
			get
			{
				return Childs("CostOption_TotalWithAdditionalCost").First as CostDetails;
			}
		}
		
		public CostOption(DMObjectList aList) : base (aList) 
		{
		}
    }
}
