/*
 * Represents a well. Its actual data (AWD) and design data (DWD) are child objects, and it links
 * to its contract, parties, location, classification, units and warehouse. It also stores a name,
 * spud date and cluster name. The contract, currency, product-price and charge-price interfaces
 * all route through the linked Contract. ProductPrices, GetProductPrice and GetPrice call
 * ObjectRSNotSpecifiedException.Check on that link before using the contract. Currency and
 * GetChargePrice return null when there is no contract.
 */
using System;
using Kernel;
using Kernel.Description;
using Kernel.Data;

namespace DataModel
{
  [RealisationOf("Well")]
	public class Well : DMObject, IContractSource, ICurrencySource, IProductPriceSource, IAdditionalChargePrice
	{
		#region public object GetEndDate

		/// <summary>
		/// Returns the end date of the last mud report in the actual data, or null when there are
		/// none. AWD is dereferenced without a check, so the well needs its AWD child here.
		/// </summary>
		public object GetEndDate()
		{
			if (AWD.MudReports.Last != null)
				return (AWD.MudReports.Last as MudReport).EndDate;
			return null;
		}

		#endregion

		#region "Wells References"

		public AWD AWD
		{
			get { return Childs("Well_AWD").First as AWD; }
		}

		public DWD DWD
		{
			get { return Childs("Well_DWD").First as DWD; }
		}

    /// <summary>
    /// Rig of the actual data, or null when the well has no AWD child.
    /// </summary>
    public Rig aRig
    {
      get
      {
        if (AWD == null)
          return null;

        return AWD.Rig;
      }
    }

    /// <summary>
    /// Rig of the design data, or null when the well has no DWD child.
    /// </summary>
    public Rig dRig
    {
      get
      {
        if (DWD == null)
          return null;

        return DWD.Rig;
      }
    }

    public Concession Concession
    {
      // Each link property reads and writes the related object through the named link. Because of
      // the as-cast, the getter yields null when the linked object is null or of another type.
      get { return GetLink("Well_Concession").Object as Concession; }
      set { GetLink("Well_Concession").Object = value; }
    }

    /// <summary>
    /// Контракт на бурение скважины
    /// </summary>
    public Contract Contract
    {
      get { return GetLink("Well_Contract").Object as Contract; }
      set { GetLink("Well_Contract").Object = value; }
    }

    /// <summary>
    /// Компания-исполнитель
    /// </summary>
    public Organization Contractor
    {
      get { return GetLink("Well_Contractor").Object as Organization; }
      set { GetLink("Well_Contractor").Object = value; }
    }

    /// <summary>
    /// Страна
    /// </summary>
    public Country Country
    {
      get { return GetLink("Well_Country").Object as Country; }
      set { GetLink("Well_Country").Object = value; }
    }

    /// <summary>
    /// Ответственный от ТПП
    /// </summary>
    public Employee FieldRepresentative
    {
      get { return GetLink("Well_FieldRepresentative").Object as Employee; }
      set { GetLink("Well_FieldRepresentative").Object = value; }
    }

		/// <summary>
		/// Местоположение
		/// </summary>
    public Location Location
    {
			get { return GetLink("Well_Location").Object as Location; }
			set { GetLink("Well_Location").Object = value; }
		}

    /// <summary>
    /// Код нефтяного месторождения
    /// </summary>
    public OilField OilField
    {
      get { return GetLink("Well_OilField").Object as OilField; }
      set { GetLink("Well_OilField").Object = value; }
    }

    /// <summary>
    /// Недропользователь
    /// </summary>
    public Organization Operator
    {
      get { return GetLink("Well_Operator").Object as Organization; }
      set { GetLink("Well_Operator").Object = value; }
    }

    /// <summary>
    /// Представитель заказчика в регионе
    /// </summary>
    public Employee RegionalRepresentative
    {
      get { return GetLink("Well_RegionalRepresentative").Object as Employee; }
      set { GetLink("Well_RegionalRepresentative").Object = value; }
    }

    /// <summary>
    /// Организация ответственного от ТПП
    /// </summary>
    public Organization RepresentativeOffice
    {
      get { return GetLink("Well_RepresentativeOffice").Object as Organization; }
      set { GetLink("Well_RepresentativeOffice").Object = value; }
    }

    /// <summary>
    /// Близкое расположение к городу или поселку
    /// </summary>
    public State State
    {
      get { return GetLink("Well_State").Object as State; }
      set { GetLink("Well_State").Object = value; }
    }

    /// <summary>
    /// Технический представитель РМ
    /// </summary>
    public Employee TechnicalRepresentative
    {
      get { return GetLink("Well_TechnicalRepresentative").Object as Employee; }
      set { GetLink("Well_TechnicalRepresentative").Object = value; }
    }

		/// <summary>
		/// Система единиц измерения
		/// </summary>
		public UnitSystem UnitsSystem
		{
			get { return GetLink("Well_UnitSystem").Object as UnitSystem; }
			set { GetLink("Well_UnitSystem").Object = value; }
		}

		public Warehouse Warehouse
		{
			get { return GetLink("Well_Warehouse").Object  as Warehouse; }
			set { GetLink("Well_Warehouse").Object = value; }
		}

    /// <summary>
    /// Назначение скважины
    /// </summary>
    public WellFunction WellFunction
    {
      get { return GetLink("Well_WellFunction").Object as WellFunction; }
      set { GetLink("Well_WellFunction").Object = value; }
    }

    /// <summary>
    /// Профиль
    /// </summary>
    public WellTrajectoryProfile WellTrajectoryProfile
    {
      get { return GetLink("Well_WellTrajectoryProfile").Object as WellTrajectoryProfile; }
      set { GetLink("Well_WellTrajectoryProfile").Object = value; }
    }

    /// <summary>
    /// Конструкция
    /// </summary>
    public WellType WellType
    {
      get { return GetLink("Well_WellType").Object as WellType; }
      set { GetLink("Well_WellType").Object = value; }
    }

		#endregion

		#region "Value"
		public string Name
		{
			get { return GetAsString("Name"); }
			set { SetValue("Name", value); }
		}

    public DateTime SpudDate
    {
      // The raw value is unboxed directly, so a null or non-DateTime value throws on read.
      get { return (DateTime)GetValue("SpudDate"); }
      set { SetValue("SpudDate", value); }
    }

    public string WellClusterName
    {
      get { return GetAsString("WellClusterName"); }
      set { SetValue("WellClusterName", value); }
    }
    #endregion

    #region IContractSource Members

    public Contract AssignedContract
    {
      get { return Contract; }
    }

    #endregion

    #region ICurrencySource Members

    /// <summary>
    /// Объект определяющий валюту
    /// </summary>
    public Currency Currency
    {
      get
      {
        // Unlike the price members below, a missing contract gives null here instead of going
        // through the link check.
        if (Contract == null)
          return null;
        else
          return Contract.Currency;
      }
    }

    #endregion

    #region IProductPriceSource Members

    /// <summary>
    /// Список цен на продукты
    /// </summary>
    public DMObjectList ProductPrices
    {
      get
      {
        //Использование списка цен в контексте Well
        ObjectRSNotSpecifiedException.Check(this, "Well_Contract");
        //
        return Contract.ProductPrices;
      }
    }

    /// <summary>
    /// Метод возвращает цену на продукт
    /// </summary>
    /// <param name="aProduct">Продукт</param>
    /// <param name="aProductPackage">Тара продукта</param>
    /// <returns>Цена на продукт с соответствующей тарой</returns>
    public ProductPrice GetProductPrice(Product aProduct, ProductPackage aProductPackage)
    {
      // After the link check, a missing price for the product and package pair raises an exception
      // naming both objects and their descriptor names.
      ObjectRSNotSpecifiedException.Check(this, "Well_Contract");
      //
      ProductPrice productPrice = ProductPrice.Find(Contract.ProductPrices, aProduct, aProductPackage);
      //
      if (productPrice == null)
        throw new ObjectCustomException(Contract, string.Format("The price for a pair of {0} '{1}' and {2} '{3}' is not found", aProduct.Descriptor.Name, aProduct, aProductPackage.Descriptor.Name, aProductPackage));
      //
      return productPrice;
    }

    #endregion

    #region Метод,  полностью выполняющий функции

    /// <summary>
    /// Finds the first charge price, searching from index 0, whose ChargePrice_AdditionalCharge
    /// equals aCharge, and returns its Price value. When nothing matches, it throws an
    /// ObjectCustomException against the contract.
    /// </summary>
    public double GetPrice(AdditionalCharge aCharge)
    {
      String atName = "ChargePrice_AdditionalCharge";
      //
      ObjectRSNotSpecifiedException.Check(this, "Well_Contract");
      //
      int ind = DMObject.Find(Contract.ChargePrices, new string[] { atName }, new object[] { aCharge }, 0);
      if (ind == -1)
        throw new ObjectCustomException(Contract, string.Format("The price for '{0}' not found", aCharge));
      //
      return Contract.ChargePrices[ind].GetDouble("Price", true).Value;
    }

    /// <summary>
    /// Lenient form of GetPrice that returns the ChargePrice object instead of its price. It
    /// returns null, without throwing, when aCharge is null, no contract is linked, or no charge
    /// price matches.
    /// </summary>
    public ChargePrice GetChargePrice(AdditionalCharge aCharge)
    {
      ChargePrice result = null;
      DMObjectList chargePrices = Contract == null ? null : Contract.ChargePrices;
      //
      if (aCharge != null && chargePrices != null)
      {
        String atName = "ChargePrice_AdditionalCharge";
        int ind = DMObject.Find(chargePrices, new string[] { atName }, new object[] { aCharge }, 0);
        if (ind >= 0)
          result = chargePrices[ind] as ChargePrice;
      }
      //
      return result;
    }


    #endregion

    #region Инициализация новых данных

    /// <summary>
    /// A new well starts with empty strings rather than unset values for its name and cluster name.
    /// </summary>
    protected override void InternalFillNew()
    {
      Name = "";
      WellClusterName = "";
    }

    #endregion

    public Well(DMObjectList aList)
			: base(aList)
		{
		}

		/// <summary>
		/// Returns the data manager's DM_Wells list.
		/// </summary>
		public static DMObjectList Objects(DataManager dm)
		{
			return dm.GetObjects("DM_Wells");
		}
	}
}
