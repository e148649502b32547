using System;
using Kernel.Data;

namespace DataModel
{
	/// <summary>
	/// Computes a cached value on demand (CalcVal).
	/// </summary>
	public delegate object CalcValueProc();

	/// <summary>
	/// Marker of the data-model objects that the pair interfaces describe.
	/// </summary>
	public interface IDataModelObject
	{
	}

	#region Depths and geometry

	/// <summary>
	/// An interval of measured depth; Top is not below Bottom, and a child interval starts no
	/// higher than its parent.
	/// </summary>
	public interface IDepthInterval
	{
		double Top { get; }
		double? Bottom { get; }
		IDepthInterval ParentDepthInterval { get; }
	}

	/// <summary>
	/// A measured-depth point that lies inside its parent interval.
	/// </summary>
	public interface IDepthPoint
	{
		double Depth { get; }
		IDepthInterval ParentDepthInterval { get; }
	}

	/// <summary>
	/// A deviated bore: true vertical depth and horizontal displacement at a measured depth.
	/// </summary>
	public interface IDeviated
	{
		double GetHD(double aDepth);
		double GetTVD(double aDepth);
	}

	/// <summary>
	/// Owner of a calculated well construction (the checkpoint): it supplies the geometry as it
	/// stood at its time.
	/// </summary>
	public interface IWellConstructionOwner
	{
		void FillWCDetails(CalcLibrary.WellDesign.WellConstruction aWC);
		void FillPipeSections(DMCalcObjectList aList);
		void FillSurfaceEquipment(DMCalcObjectList aList);
		void FillLithology(DMCalcObjectList aList);
		void FillProfile(DMCalcObjectList aList);
		double GetTVD(double aDepth);
		double OpenHoleWashout { get; }
		double RKB { get; }
		double SeaDepth { get; }
	}

	public interface IAnnularSectionOwner
	{
		double OpenHoleWashout { get; }
		double TopOfFirstSection { get; }
	}

	public interface IOpenHoleWashoutSource
	{
		double OpenHoleWashout { get; }
	}

	/// <summary>
	/// Owner of a casing string (design interval or casing run).
	/// </summary>
	public interface ICasingStringOwner
	{
		Rig Rig { get; }
		double? GetHoleMD();
		double GetCasingTop();
		double GetTVD(double depth, bool source);
		double? GetLimitingDepthForDiameter(double diameter);
		double? GetLimitingDepthForDiameter(ref double diameter);
	}

	public interface IColumnPipe
	{
		bool CanBeUsedPipeInColumn(Pipe pipe);
	}

	#endregion

	#region Hydraulics

	public interface IPressureLossCalculator
	{
		void Execute(double aOD, double aID, double aLength, bool aRiserAnnulas, PLData aPLData);
	}

	public interface IHoleCleaningCalculator
	{
		void Execute(double aOD, double aID, bool aRiserAnnulas, HCData aHCData);
	}

	/// <summary>
	/// Pressure loss of a section summed with the sections above it.
	/// </summary>
	public interface ICumulativePressureLoss
	{
		double? GetValue(PLData aRecipient);
	}

	#endregion

	#region Fluids

	public interface IFluidVolume
	{
		double GetInitialFluidVolume();
		double GetFinalFluidVolume();
	}

	public interface IFluidMixingOwner
	{
		double GetVolume(FluidMixing aFM);
	}

	#endregion

	#region Contract, prices and currency

	public interface IContractSource
	{
		Contract AssignedContract { get; }
	}

	public interface ICurrencySource
	{
		Currency Currency { get; }
	}

	public interface IProductPriceSource
	{
		DMObjectList ProductPrices { get; }
		ProductPrice GetProductPrice(Product aProduct, ProductPackage aProductPackage);
	}

	public interface IAdditionalChargePrice
	{
		double GetPrice(AdditionalCharge aCharge);
		ChargePrice GetChargePrice(AdditionalCharge aCharge);
	}

	/// <summary>
	/// The date on which prices are taken.
	/// </summary>
	public interface IPriceOnDate
	{
		DateTime PriceDate { get; }
	}

	#endregion

	/// <summary>
	/// An object with a start and an end time: the attributes that hold them.
	/// </summary>
	public interface ITimeInterval
	{
		Kernel.Description.Attribute Start { get; }
		Kernel.Description.Attribute End { get; }
	}
}
