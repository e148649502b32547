/*
 * Defines the domain objects for product pricing, stock and usage, product volumes, mud pumps,
 * rheology parameters and rigs. Every attribute is read and written by its string code through
 * GetDouble, GetAsString, GetInt32, GetBoolean and SetValue, and related objects are reached
 * through GetLink or Childs. ProductPriceSource walks up an object's Owner chain to find the price
 * list, which ProductUsage and the product-package classes use for names and available prices.
 * PumpMode turns liner size, rod diameter and stroke length into volume per stroke, and from that
 * a flow rate, through CalcLibrary.Pump. Rig takes its land or offshore status and first-section
 * kind from linked RigType, RigLocation and RigFirstSection objects.
 */
using System;
using System.Collections.Generic;
using Kernel;
using Kernel.Data;
using Kernel.Description;
using CalcLibrary;

namespace DataModel
{
    /// <summary>
    /// Static lookups over the ProductPrices list of an IProductPriceSource; lookups that miss
    /// either return null or empty, or throw ObjectCustomException, depending on the method.
    /// </summary>
    public static class ProductPriceSource
    {
        /// <summary>
        /// Tests aObject itself first, then each Owner in turn, and returns the nearest one that
        /// implements IProductPriceSource. Returns null when the chain ends without a match,
        /// including when aObject is null.
        /// </summary>
        public static IProductPriceSource Find(DMObject aObject)
        {
            DMObject obj = aObject;
            while (obj != null)
            {
                if (obj is IProductPriceSource)
                    break;
                else
                    obj = obj.Owner;
            }
            return obj as IProductPriceSource;
        }

        /// <summary>
        /// Linear scan that returns the first entry whose product and package both equal the
        /// arguments under ==, or null when none does.
        /// </summary>
        public static ProductPrice FindProductPrice(IProductPriceSource aProductPriceSource, Product aProduct, ProductPackage aPackage)
        {
            foreach (ProductPrice p in aProductPriceSource.ProductPrices)
                if ((p.Product == aProduct) && (p.ProductPackage == aPackage))
                    return p;
            return null;
        }

        /// <summary>
        /// Throwing form of FindProductPrice; the exception is raised against the Owner of the
        /// price list, not against the caller.
        /// </summary>
        public static ProductPrice GetProductPrice(IProductPriceSource aProductPriceSource, Product aProduct, ProductPackage aPackage)
        {
            ProductPrice rslt = FindProductPrice(aProductPriceSource, aProduct, aPackage);
            if (rslt == null)
                throw new ObjectCustomException(aProductPriceSource.ProductPrices.Owner,
                        String.Format("The price for product {0} package {1} not found", aProduct, aPackage));
            return rslt;
        }

        /// <summary>
        /// Matches on product alone, so any package's entry supplies the name; the first matching
        /// entry in list order wins.
        /// </summary>
        public static string GetAlias(IProductPriceSource aProductPriceSource, Product aProduct)
        {
            DMObjectList list = aProductPriceSource.ProductPrices;
            foreach (ProductPrice p in list)
            {
                if (p.Product == aProduct)
                    return p.Name;
            }
            // With an empty price list this always throws, because the loop never returns.
            throw new ObjectCustomException(list.Owner, String.Format("Any data for product '{0}' not found", aProduct));
        }

        /// <summary>
        /// Same search as GetAlias, but a miss returns String.Empty instead of throwing.
        /// </summary>
        public static string FindAlias(IProductPriceSource aProductPriceSource, Product aProduct)
        {
            foreach (ProductPrice p in aProductPriceSource.ProductPrices)
            {
                if (p.Product == aProduct)
                    return p.Name;
            }
            return String.Empty;
        }

        /// <summary>
        /// Builds every priced pairing of a variant of the linked product with one of that
        /// variant's packages. Returns an empty list when no price source is found up the owner
        /// chain. A variant with two packages, only one of which is priced, adds one entry.
        /// </summary>
        public static List<ProductPrice> GetAvailablePrices(IProductPackagePrice aProductPackagePrice)
        {
            List<ProductPrice> rslt = new List<ProductPrice>();
            // The as DMObject cast yields null for an object that is not a DMObject, and Find then
            // returns null, so the result is an empty list.
            IProductPriceSource priceSource = ProductPriceSource.Find(aProductPackagePrice as DMObject);
            if (priceSource != null)
            {
                foreach (Product product in aProductPackagePrice.ProductLink.GetVariants())
                    foreach (ProductPackage pack in product.Packages)
                    {
                        // GetProductPrice throws for an unpriced pair; the empty catch drops that
                        // pair, along with any other exception, and the loop goes on.
                        try
                        {
                            rslt.Add(ProductPriceSource.GetProductPrice(priceSource, product, pack));
                        }
                        catch { }
                    }
            }
            return rslt;
        }

    }

    [RealisationOf("ProductsGroup")]
    public class ProductsGroup : DMObject
    {
        public string Name
        {
            get { return GetAsString("Name"); }
            set { SetValue("Name", value); }
        }

        /// <summary>
        /// Returns the data manager's list stored under the code "DM_ProductsGroups".
        /// </summary>
        public static DMObjectList Objects(DataManager dm)
        {
            return dm.GetObjects("DM_ProductsGroups");
        }

        public ProductsGroup(DMObjectList aList)
            : base(aList)
        {
        }
    }

    /// <summary>
    /// Stock balance for one product and package, with counts held as double attributes and cost
    /// and price worked out by inherited helpers.
    /// </summary>
    [RealisationOf("ProductSummary")]
    public class ProductSummary : ProductPackagePrice
    {
        /// <summary>
        /// Holded is not part of the balance. Example: Initial 10, Recieved 5, Used 3, Returned 2
        /// gives 10 + 5 - 3 - 2 = 10.
        /// </summary>
        public object GetStock()
        {
            return Initial + Recieved - Used - Returned;
        }

        /// <summary>
        /// Prices the stored Stock attribute through the inherited GetCost, not the value of
        /// GetStock.
        /// </summary>
        public object GetStockCost()
        {
            return GetCost(this, Stock);

        }

        public object GetUsedCost()
        {
            return GetCost(this, Used);
        }

        public object GetPrice()
        {
            return GetPrice(this);
        }


        /// <summary>
        /// These nullable getters return null for an empty attribute, while the double properties
        /// below call .Value and throw InvalidOperationException in that case.
        /// </summary>
        public double? UsedCost
        {
            get
            {
                return GetDouble("UsedCost", true);
            }
        }

        public double? PriceValue
        {
            get
            {
                return GetDouble("Price", true);
            }
        }

        public double Used
        {
            get { return GetDouble("Used", true).Value; }
            set { SetValue("Used", value, true); }
        }

        public double Stock
        {
            get { return GetDouble("Stock", true).Value; }
        }

        public double Initial
        {
            get { return GetDouble("Initial", true).Value; }
            set { SetValue("Initial", value, true); }
        }

        public double Recieved
        {
            get { return GetDouble("Recieved", true).Value; }
            set { SetValue("Recieved", value, true); }
        }

        public double Returned
        {
            get { return GetDouble("Returned", true).Value; }
            set { SetValue("Returned", value, true); }
        }

        public double Holded
        {
            get { return GetDouble("Holded", true).Value; }
            set { SetValue("Holded", value, true); }
        }

        /// <summary>
        /// The package link must be set, or a not-specified exception is raised. Negative stock is
        /// treated as zero: Stock -4 with a package weight of 25 gives 0, while Stock 4 gives 100.
        /// </summary>
        public object GetStockWeight()
        {
            ObjectRSNotSpecifiedException.Check(this, "ProductSummary_ProductPackage");
            return Math.Max(0, Stock) * (double)Package.GetWeight();
        }

        /// <summary>
        /// Links are found by relation code, and these overrides feed the inherited product,
        /// package and price logic.
        /// </summary>
        public override DMLink ProductLink { get { return GetLink("ProductSummary_Product"); } }
        public override DMLink PackageLink { get { return GetLink("ProductSummary_ProductPackage"); } }
        /// <summary>
        /// Null when the link with that code is not a PriceLink.
        /// </summary>
        public override DataModel.Links.PriceLink PriceLink { get { return GetLink("ProductSummary_ProductPrice") as DataModel.Links.PriceLink; } }

        public string RelatedCurrensyAbbr
        {
            get
            {
                // Empty string when no related currency is found.
                Currency curr = DataModel.Currency.GetRelatedCurrency(this);
                return curr == null ? "" : curr.Abbreviation;
            }
        }

        /// <summary>
        /// Both measure flags are false when no package is linked.
        /// </summary>
        public bool IsMassMeasurePackage
        {
            get { return Package == null ? false : Package.IsMassMeasure; }
        }

        public bool IsVolumeMeasurePackage
        {
            get { return Package == null ? false : Package.IsVolumeMeasure; }
        }

        /// <summary>
        /// Null when no package is linked; otherwise the package's weight or volume in its base
        /// measure unit.
        /// </summary>
        public double? PackageWeightInBaseMU
        {
            get { return Package == null ? (double?)null : (double)Package.GetWeight(); }
        }

        public double? PackageVolumeInBaseMU
        {
            get { return Package == null ? (double?)null : Package.GetVolume(); }
        }

        /// <summary>
        /// Null when either the base value or mu is missing; otherwise mu.FromBase converts the
        /// base value, and the as double? conversion gives null if that result is not a double.
        /// </summary>
        public double? PackageWeightInMU(MeasureUnit mu)
        {
            return PackageWeightInBaseMU == null || mu == null ? null : mu.FromBase(PackageWeightInBaseMU.Value) as double?;
        }

        public double? PackageVolumeInMU(MeasureUnit mu)
        {
            return PackageVolumeInBaseMU == null || mu == null ? null : mu.FromBase(PackageVolumeInBaseMU.Value) as double?;
        }

        public ProductSummary(DMObjectList aList)
            : base(aList)
        {
        }

    }

    /// <summary>
    /// One usage row that splits a quantity into a charged part (WithCost) and a free part, priced
    /// at one unit price.
    /// </summary>
    [RealisationOf("ProductUsage")]
    public class ProductUsage : DMObject, IProductPackagePrice, IProductPackagePair
    {
        public ProductUsage(DMObjectList aList)
            : base(aList)
        {
        }

        /// <summary>
        /// Free quantity adds to the total but not to the cost. Example: WithCost 4, Free 1 and
        /// Price 10 give Total 5 and Cost 40.
        /// </summary>
        public object GetTotal()
        {
            return WithCost + Free;
        }

        public object GetCost()
        {
            return Price * WithCost;
        }

        public double WithCost
        {
            get { return GetDouble("WithCost", true).Value; }
            set { SetValue("WithCost", value, true); }
        }

        public double Free
        {
            get { return GetDouble("Free", true).Value; }
            set { SetValue("Free", value, true); }
        }

        public double Total
        {
            get { return GetDouble("Total", true).Value; }
            set { SetValue("Total", value, true); }
        }

        public double Price
        {
            get { return GetDouble("Price", true).Value; }
            set { SetValue("Price", value, true); }
        }

        public double Cost
        {
            get { return GetDouble("Cost", true).Value; }
            set { SetValue("Cost", value, true); }
        }

        /// <summary>
        /// Links are read by position: 0 is the product, 1 the package, 2 the price. This depends
        /// on the order of the links in the object's description.
        /// </summary>
        public DMLink ProductLink { get { return GetLink(0); } }
        public DMLink PackageLink { get { return GetLink(1); } }
        public DataModel.Links.PriceLink PriceLink { get { return GetLink(2) as DataModel.Links.PriceLink; } }

        public Product Product
        {
            get { return ProductLink.Object as Product; }
            set { ProductLink.Object = value; }
        }

        public ProductPackage Package
        {
            get { return PackageLink.Object as ProductPackage; }
            set { PackageLink.Object = value; }
        }

        /// <summary>
        /// Null when there is no PriceLink at position 2 or it holds no ProductPrice.
        /// </summary>
        public ProductPrice ProductPrice
        {
            get { return PriceLink == null ? null : PriceLink.Object as ProductPrice; }
        }

        /// <summary>
        /// The price entry's Name comes first, then the product name, then an empty string.
        /// </summary>
        public string Name
        {
            get
            {
                return ProductPrice == null ? (Product == null ? "" : Product.Name) :  ProductPrice.Name;
            }
        }

        public string PackageName
        {
            get
            {
                return Package == null ? "" : Package.Name;
            }
        }


        /// <summary>
        /// Text grows with the links that are set: the descriptor name; then the product; then
        /// product name and package; then product, package, price and currency abbreviation.
        /// </summary>
        public override string ToString()
        {
            if (ProductLink.Object == null)
                return Descriptor.Name;

            if (PackageLink.Object == null)
                return ProductLink.Object.ToString();

            if (PriceLink.Object == null)
                return string.Format("{0} {1}", Product.Name, Package.ToString());

            return string.Format("{0} {1} - {2} ({3})", ProductLink.Object.ToString(), PackageLink.Object.ToString(), Price, Currency.GetRelatedCurrencyAbr(this));
        }

        /// <summary>
        /// Merges into the first row whose package ID and price both match exactly; the product is
        /// not compared. With no match, a new row is made with product, package and price. The
        /// quantities are then added. Example: an existing row with package 7, price 12 and
        /// WithCost 3 becomes WithCost 5 and Free 1 after Add(list, prod, pkg7, 2, 1, 12).
        /// </summary>
        public static ProductUsage Add(DMObjectList aList, Product aProduct, ProductPackage aPackage,
            double aWithCost, double aFree, double aPrice)
        {
            ProductUsage p = null;
            foreach (ProductUsage p1 in aList)
            {
                // Price equality is exact double comparison, so 12.0 and 12.0000001 make separate
                // rows.
                if ((aPrice == p1.Price) && (p1.PackageLink.ObjectID == aPackage.ID)) {
                    p = p1;
                    break;
                }
            }
            if (p == null)
            {
                p = aList.New() as ProductUsage;
                p.ProductLink.Object = aProduct;
                p.PackageLink.Object = aPackage;
                p.Price = aPrice;
            }
            p.WithCost += aWithCost;
            p.Free += aFree;
            return p;
        }

        /// <summary>
        /// Same matching rule as Add: package ID and exact price. Returns null when no row matches.
        /// </summary>
        public static ProductUsage Find(System.Collections.IList aList, long aPackageID, double aPrice)
        {
            foreach (ProductUsage p in aList)
                if ((p.PackageLink.ObjectID == aPackageID) && (p.Price == aPrice))
                    return p;
            return null;
        }

    }

    /// <summary>
    /// Volume of a product added to a fluid, from which a concentration and a package quantity are
    /// derived.
    /// </summary>
    [RealisationOf("ProductVolume")]
    public class ProductVolume : ProductPackageQuantityCost
    {
        /// <summary>
        /// Volume divided by the owner's final fluid volume. Example: volume 2 in a final volume of
        /// 50 gives 0.04. A zero volume returns 0 before the owner is read, so an owner that is not
        /// an IFluidVolume is not an error in that case.
        /// </summary>
        public object GetConcentration()
        {
            CheckAttributeBusinesRulles("Volume", true);
            if (sVolume == 0.0)
                return 0.0;
            return sVolume / this.FluidVolumeOwner.GetFinalFluidVolume();
        }

        /// <summary>
        /// The Volume business rules are checked first, and a zero volume gives a quantity of 0
        /// without calling ProductPackagePair.GetQuantity.
        /// </summary>
        protected override object CalcQuantity()
        {
            CheckAttributeBusinesRulles("Volume", true);
            if (sVolume == 0.0)
                return 0.0;
            return ProductPackagePair.GetQuantity(this, sVolume);
        }

        /// <summary>
        /// Volume and sVolume read and write the same "Volume" attribute; they differ only in the
        /// flag passed to GetDouble and SetValue.
        /// </summary>
        public double Volume
        {
            get { return GetDouble("Volume", false).Value; }
            set { SetValue("Volume", value, false); }
        }

        public double? Concentration
        {
            get { return GetDouble("Concentration", false); }
        }

        public double sVolume
        {
            get { return GetDouble("Volume", true).Value; }
            set { SetValue("Volume", value, true); }
        }

        public double? sConcentration
        {
            get { return GetDouble("Concentration", true); }
        }


        /// <summary>
        /// Sums volume times product density over rows with non-zero volume. Example: 2 × 1.2 + 3 ×
        /// 1.0 = 5.4. Business rules are checked on every row, but the product link is required
        /// only on rows that are summed.
        /// </summary>
        public static double GetSumVolumeMulDen(Kernel.Data.DMObjectList list)
        {
            double ret = 0;
            foreach (ProductVolume pv in list)
            {
                pv.CheckAttributeBusinesRulles("Volume", true);
                if (pv.sVolume != 0.0)
                {
                    Kernel.Data.ObjectRSNotSpecifiedException.Check(pv, "ProductVolume_Product");
                    ret += pv.sVolume * (double)pv.Product.GetDensity();
                }
            }
            return ret;
        }

        /// <summary>
        /// Concentration gets a domain that depends on the product: domain_Concentration for a dry
        /// product, domain_LiquidProductConcentration otherwise, and null when no product is
        /// linked. Every other attribute uses the base domain.
        /// </summary>
        public override Kernel.Description.Domain GetDomain(Kernel.Description.Attribute aAttr)
        {
            if (aAttr.Code.Equals("Concentration"))
            {
                if( Product != null )
                {
                    long domainCode = Product.IsDry ? DMConstants.domain_Concentration : DMConstants.domain_LiquidProductConcentration;
                    return DataManager.GetDomain(domainCode)._Domain;
                }

                return null;
            }

            return base.GetDomain(aAttr);
        }

        public override DMLink ProductLink { get { return GetLink("ProductVolume_Product"); } }
        public override DMLink PackageLink { get { return GetLink("ProductVolume_ProductPackage"); } }
        public override DataModel.Links.PriceLink PriceLink { get { return GetLink("ProductVolume_ProductPrice") as DataModel.Links.PriceLink; } }

        /// <summary>
        /// Unit abbreviation for the chosen concentration domain; empty when there is no product or
        /// no domain.
        /// </summary>
        public string GetConcMUAbr()
        {
            if (Product != null)
            {
                Kernel.Description.Domain dom = GetDomain(Descriptor.Attributes["Concentration"]);
                return dom == null ? "" : DataManager.GetMUAbreviation(dom.ID);
            }
            else
                return "";
        }

        /// <summary>
        /// Throws ObjectCustomException, raised against Owner, when the owner does not implement
        /// IFluidVolume; a null owner throws as well.
        /// </summary>
        public IFluidVolume FluidVolumeOwner
        {
            get
            {
                if (!(Owner is IFluidVolume))
                    throw new ObjectCustomException(Owner, "Object not support interface IFluidVolume");
                return Owner as IFluidVolume;
            }
        }

        public ProductVolume(DMObjectList aList)
            : base(aList)
        {
        }
        
    }

    [RealisationOf("Pump")]
    public class Pump : DMObject
    {
        /// <summary>
        /// "Number. Model name" when a model is linked, else the bare number; number 2 with model
        /// "M" gives "2. M".
        /// </summary>
        public object GetName()
        {
            return PumpModel == null
                ? Number.ToString()
                : String.Format("{0}. {1}", Number, PumpModel.Name);
        }

        /// <summary>
        /// One-based position of the pump in its list, so the first pump is 1.
        /// </summary>
        public object GetNumber()
        {
            return Index + 1;
        }

        public string Name
        {
            get { return GetAsString("Name"); }
        }

        public int Number
        {
            // .Value throws InvalidOperationException when Number is empty.
            get { return GetInt32("Number", false).Value; }
        }

        public PumpModel PumpModel
        {
            get { return GetLink("Pump_PumpModel").Object as PumpModel; }
            set { GetLink("Pump_PumpModel").Object = value; }
        }
        public Pump(DMObjectList aList) : base(aList)
        {
        }
    }

    [RealisationOf("PumpType")]
    public class PumpType : DMObject
    {
        public string Name
        {
            get { return GetAsString("Name"); }
            set { SetValue("Name", value); }
        }
        public PumpType(DMObjectList aList)
            : base(aList)
        {
        }

        /// <summary>
        /// Returns the data manager's list stored under the code "DM_PumpTypes".
        /// </summary>
        public static DMObjectList Objects(DataManager dm)
        {
            return dm.GetObjects("DM_PumpTypes");
        }
    }

    [RealisationOf("PumpAction")]
    public class PumpAction : DMObject
    {
        public string Name
        {
            get { return GetAsString("Name"); }
            set { SetValue("Name", value); }
        }

        public static DMObjectList Objects(DataManager dm)
        {
            // Returns the data manager's list stored under the code "DM_PumpActions".
            return dm.GetObjects("DM_PumpActions");
        }

        public PumpAction(DMObjectList aList)
            : base(aList)
        {
        }
    }

    /// <summary>
    /// Operating settings of one pump: rate, liner size and efficiency, combined with the pump
    /// model's geometry.
    /// </summary>
    [RealisationOf("PumpMode")]
    public class PumpMode : DMObject
    {
        /// <summary>
        /// Active only for a rate strictly above zero.
        /// </summary>
        public object GetActive()
        {
            return sRate > 0;
        }

        /// <summary>
        /// Divides by 1000 to undo the ×1000 scaling at the end of GetVolumePerStroke, then passes
        /// the result and the rate to CalcLibrary.Pump.PumpOutPut.
        /// </summary>
        public object GetFlowRate()
        {
            return CalcLibrary.Pump.PumpOutPut((double)GetVolumePerStroke() / 1000, sRate);
        }

        public object GetVolumePerStroke()
        {
            // The pump, its model and the model's type and action must all be set; each missing link
            // raises a not-specified error before any value is read.
            ObjectRSNotSpecifiedException.Check(this, "PumpMode_Pump");
            ObjectRSNotSpecifiedException.Check(Pump, "Pump_PumpModel");
            ObjectRSNotSpecifiedException.Check(Pump.PumpModel, "PumpModel_PumpType");
            ObjectRSNotSpecifiedException.Check(Pump.PumpModel, "PumpModel_PumpAction");

            double eff = sEffeciency;
            double liner = sLinerSize / 1000; // mm to m
            double rod = Pump.PumpModel.sRodDiameter / 1000; // mm to m
            double stroke = Pump.PumpModel.sStrokeLength / 100; // cm to m

            // Every pump type other than pt_Duplex is treated as Triplex, and every action other
            // than pa_Single as Double.
            CalcLibrary.PumpType pumpType = Pump.PumpModel.PumpType.ID == DMConstants.pt_Duplex ? CalcLibrary.PumpType.Duplex : CalcLibrary.PumpType.Triplex;
            CalcLibrary.PumpAction pumpAction = Pump.PumpModel.PumpAction.ID == DMConstants.pa_Single ? CalcLibrary.PumpAction.Single : CalcLibrary.PumpAction.Double;
            
            // The CalcLibrary result is scaled by 1000 before it is returned; GetFlowRate and
            // GetVPS rely on this scaling.
            return CalcLibrary.Pump.VolumePerStroke(liner, stroke, rod, pumpType, pumpAction, eff) * 1000;
        }

        public Pump Pump
        {
            get { return GetLink("PumpMode_Pump").Object as Pump; }
            set { GetLink("PumpMode_Pump").Object = value; }
        }

        public double sRate
        {
            get { return GetDouble("Rate", true).Value; }
            set { SetValue("Rate", value, true); }
        }

        public double sPressure
        {
            get { return GetDouble("Pressure", true).Value; }
            set { SetValue("Pressure", value, true); }
        }

        public double sFlowRate
        {
            get { return GetDouble("FlowRate", true).Value; }
        }

        public double sLinerSize
        {
            get { return GetDouble("LinerSize", true).Value; }
            set { SetValue("LinerSize", value, true); }
        }

        public double sEffeciency
        {
            get { return GetDouble("Effeciency", true).Value; }
            set { SetValue("Effeciency", value, true); }
        }

        /// <summary>
        /// Null when the owner is not a Checkpoint.
        /// </summary>
        public Checkpoint Checkpoint
        {
            get { return Owner as Checkpoint; }
        }

        /// <summary>
        /// Both flags call .Value and throw when the attribute is empty.
        /// </summary>
        public bool Active
        {
            get { return GetBoolean("Active").Value; }
        }

        public bool Booster
        {
            get { return GetBoolean("Booster").Value; }
        }

        /// <summary>
        /// Rate-weighted mean volume per stroke over modes whose stored FlowRate is non-zero.
        /// Example: rates 60 and 40 with 10 and 20 per stroke give (600 + 800) / 100 = 14. Returns
        /// 0 when no mode counts.
        /// </summary>
        public static double GetVPS(DMObjectList aList)
        {
            double v = 0;
            double f = 0;
            foreach (PumpMode p in aList)
            {
                if (p.sFlowRate != 0)
                {
                    v += p.sRate * (double)p.GetVolumePerStroke();
                    f += p.sRate;
                }
            }
            return f == 0 ? 0 : v / f;
        }

        /// <summary>
        /// Sums computed flow rates, not the stored FlowRate, so every included mode needs its
        /// pump, model, type and action links. Booster modes are skipped unless aWithBooster is
        /// true.
        /// </summary>
        public static double GetFR(DMObjectList aList, bool aWithBooster)
        {
            double v = 0;
            foreach (PumpMode p in aList)
                if (aWithBooster || (!p.Booster))
                    v += (double)p.GetFlowRate();
            return v;
        }

        public PumpMode(DMObjectList aList)
            : base(aList)
        {
        }
    }

    /// <summary>
    /// Pump geometry and classification shared by the pumps that link to it.
    /// </summary>
    [RealisationOf("PumpModel")]
    public class PumpModel : DMObjectEx
    {
        /// <summary>
        /// GetVolumePerStroke treats RodDiameter as millimetres and StrokeLength as centimetres
        /// when converting them to metres.
        /// </summary>
        public double sRodDiameter
        {
            get { return GetDouble("RodDiameter", true).Value; }
            set { SetValue("RodDiameter", value, true); }
        }

        public double sStrokeLength
        {
            get { return GetDouble("StrokeLength", true).Value; }
            set { SetValue("StrokeLength", value, true); }
        }

        public string Name
        {
            get { return GetAsString("Name"); }
            set { SetValue("Name", value); }
        }

        public PumpType PumpType
        {
            get { return GetLink("PumpModel_PumpType").Object as PumpType; }
            set { GetLink("PumpModel_PumpType").Object = value; }
        }

        public PumpAction PumpAction
        {
            get { return GetLink("PumpModel_PumpAction").Object as PumpAction; }
            set { GetLink("PumpModel_PumpAction").Object = value; }
        }

        public Organization Manufacturer
        {
            get { return GetLink("PumpModel_Manufacturer").Object as Organization; }
            set { GetLink("PumpModel_Manufacturer").Object = value; }
        }

        /// <summary>
        /// Creates the model through the shared "DM_PumpModels" list; the as cast gives null if the
        /// new object is not a PumpModel.
        /// </summary>
        public static PumpModel New(DataManager dm)
        {
            return Objects(dm).New() as PumpModel;
        }

        public static DMObjectList Objects(DataManager dm)
        {
            return dm.GetObjects("DM_PumpModels");
        }

        public PumpModel(DMObjectList aList)
            : base(aList)
        {
        }
    }

    [RealisationOf("RhParameter")]
    public class RhParameter : DMObject
    {
        public RhParameter(DMObjectList aList)
            : base(aList)
        {
        }

        /// <summary>
        /// Adds the unit abbreviation of the linked domain in parentheses when it is not empty;
        /// example "Name (abbr)". Otherwise returns the plain name.
        /// </summary>
        public object GetNameWithMU()
        {
            string mu = string.Empty;
            if (Domain != null)
                mu = DataManager.GetMUAbreviation(Domain.ID);

            if (mu != String.Empty)
                return String.Format("{0} ({1})", Name, mu);

            return Name;
        }

        public string Name
        {
            get { return GetAsString("Name"); }
            set { SetValue("Name", value); }
        }

        public double? sRHValue
        {
            get { return GetDouble("RHValue", true); }
            set { SetValue("RHValue", value, true); }
        }

        public Kernel.Data.Domain Domain
        {
            get { return GetLink("PHP_Domain").Object as Kernel.Data.Domain; }
            set { GetLink("PHP_Domain").Object = value; }
        }

        /// <summary>
        /// RHValue takes its domain from the PHP_Domain link when one is set, so each parameter can
        /// carry its own unit.
        /// </summary>
        public override Kernel.Description.Domain GetDomain(Kernel.Description.Attribute aAttr)
        {
            if (aAttr.Code.Equals("RHValue") && (Domain != null))
                return Domain._Domain;
            return base.GetDomain(aAttr);
        }
    }

    /// <summary>
    /// Rig with its equipment child lists, type and first-section data, and geometry checks.
    /// </summary>
    [RealisationOf("Rig")]
    public class Rig : DMObjectEx
    {
        /// <summary>
        /// A linked RSEModel's RSE takes priority over the rig's own RSE child.
        /// </summary>
        public RSE RSE
        {
            get { return RSEModel == null ? OwnRSE : RSEModel.RSE; }
        }

        private RSE OwnRSE
        {
            get { return Childs("Rig_RSE").First as RSE; }
        }

        public DMObjectList SCUs { get { return Childs("Rig_SCUs"); } }

        public DMObjectList Pits { get { return Childs("Rig_Pits"); } }

        public DMObjectList Pumps { get { return Childs("Rig_Pumps"); } }

        public RigFirstSection RigFirstSection { get { return Childs("Rig_RigFirstSection").First as RigFirstSection; } }

        public RigType RigType
        {
            get { return GetLink("Rig_RigType").Object as RigType; }
            set { GetLink("Rig_RigType").Object = value; }
        }

        public RSEModel RSEModel
        {
            get { return GetLink("Rig_RSEModel").Object as RSEModel; }
            set { GetLink("Rig_RSEModel").Object = value; }
        }

        /// <summary>
        /// RKB and WaterDepth share attributes with sRKB and sWaterDepth; the two forms differ in
        /// the flag passed to GetDouble and in the setter overload they call.
        /// </summary>
        public double RKB
        {
            get { return GetDouble("RKB", false).Value; }
            set { SetValue("RKB", value); }
        }

        public string Name
        {
            get { return GetAsString("Name"); }
            set { SetValue("Name", value); }
        }

        public double WaterDepth
        {
            get { return GetDouble("WaterDepth", false).Value; }
            set { SetValue("WaterDepth", value); }
        }

        public double sRKB
        {
            get { return GetDouble("RKB", true).Value; }
            set { SetValue("RKB", value, true); }
        }

        public double sWaterDepth
        {
            get { return GetDouble("WaterDepth", true).Value; }
            set { SetValue("WaterDepth", value, true); }
        }

        /// <summary>
        /// New pits get the Reserve pit status as their default; children of other lists are
        /// left untouched. The loop body always exits on its first pass.
        /// </summary>
        protected override void InternalFillNewChild(DMObject aChild)
        {
            while (aChild != null)
            {
                if (aChild.List.Descriptor.Code == "Rig_Pits")
                {
                    aChild.GetLink("Pit_PitStatus").Object = List.DataManager.GetObjects("DM_PitStatuses").GetObject(PitStatus.Reserve);
                    break;
                }
                break;
            }
        }

        public bool IsLand
        {
            get
            {
                // False when no rig type is linked; otherwise the type decides through its
                // location.
                return RigType == null ? false : RigType.IsLand;
            }
        }

        public bool IsOffshore
        {
            get
            {
                return RigType == null ? false : RigType.IsOffshore;
            }
        }

        public bool IsFirstSectionRiser
        {
            // False when the rig has no first-section child.
            get { return RigFirstSection == null ? false : RigFirstSection.IsRiser; }
        }

        public bool IsFirstSectionConductor
        {
            get { return RigFirstSection == null ? false : RigFirstSection.IsConductor; }
        }

        /// <summary>
        /// Checks run in order and stop at the first failure. A null RigFirstSection raises a
        /// NullReferenceException on the first call, and it is handled the same way.
        /// </summary>
        public bool CheckWellGeometryAttributes(bool raiseException)
        {
            try
            {
                // Every rule is checked so that a failure throws; the catch below turns that into
                // false unless raiseException is set.
                RigFirstSection.CheckBusinesRulle("BR_RigFirstSection_TypeIsNotSupported");
                CheckAttributeBusinesRulle("RKB", "BR_Rig_RKB_GreaterThanZero", true);

                // An empty ODm or IDm is reported by its own null-value exception before the rules
                // that read it run.
                ObjectValueIsNullException.Check(RigFirstSection, "ODm");
                RigFirstSection.CheckAttributeBusinesRulle("ODm", "BR_RigFirstSection_ODmGreaterThanIDm", true);
                RigFirstSection.CheckAttributeBusinesRulle("ODm", "BR_RigFirstSection_ODm_GreaterThanZero", true);

                ObjectValueIsNullException.Check(RigFirstSection, "IDm");
                RigFirstSection.CheckAttributeBusinesRulle("IDm", "BR_RigFirstSection_IDm_GreaterThanZero", true);

                RigFirstSection.CheckAttributeBusinesRulle("Length", "BR_RigFirstSection_RiserLengthGreaterThanZero", true);
                RigFirstSection.CheckAttributeBusinesRulle("Length", "BR_RigFirstSection_ConductorLengthGreaterThanRKB", true);

                RigFirstSection.CheckAttributeBusinesRulle("BOPStackLength", "BR_RigFirstSection_BOPStackLengthLessRigRKB", true);
                RigFirstSection.CheckAttributeBusinesRulle("BOPStackLength", "BR_RigFirstSection_BOPStackLengthGreaterThanZero", true);
            }
            catch
            {
                // A bare throw rethrows the original exception with its stack trace intact.
                if (raiseException)
                    throw;

                return false;
            }

            return true;
        }

        public Rig(DMObjectList aList)
            : base(aList)
        {
        }
    }

    /// <summary>
    /// Classifies a rig type through its linked location and first-section type; each flag is false
    /// when its link is empty.
    /// </summary>
    [RealisationOf("RigType")]
    public class RigType : DMObjectEx
    {
        public bool IsLand
        {
            get
            {
                return RigLocation == null ? false : RigLocation.IsLand; 
            }
        }

        public bool IsOffshore
        {
            get
            {
                return RigLocation == null ? false : RigLocation.IsOffshore;
            }
        }

        public bool IsFirstSectionRiser
        {
            get { return RigFirstSectionType == null ? false : RigFirstSectionType.IsRiser; }
        }

        public bool IsFirstSectionConductor
        {
            get { return RigFirstSectionType == null ? false : RigFirstSectionType.IsConductor; }
        }

        public string Name
        {
            get { return GetAsString("Name"); }
            set { SetValue("Name", value); }
        }

        public RigLocation RigLocation
        {
            get { return GetLink("RigType_RigLocation").Object as RigLocation; }
            set { GetLink("RigType_RigLocation").Object = value; }
        }

        public RigFirstSectionType RigFirstSectionType
        {
            get { return GetLink("RigType_RigFirstSectionType").Object as RigFirstSectionType; }
            set { GetLink("RigType_RigFirstSectionType").Object = value; }
        }

        public RigType(DMObjectList aList) : base(aList) { }

        public static DMObjectList Objects(DataManager dm)
        {
            return dm.GetObjects("DM_RigTypes");
        }
    }

    [RealisationOf("RigLocation")]
    public class RigLocation : DMObjectEx
    {
        public string Name
        {
            get { return GetAsString("Name"); }
            set { SetValue("Name", value); }
        }

        /// <summary>
        /// Compares this object's own ID with the two location constants, so a location that
        /// matches neither is neither land nor offshore.
        /// </summary>
        public bool IsLand
        {
            get { return ID == DMConstants.rl_Land; }
        }

        public bool IsOffshore
        {
            get { return ID == DMConstants.rl_Offshore; }
        }

        public static DMObjectList Objects(DataManager dm)
        {
            // Returns the data manager's list stored under the code "DM_RigLocations".
            return dm.GetObjects("DM_RigLocations");
        }

        public RigLocation(DMObjectList aList)
            : base(aList)
        {
        }
    }

}
