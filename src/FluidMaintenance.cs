/*
 * Computes the outcome of treating a drilling fluid: its final volume, final density,
 * weighting-material concentration and the costs of the added products. The calculation is driven
 * by MaintenanceType: in FinalDensity mode the volume comes from diluting and treating the fluid,
 * while in any other mode the weighting material is sized so the fluid reaches DesiredDensity.
 * GetFinalDensity and GetWMConcentration both call GetFinalVolume. OnValueChange and
 * InternalFillNew keep the weighting-material child list in step with the mode, and CanBeUsed
 * restricts which product groups each product link may point to.
 */
namespace DataModel {
    using DataModel.Links;
    using Kernel;
    using Kernel.Data;
    using Kernel.Description;
    using System;

    [RealisationOf("FluidMaintenance")]
    public class FluidMaintenance : DMObjectEx, IUsedProductOwner, IFluidVolume
    {
        public object GetFinalVolume()
        {
            // Initial volume must pass its business rules before either branch reads
            // sInitialVolume.
            this.CheckAttributeBusinesRulles("InitialVolume", true);
            if (this.MaintenanceType == DataModel.MaintenanceType.FinalDensity)
            {
                // cc is the fraction of the final volume taken by treatment products, so the base
                // and diluted fluid fill (1 - cc) of it. Example: initial 100, dilution 20, cc 0.2
                // gives 120 / 0.8 = 150.
                double cc = ProductConcentration.CommulativeContent(this.TreatmentProducts);
                if (cc >= 1.0)
                {
                    throw new ObjectListCustomException(this.TreatmentProducts, "Total contents of treatment products more than 100% of volume");
                }
                return ((this.sInitialVolume + this.GetDilutionProductsVolume()) / (1.0 - cc));
            }
            // Any mode other than FinalDensity, including Unknown, reaches this branch, which
            // needs a weighting material row with a product set.
            ObjectRSNotSpecifiedException.Check(this, "FluidMaintenance_WeightingMaterial");
            ObjectRSNotSpecifiedException.Check(this.WeightingMaterial, "UsedProduct_Product");
            this.CheckAttributeBusinesRulles("InitialDensity", true);
            this.CheckAttributeBusinesRulles("DesiredDensity", true);
            double wma = (double)this.WeightingMaterial.Product.GetDensity();
            // Solves volume and mass balance together for the final volume V, with wma as the
            // weighting product density. Example with no dilution or treatment: initial 100 at
            // 1.2, desired 1.5, wma 4.2 gives (100 - 28.571) / (1 - 0.357) ≈ 111.11, so 11.11 of
            // weighting material adds 46.67 mass and 166.67 / 111.11 = 1.5.
            double cc1 = ((this.sInitialVolume + this.GetDilutionProductsVolume()) - ((this.sInitialVolume * this.sInitialDensity) / wma)) - (ProductVolume.GetSumVolumeMulDen(this.DilutionProducts) / wma);
            return cc1 / (((1.0 - ProductConcentration.CommulativeContent(this.TreatmentProducts)) - (this.sDesiredDensity / wma)) + (ProductConcentration.GetSumContentMulDen(this.TreatmentProducts) / wma));
        }

        public object GetFinalDensity()
        {
            double volume = (double) this.GetFinalVolume();
            // A zero volume would make the division below undefined, so it is reported as out of
            // bounds with 0 as an excluded minimum.
            if (volume == 0.0)
            {
                throw new ObjectValueOutOfBoundsException(this, "FinalVolume", 0.0, null, BoundsRules.ExcludeMinBound);
            }
            this.CheckAttributeBusinesRulles("InitialVolume", true);
            this.CheckAttributeBusinesRulles("InitialDensity", true);
            // Final density is total mass over final volume: initial fluid, treatment, dilution and,
            // in desired-density mode, weighting material masses added together.
            double wm = this.MaintenanceType == DataModel.MaintenanceType.DesiredDensity ? this.GetWMConcentration() * volume : 0.0;
            return ((((this.sInitialVolume * this.sInitialDensity) + ProductConcentration.GetSumVolumeMulDen(this.TreatmentProducts)) + ProductVolume.GetSumVolumeMulDen(this.DilutionProducts) + wm) / volume);
        }

        public object GetDelutionCost()
        {
            // Rows whose Cost is null are skipped; an empty list gives 0.
            double z = 0.0;
            foreach (ProductVolume productVolume in this.DilutionProducts)
            {
                if (productVolume.Cost != null)
                {
                    z += (double) productVolume.Cost;
                }
            }
            return z;
        }

        public object GetTreatmentCost()
        {
            // Rows whose Cost is null are skipped; an empty list gives 0.
            double z = 0.0;
            foreach (ProductConcentration productConcentration in this.TreatmentProducts)
            {
                if (productConcentration.Cost != null)
                {
                    z += (double) productConcentration.Cost;
                }
            }
            return z;
        }

        private double GetWMConcentration()
        {
            ObjectRSNotSpecifiedException.Check(this, "FluidMaintenance_WeightingMaterial");
            ObjectRSNotSpecifiedException.Check(this.WeightingMaterial, "UsedProduct_Product");
            this.CheckAttributeBusinesRulles("InitialVolume", true);
            this.CheckAttributeBusinesRulles("InitialDensity", true);
            this.CheckAttributeBusinesRulles("DesiredDensity", true);
            this.CheckAttributeBusinesRulles("FinalVolume", true);
            // GetFinalVolume is recomputed here, so callers such as GetFinalDensity run the volume
            // calculation twice.
            double FinalVolume = (double) this.GetFinalVolume();
            // Subtracts from the target mass (final volume times desired density) the initial
            // fluid, treatment and dilution masses, then divides the remaining mass by the
            // weighting product density.
            double wm_mass = (((FinalVolume * this.sDesiredDensity) - ((this.sInitialVolume * this.sInitialDensity) + (FinalVolume * ProductConcentration.GetSumContentMulDen(this.TreatmentProducts)))) - ProductVolume.GetSumVolumeMulDen(this.DilutionProducts)) / (double)this.WeightingMaterial.Product.GetDensity();
            // The amount returned by Product.GetWeight is spread over the final volume to give a
            // per-volume concentration.
            return Product.GetWeight(this.WeightingMaterial.Product, wm_mass) / FinalVolume;
        }

        private double GetDilutionProductsVolume()
        {
            double z = 0.0;
            foreach (ProductVolume pv in this.DilutionProducts)
            {
                // Each dilution volume is validated before it is summed; an empty list gives 0.
                pv.CheckAttributeBusinesRulles("Volume", true);
                z += pv.sVolume;
            }
            return z;
        }

        protected override void InternalFillNew()
        {
            // New objects start in DesiredDensity mode with one weighting material row, so the
            // desired-density branch of GetFinalVolume has a row to check.
            this.MaintenanceType = DataModel.MaintenanceType.DesiredDensity;
            base.Childs("FluidMaintenance_WeightingMaterial").New();
        }

        protected override bool CanBeUsed(DMLink aLink, DMObject aObject)
        {
            // A weighting material row may only reference a product from the weighting agent
            // group.
            if (aLink.Descriptor.Code.Equals("UsedProduct_Product") && aLink.Owner.List.Descriptor.Code.Equals("FluidMaintenance_WeightingMaterial"))
            {
                Product p = aObject as Product;
                return ((p != null) && (p.ProductsGroup.ID == DMConstants.pg_WeightingAgent));
            }
            // Dilution products are restricted to oil or water base fluids.
            if (aLink.Descriptor.Code.Equals("ProductVolume_Product"))
            {
                Product p = aObject as Product;
                return ((p != null) && ((p.ProductsGroup.ID == DMConstants.pg_BaseFluidsOil) | (p.ProductsGroup.ID == DMConstants.pg_BaseFluidsWater)));
            }
            // Treatment products may be anything except the base fluid groups and the base fluid
            // type groups.
            if (aLink.Descriptor.Code.Equals("ProductConcentration_Product"))
            {
                Product p = aObject as Product;
                return (((((p != null) && (p.ProductsGroup.ID != DMConstants.pg_BaseFluidsOil)) && ((p.ProductsGroup.ID != DMConstants.pg_BaseFluidsWater) && (p.ProductsGroup.ID != DMConstants.pg_OilBaseFluidTypes))) && (p.ProductsGroup.ID != DMConstants.pg_WaterBaseFluidTypes)));
            }
            // Links not listed above are not restricted.
            return true;
        }

        protected override void OnValueChange(Kernel.Description.Attribute aAttribute, object aOldValue)
        {
            // Only a change of MaintenanceType changes the weighting material list.
            if (!aAttribute.Code.Equals("MaintenanceType"))
            {
                return;
            }
            // Clearing before New leaves a single fresh weighting material row whenever
            // DesiredDensity is chosen.
            if (this.MaintenanceType == DataModel.MaintenanceType.DesiredDensity)
            {
                if (this.WeightingMaterial != null)
                {
                    base.Childs("FluidMaintenance_WeightingMaterial").Clear();
                }
                base.Childs("FluidMaintenance_WeightingMaterial").New();
            }
            else
            {
                // Other modes do not use a weighting material, so the list is emptied.
                base.Childs("FluidMaintenance_WeightingMaterial").Clear();
            }
        }
        /// <summary>Конечный объем</summary>
        public double? sFinalVolume
        {
            // Read-only nullable value stored in the FinalVolume attribute; GetFinalVolume
            // computes its value without storing it.
            get
            {
                return base.GetDouble("FinalVolume", true);
            }
        }

        /// <summary>Объем</summary>
        public double sAppliedVolume
        {
            get
            {
                // Reading .Value of an unset attribute throws InvalidOperationException.
                return base.GetDouble("AppliedVolume", true).Value;
            }
            set
            {
                base.SetValue("AppliedVolume", value, true);
            }
        }

        /// <summary>Объем</summary>
        public double sInitialVolume
        {
            get
            {
                return base.GetDouble("InitialVolume", true).Value;
            }
            set
            {
                base.SetValue("InitialVolume", value, true);
            }
        }

        /// <summary>Плотность</summary>
        public double sInitialDensity
        {
            get
            {
                return base.GetDouble("InitialDensity", true).Value;
            }
            set
            {
                base.SetValue("InitialDensity", value, true);
            }
        }

        /// <summary>Плотность</summary>
        public double sDesiredDensity
        {
            get
            {
                return base.GetDouble("DesiredDensity", true).Value;
            }
            set
            {
                base.SetValue("DesiredDensity", value, true);
            }
        }

        /// <summary>Плотность</summary>
        public double? sFinalDensity
        {
            // Read-only nullable value stored in the FinalDensity attribute; GetFinalDensity
            // computes its value without storing it.
            get
            {
                return base.GetDouble("FinalDensity", true);
            }
        }

        public double GetFinalFluidVolume()
        {
            // The volume is computed before the FinalVolume rules are checked.
            double v = (double) this.GetFinalVolume();
            this.CheckAttributeBusinesRulles("FinalVolume", true);
            return v;
        }

        public double GetInitialFluidVolume()
        {
            this.CheckAttributeBusinesRulles("InitialVolume", true);
            return this.sInitialVolume;
        }

        public double GetConcentration(UsedProduct aProduct)
        {
            // Concentration is only defined for the weighting material row; rows from other lists
            // get NotSupportedException.
            if (aProduct.List.Descriptor.Code.Equals("FluidMaintenance_WeightingMaterial"))
            {
                return this.GetWMConcentration();
            }
            throw new NotSupportedException();
        }

        public double GetTotalConcentration(UsedProduct aProduct)
        {
            // Gives the same result as GetConcentration, since only the weighting material row is
            // supported.
            if (aProduct.List.Descriptor.Code.Equals("FluidMaintenance_WeightingMaterial"))
            {
                return this.GetWMConcentration();
            }
            throw new NotSupportedException();
        }

        /// <summary>Материалы утяжелители </summary>
        public UsedProduct WeightingMaterial
        {
            get
            {
                // The first child of the weighting material list, cast with as, so the result may
                // be null; OnValueChange checks for that.
                return (base.Childs("FluidMaintenance_WeightingMaterial").First as UsedProduct);
            }
        }

        /// <summary>Применяемые продукты</summary>
        public DMObjectList DilutionProducts
        {
            get
            {
                return base.Childs("FluidMaintenance_ProductsVolumes");
            }
        }

        /// <summary>Применяемые продукты</summary>
        public DMObjectList TreatmentProducts
        {
            get
            {
                return base.Childs("FluidMaintenance_ProductsConcentration");
            }
        }

        /// <summary>Тип обработки</summary>
        public DataModel.MaintenanceType MaintenanceType
        {
            get
            {
                // Any stored code other than the two known ones maps to Unknown.
                byte et = base.GetByte("MaintenanceType", false).Value;
                if (et == DMConstants.tFluidMaintenance_FinalDensity)
                {
                    return DataModel.MaintenanceType.FinalDensity;
                }
                if (et == DMConstants.tFluidMaintenance_DesiredDensity)
                {
                    return DataModel.MaintenanceType.DesiredDensity;
                }
                return DataModel.MaintenanceType.Unknown;
            }
            set
            {
                // Every value other than DesiredDensity, Unknown included, is stored as the
                // FinalDensity code.
                byte et = (value == DataModel.MaintenanceType.DesiredDensity) ? DMConstants.tFluidMaintenance_DesiredDensity : DMConstants.tFluidMaintenance_FinalDensity;
                base.SetValue("MaintenanceType", et);
            }
        }

        public FluidMaintenance(DMObjectList aList) : base (aList)
        {
        }
    }
}
