/*
 * A product concentration given in a linked measure unit, with calculators for the product's alias
 * in the price source and for the concentration as a volume percentage.
 */
using System;
using Kernel;
using Kernel.Data;
using Kernel.Data.Serialization;

namespace DataModel
{
    [RealisationOf("OptionalConcentration")]
    [DisplayShortMember("{0} / {1} / Cost {2}",
                     "Product",
                     "Concentration, -, measure",
                     "ProductPriceSource")]
    public class OptionalConcentration : DMObject
    {
        public OptionalConcentration(DMObjectList aList)
            : base(aList)
        { }

        #region public double Concentration
        public double Concentration
        {
            get { return (double)GetDouble("Concentration", true); }
            set { SetValue("Concentration", value, true); }
        }
        #endregion

        #region public Kernel.Data.MeasureUnit MeasureUnit
        public Kernel.Data.MeasureUnit MeasureUnit
        {
            get { return GetLink("OptionalConcentration_MeasureUnit").Object as Kernel.Data.MeasureUnit; }
            set { GetLink("OptionalConcentration_MeasureUnit").Object = value; }
        }
        #endregion

        #region public DataModel.Product Product
        public Product Product
        {
            get { return GetLink("OptionalConcentration_Product").Object as Product; }
            set { GetLink("OptionalConcentration_Product").Object = value; }
        }
        #endregion

        #region public object GetProductAlias()
        [Calculator]
        public object GetProductAlias()
        {
            // The product link must be set; the alias is then looked up in the price source found
            // for this concentration.
            ObjectRSNotSpecifiedException.Check(this, "OptionalConcentration_Product");
            return ProductPriceSource.GetAlias(ProductPriceSource.Find(this), this.Product);
        }
        #endregion

        #region public double GetVolumePercents()
        [Calculator]
        public double GetVolumePercents()
        {
            // The measure unit link must be set before the concentration is converted to the
            // unit's base value.
            ObjectRSNotSpecifiedException.Check(this, "OptionalConcentration_MeasureUnit");
            
            // If the unit belongs to the volume concentration group, the base value is used
            // directly and only multiplied by 100.
            if(MeasureUnit.Owner.ID == DMConstants.m_VolumeConcentration)
                return (MeasureUnit.ToBase(Concentration))*100d;
            
            // Otherwise the product's SpecificGravity is checked against a lower bound of 0, with
            // no upper bound, before dividing by it. Example: a base value of 30 with specific
            // gravity 2.5 gives 30 / 2.5 / 1000 * 100 = 1.2.
            ObjectValueOutOfBoundsException.Check(Product, "SpecificGravity", 0d, null);
            return (MeasureUnit.ToBase(Concentration) / Product.SpecificGravity / 1000) * 100;
        }
        #endregion
    }
}
