namespace DataModel
{
	// Where a stored byte maps to an enum, the values equal the DMConstants bytes. Unknown stands
	// for a stored byte that matches none of them, so it is -1, outside the byte range.

	/// <summary>
	/// RigActivity.Type: DMConstants.rat_*.
	/// </summary>
	public enum ActivityType
	{
		Unknown = -1,
		BitRun = 0,
		RunCasing = 1
	}

	/// <summary>
	/// CasingString.CasingType: DMConstants.cst_*.
	/// </summary>
	public enum CasingStringType
	{
		Unknown = -1,
		Casing = 0,
		Liner = 1
	}

	/// <summary>
	/// CostOption.CostType: DMConstants.cot_*.
	/// </summary>
	public enum CostOptionType
	{
		Unknown = -1,
		P10 = 0,
		P50 = 1,
		P90 = 2
	}

	/// <summary>
	/// WellDraft.CostSystem: DMConstants.cs_*. Standart is the single-value system (one P50
	/// option), P105090 the expanded one (P10, P50 and P90).
	/// </summary>
	public enum CostSystemType
	{
		Standart = 0,
		P105090 = 1
	}

	/// <summary>
	/// FluidMixing.MixingType: DMConstants.tFluidMixing_*.
	/// </summary>
	public enum MixingType
	{
		Unknown = -1,
		DesiredDensity = 0,
		FinalDensity = 1
	}

	/// <summary>
	/// FluidMaintenance.MaintenanceType: DMConstants.tFluidMaintenance_*.
	/// </summary>
	public enum MaintenanceType
	{
		Unknown = -1,
		DesiredDensity = 0,
		FinalDensity = 1
	}

	/// <summary>
	/// Which state of the wellbore a design interval's well construction shows.
	/// </summary>
	public enum DIWCType
	{
		Initial,
		Final,
		FinalWithCasing
	}

	/// <summary>
	/// Product.ConcentrationType: 1 is a volume fraction (percent), other values a mass per volume.
	/// </summary>
	public enum ConcentrationTypes
	{
		Percent = 1
	}

	/// <summary>
	/// SurfaceSection.SEType, in the order the surface equipment is listed.
	/// </summary>
	public enum SE
	{
		StandPipe,
		Hose,
		Swivel,
		Kelly
	}

	// Hole-section and annular-section types are stored as the byte of
	// CalcLibrary.WellDesign.WCDetailType (OpenHole = 0, Casing = 1, ...).

	/// <summary>
	/// HoleSection.HSType.
	/// </summary>
	public enum HoleSectionType
	{
		Casing = 1
	}

	/// <summary>
	/// AnnularSection.HoleType.
	/// </summary>
	public enum AS_HoleType
	{
		OpenHole = 0,
		CasedHole = 1
	}
}
