/*
 * Defines the link behaviours of a data model. Each class is bound by RealisationOf to one or more
 * named relationships and customises a link in one or more of four ways: the candidate list
 * (GetList), the acceptance test (InternalCanBeUsed), a computed target (GetObject), or a reaction
 * after the value changes (OnLinkChanged). Most reactions cascade, clearing links whose lists or
 * tests depend on the changed value; for example, a well's country clears its state, operator,
 * contractor and representative office. Product, package and price links form a chain over owners
 * implementing IProductPackagePair, and prices come from the nearest owner implementing
 * IProductPriceSource. Pit links list the pits of the rig of the enclosing AWD parent.
 */
using System;
using System.Data;
using Kernel;
using Kernel.Data;
using System.Collections.Generic;
using System.ComponentModel;

namespace DataModel.Links
{
	/// <summary>
	/// Pit link of a pit status change. The old status depends on the pit, so after the pit changes
	/// a chosen new status is tested again and dropped if the NewStatus link now rejects it.
	/// </summary>
	[RealisationOf("MAPitStatusChange_Pit")]
	public class MAPitStatusChangePit : CustomPitLink
	{
		public MAPitStatusChangePit( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}

		protected override void OnLinkChanged( Kernel.Data.DMObject aOldValue )
		{
			// Only an existing choice is checked. Example: the new pit's old status is Nonactive
			// and Active was chosen; the NewStatus test now fails, so NewStatus becomes null.
			if ( Owner.NewStatus != null )
				if ( !( ( Owner.GetLink( "MAPitStatusChange_NewStatus" ) as MAPitStatusChangeNewStatus ).CanBeUsed( Owner.NewStatus ) ) )
					Owner.NewStatus = null;
		}

		/// <summary>
		/// Hides the base Owner with the concrete type; yields null if the owner is of any other
		/// type.
		/// </summary>
		public MAPitStatusChange Owner
		{
			get { return base.Owner as MAPitStatusChange; }
		}
	}

	/// <summary>
	/// Worked cases for the test below: old Reserve with candidate Nonactive is accepted; old
	/// Active with candidate Nonactive is rejected; old Nonactive with candidate Active is
	/// rejected. The candidate is compared to OldStatus by reference, not by ID.
	/// </summary>
	[RealisationOf("MAPitStatusChange_NewStatus")]
	public class MAPitStatusChangeNewStatus : DMLink
	{
		public MAPitStatusChangeNewStatus( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}

		/// <summary>
		/// A new status is allowed only once a pit is set and it differs from the current status.
		/// Nonactive may follow only Reserve, and Active may not follow Nonactive.
		/// </summary>
		protected override Boolean InternalCanBeUsed( Kernel.Data.DMObject aObject )
		{
			// When a pit is set but has no current status, OldStatus is null: that is neither
			// Reserve nor Nonactive.
			return ( ( Owner.Pit != null ) && ( aObject != Owner.OldStatus ) &&
							( aObject.ID == PitStatus.Nonactive ? Owner.OldStatus != null && Owner.OldStatus.ID == PitStatus.Reserve : true ) &&
							( aObject.ID == PitStatus.Active ? Owner.OldStatus == null || Owner.OldStatus.ID != PitStatus.Nonactive : true ) );
		}

		public MAPitStatusChange Owner
		{
			get { return base.Owner as MAPitStatusChange; }
		}
	}

	/// <summary>
	/// The old status is never stored. Each read derives it from the owner's pit name and the
	/// MudAction two owners up, so it follows the pit link automatically.
	/// </summary>
	[RealisationOf("MAPitStatusChange_OldStatus")]
	public class MAPitStatusChangeOldStatus : DMLink
	{
		public MAPitStatusChangeOldStatus( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}

		protected override DMObject GetObject()
		{
			Pit aPit = ( Owner as MAPitStatusChange ).Pit;
			if ( aPit == null )
				return null;

			// Owner.Owner is cast with as; if it is not a MudAction, null is passed to
			// GetPitStatus.
			return MudAction.GetPitStatus( aPit.Name, Owner.Owner as MudAction );
		}
	}

	/// <summary>
	/// Base for every pit link. The candidates are the pits of the rig of the parent found by
	/// GetParent("AWD"); without such a parent the list is null.
	/// </summary>
	public class CustomPitLink : DMLink
	{
		public CustomPitLink( DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}

		public override DMObjectList GetList()
		{
			AWD aAWD = Owner.GetParent( "AWD" ) as AWD;
			if ( aAWD == null )
				return null;

			return aAWD.Rig.Pits;
		}
	}

	/// <summary>
	/// Derived unit: the data manager's measure unit for the owning MudAttribute's domain, or null
	/// when the attribute has no domain.
	/// </summary>
	[RealisationOf("MudAttribute_MeasureUnit")]
	public class MudAttribute_MeasureUnit : DMLink
	{
		protected override Kernel.Data.DMObject GetObject()
		{
			Domain aDomain = ( Owner as MudAttribute ).Domain;
			if ( aDomain == null )
				return null;

			return Owner.DataManager.GetDomainMeasureUnit( aDomain.ID );
		}

		public MudAttribute_MeasureUnit( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	[RealisationOf("MudAttributeRange_MudAttribute")]
	public class MudAttributeRange_MudAttribute : DMLink
	{
		/// <summary>
		/// The owner cast to MudAttributeRange; used by ConvertValue to read and write the bound
		/// fields.
		/// </summary>
		private MudAttributeRange MAR
		{
			get { return ( Owner as MudAttributeRange ); }
		}

		/// <summary>
		/// Reads the stored value of the named field with GetValue(aCode, true). When the given
		/// attribute has a domain, the value is passed through UnitSystem.GetValueInUS using the
		/// data manager's unit system and that domain's ID. Otherwise it is written back unchanged
		/// with SetValue.
		/// </summary>
		private void ConvertValue( string aCode, MudAttribute MA )
		{
			object aObj = null;
			if ( MA != null && MA.Domain != null )
				aObj = Kernel.Data.UnitSystem.GetValueInUS( MAR.DataManager.UnitSystem, MA.Domain.ID, MAR.GetValue( aCode, true ) );
			else
				aObj = MAR.GetValue( aCode, true );

			MAR.SetValue( aCode, aObj );
		}

		/// <summary>
		/// Passes the previous attribute, not the new one, so the conversion uses the old domain.
		/// LowerBound is handled first, then UpperBound; with no previous attribute both are
		/// rewritten as they are.
		/// </summary>
		protected override void OnLinkChanged( Kernel.Data.DMObject aOldValue )
		{
			ConvertValue( "LowerBound", aOldValue as MudAttribute );
			ConvertValue( "UpperBound", aOldValue as MudAttribute );
		}

		public MudAttributeRange_MudAttribute( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	/// <summary>
	/// Base for links owned by a MudReport; the MudReport property is null for any other owner.
	/// </summary>
	public class MudReportLink : DMLink
	{
		public MudReport MudReport
		{
			get { return this.Owner as MudReport; }
		}

		public MudReportLink( DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	[RealisationOf( "MR_DrillingInterval" )]
	public class MR_DrillingInterval : MudReportLink
	{
		public MR_DrillingInterval( DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{			
		}

		/// <summary>
		/// Clears the detail child lists that do not fit the interval's fluid base. An fbt_Oil base
		/// clears "MudProperties_WBDetail", an fbt_Water base clears
		/// "MudProperties_SolidsAnalysisOBM", and any other base clears both.
		/// </summary>
		public void UpdateMudProperties( MudProperties mps )
		{
			// Without an interval the fluid base is not known, and nothing is cleared.
			if ( MudReport.DrillingInterval == null )
				return;
			if ( MudReport.DrillingInterval.FluidBase.ID == DMConstants.fbt_Oil )
			{
				mps.Childs( "MudProperties_WBDetail" ).Clear();
			}
			else if ( MudReport.DrillingInterval.FluidBase.ID == DMConstants.fbt_Water )
			{
				mps.Childs( "MudProperties_SolidsAnalysisOBM" ).Clear();
			}
			else
			{
				mps.Childs( "MudProperties_WBDetail" ).Clear();
				mps.Childs( "MudProperties_SolidsAnalysisOBM" ).Clear();
			}
		}

		protected override void OnLinkChanged( DMObject aOldValue )
		{
			// Each checkpoint's properties are trimmed first. The report-time properties are
			// trimmed only when they exist.
			foreach ( object aObj in MudReport.Checkpoints )
			{
				MudProperties mps = ( aObj as Checkpoint ).MudProperties;
				UpdateMudProperties( mps );
			}

			if ( MudReport.DataAtReportTime.MudProperties != null )
				UpdateMudProperties( MudReport.DataAtReportTime.MudProperties );			
		}

		/// <summary>
		/// An interval is selectable only when none of its well section, hole size, fluid base or
		/// fluid type links has ObjectID -1. The fluid base matters because UpdateMudProperties
		/// reads it.
		/// </summary>
		protected override bool InternalCanBeUsed( DMObject aObject )
		{
			ActualInterval ai = aObject as ActualInterval;

			return ai.WellSectionLink.ObjectID != -1 &&
						 ai.HoleSizeLink.ObjectID != -1 &&
						 ai.FluidBaseLink.ObjectID != -1 &&
						 ai.FluidTypeLink.ObjectID != -1;
		}
	}

	/// <summary>
	/// The first mud engineer is chosen from the employees of the representative office of the Well
	/// two owners above the report. The list is null when the well has no office.
	/// </summary>
	[RealisationOf( "MR_MudEngineer" )]
	public class MR_MudEngineer : MudReportLink
	{
		public MR_MudEngineer( DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}

		protected override Boolean InternalCanBeUsed( DMObject aObject )
		{
			// Accepts an employee whose Employee_JobRole link points to jr_MudEngineer.
			return ( aObject.GetLink( "Employee_JobRole" ).ObjectID == DMConstants.jr_MudEngineer );
		}

		protected override void OnLinkChanged( DMObject aOldValue )
		{
			// The second engineer must differ from the first, so choosing the current second
			// engineer as first makes the second fail its test and clears it.
			if ( !Owner.GetLink( "MR_SndMudEngineer" ).CanBeUsed( Owner.GetLink( "MR_SndMudEngineer" ).Object ) )
				Owner.GetLink( "MR_SndMudEngineer" ).Object = null;
		}

		public override DMObjectList GetList()
		{
			if ( ( MudReport.Owner.Owner as Well ).RepresentativeOffice == null )
				return null;

			return ( MudReport.Owner.Owner as Well ).RepresentativeOffice.Employees;
		}

		/// <summary>
		/// Hides the base Owner with the MudReport type, which the change handler uses to reach the
		/// sibling link.
		/// </summary>
		public MudReport Owner
		{
			get { return base.Owner as MudReport; }
		}
	}

	/// <summary>
	/// Uses the same list and role test as the first engineer, but also rejects the person already
	/// set as MudReport.MudEngineer (compared by reference).
	/// </summary>
	[RealisationOf("MR_SndMudEngineer")]
	public class MR_SndMudEngineer : MudReportLink
	{
		public MR_SndMudEngineer( DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
		protected override Boolean InternalCanBeUsed( DMObject aObject )
		{
			return ( ( aObject.GetLink( "Employee_JobRole" ).ObjectID == DMConstants.jr_MudEngineer ) &&
							 ( MudReport.MudEngineer != aObject ) );
		}

		public override DMObjectList GetList()
		{
			if ( ( MudReport.Owner.Owner as Well ).RepresentativeOffice == null )
				return null;

			return ( MudReport.Owner.Owner as Well ).RepresentativeOffice.Employees;
		}
	}

	/// <summary>
	/// Uses the same office employee list, limited to the jr_TechnicalRepresentative role.
	/// </summary>
	[RealisationOf("MR_TechRepresentative")]
	public class MR_TechRepresentative : MudReportLink
	{
		public MR_TechRepresentative( DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}

		protected override Boolean InternalCanBeUsed( DMObject aObject )
		{
			return ( aObject.GetLink( "Employee_JobRole" ).ObjectID == DMConstants.jr_TechnicalRepresentative );
		}

		public override DMObjectList GetList()
		{
			if ( ( MudReport.Owner.Owner as Well ).RepresentativeOffice == null )
				return null;

			return ( MudReport.Owner.Owner as Well ).RepresentativeOffice.Employees;
		}
	}

	[RealisationOf("OptionalConcentration_MeasureUnit")]
	public class OptionalConcentrationMeasureUnit : DMLink
	{
		public OptionalConcentrationMeasureUnit( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}

		/// <summary>
		/// The unit list follows the product's concentration type. Percent offers the units of the
		/// m_VolumeConcentration measure, and any other type offers the m_Density units. Without a
		/// product the list is null.
		/// </summary>
		public override DMObjectList GetList()
		{
			OptionalConcentration ao = Owner as OptionalConcentration;
			if ( ao.Product == null )
				return null;

			if ( ao.Product.ConcentrationType == (int)ConcentrationTypes.Percent )
				return ( Owner.DataManager.Measures.GetObject( DMConstants.m_VolumeConcentration ) as Measure ).MeasureUnits;

			return ( Owner.DataManager.Measures.GetObject( DMConstants.m_Density ) as Measure ).MeasureUnits;
		}
	}

	[RealisationOf("OptionalConcentration_Product")]
	public class OptionalConcentrationProduct : DMLink
	{
		public OptionalConcentrationProduct( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}

		/// <summary>
		/// Clears the unit when the product is cleared, or when the new product's concentration
		/// type differs from the old one, because the unit list changes with that type. On a first
		/// assignment (old value null) the unit is kept.
		/// </summary>
		protected override void OnLinkChanged( DMObject aOldValue )
		{
			OptionalConcentration OC = Owner;

			if ( OC.Product == null || ( aOldValue != null && OC.Product.ConcentrationType != ( aOldValue as Product ).ConcentrationType ) )
				OC.MeasureUnit = null;
		}

		public OptionalConcentration Owner
		{
			get { return base.Owner as OptionalConcentration; }
		}
	}

	[RealisationOf("PipesSection_Pipe")]
	public class PipesSection_Pipe : DMLink
	{
		/// <summary>
		/// For a PipesSection owner with a column pipe, a Pipe candidate is judged by that column's
		/// CanBeUsedPipeInColumn. Any other combination is accepted.
		/// </summary>
		protected override Boolean InternalCanBeUsed( DMObject aObject )
		{
			IColumnPipe CP = this.Owner is PipesSection ? ( this.Owner as PipesSection ).ColumnPipe : null;

			if ( ( aObject is Pipe ) && ( CP != null ) )
				return CP.CanBeUsedPipeInColumn( aObject as Pipe );

			return true;
		}

		public PipesSection_Pipe( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor ) : base( aOwner, aDescriptor ) { }
	}

	/// <summary>
	/// Adds nothing to CustomPitLink; it only binds the rig pit list to this relationship.
	/// </summary>
	[RealisationOf("PitComment_Pit")]
	public class PitComment_Pit : CustomPitLink
	{
		public PitComment_Pit( DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	/// <summary>
	/// Adds nothing to CustomPitLink; it only binds the rig pit list to this relationship.
	/// </summary>
	[RealisationOf("PitVolume_Pit")]
	public class PitVolumePit : CustomPitLink
	{
		public PitVolumePit( DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	[RealisationOf( "Product_Manufacturer" )]
	public class Product_Manufacturer : DMLink
	{
		/// <summary>
		/// Only an Organization whose type ID is id_ot_Manufacturer qualifies; organizations
		/// without a type are rejected.
		/// </summary>
		protected override Boolean InternalCanBeUsed( DMObject aObject )
		{
			return ( ( aObject is Organization ) && ( ( aObject as Organization ).OrganizationType != null ) &&
							 ( ( aObject as Organization ).OrganizationType.ID == DMConstants.id_ot_Manufacturer ) );
		}

		public Product_Manufacturer( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	[RealisationOf("Product_ProductType")]
	public class Product_ProductType : DMLink
	{
		public Product Product
		{
			get { return this.Owner as Product; }
		}

		/// <summary>
		/// Refuses a type change once any package has a QuantityMU set, since the units offered for
		/// QuantityMU depend on the product type. It throws ObjectCustomException naming the
		/// product.
		/// </summary>
		protected override void OnLinkChanged( DMObject aOldValue )
		{
			DMObjectList lpp = this.Product != null ? this.Product.Packages : null;
			if ( lpp != null )
				foreach ( ProductPackage l in lpp )
					if ( l.QuantityMU != null )
						throw new ObjectCustomException( this.Owner as Product, "Can't to change type of product in case if product packages are found" );
		}
		public Product_ProductType( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	[RealisationOf( "Product_Supplier" )]
	public class Product_Supplier : DMLink
	{
		/// <summary>
		/// Only an Organization whose type ID is id_ot_Supplier qualifies; organizations without a
		/// type are rejected.
		/// </summary>
		protected override Boolean InternalCanBeUsed( DMObject aObject )
		{
			return ( ( aObject is Organization ) && ( ( aObject as Organization ).OrganizationType != null ) &&
							 ( ( aObject as Organization ).OrganizationType.ID == DMConstants.id_ot_Supplier ) );
		}

		public Product_Supplier( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	/// <summary>
	/// Binds the product, package and price chain to the PAEx relationships by inheritance alone.
	/// </summary>
	[RealisationOf("PAEx_Product")]
	public class PAExProductLink : ProductLink
	{
		public PAExProductLink( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	[RealisationOf("PAEx_Package")]
	public class PAExPackageLink : PackageLink
	{
		public PAExPackageLink( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	[RealisationOf("PAEx_Price")]
	public class PAExPriceLink : PriceLink
	{
		public PAExPriceLink( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	[RealisationOf("ProductPackage_QuantityMU")]
	public class ProductPackage_QuantityMU : DMLink
	{
		public ProductPackage ProductPackage
		{
			get { return Owner as ProductPackage; }
		}

		/// <summary>
		/// Dry products offer m_Mass units and liquid products offer m_Volume units. Any other
		/// type, or no type, gives null. The else-if belongs to the inner if, so it is reached only
		/// when a type exists.
		/// </summary>
		public override DMObjectList GetList()
		{
			if ( ProductPackage.Product.ProductType != null )
				if ( ProductPackage.Product.ProductType.ID == DMConstants.productType_Dry )
					return ( ProductPackage.DataManager.Measures.GetObject( DMConstants.m_Mass ) as Measure ).MeasureUnits;
				else if ( ProductPackage.Product.ProductType.ID == DMConstants.productType_Liquid )
					return ( ProductPackage.DataManager.Measures.GetObject( DMConstants.m_Volume ) as Measure ).MeasureUnits;

			return null;
		}

		public ProductPackage_QuantityMU( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	/// <summary>
	/// Shared product link for several relationships. A package belongs to one product, so any
	/// product change clears the pair's package link.
	/// </summary>
	[RealisationOf("UsedProduct_Product")]
	[RealisationOf("ProductAmount_Product")]
	[RealisationOf("ProductVolume_Product")]
	[RealisationOf("ProductSummary_Product")]
	[RealisationOf("TotalProductUsage_Product")]
	[RealisationOf("ContingencyMaterial_Product")]
	[RealisationOf("ProductConcentration_Product")]
	public class ProductLink : DMLink
	{
		protected override void OnLinkChanged( Kernel.Data.DMObject aOldValue )
		{
			( Owner as IProductPackagePair ).PackageLink.Object = null;
		}
		public ProductLink( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	[RealisationOf("UsedProduct_ProductPackage")]
	[RealisationOf("FluidAmount_ProductPackage")]
	[RealisationOf("ProductAmount_ProductPackage")]
	[RealisationOf("ProductVolume_ProductPackage")]
	[RealisationOf("ProductSummary_ProductPackage")]
	[RealisationOf("TotalProductUsage_ProductPackage")]
	[RealisationOf("ContingencyMaterial_ProductPackage")]
	[RealisationOf("ProductConcentration_ProductPackage")]
	public class PackageLink : DMLink
	{
		/// <summary>
		/// Offers the packages of the product currently selected on the same pair; null until a
		/// product is chosen.
		/// </summary>
		public override DMObjectList GetList()
		{
			if ( ( Owner as IProductPackagePair ).ProductLink.Object == null )
				return null;

			return ( ( Owner as IProductPackagePair ).ProductLink.Object as Product ).Packages;
		}
		public PackageLink( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	/// <summary>
	/// Shared price link. The price is never stored and is looked up on each read from the product,
	/// the package and the nearest price source.
	/// </summary>
	[RealisationOf("UsedProduct_ProductPrice")]
	[RealisationOf("FluidAmount_ProductPrice")]
	[RealisationOf("ProductAmount_ProductPrice")]
	[RealisationOf("ProductVolume_ProductPrice")]
	[RealisationOf("ProductSummary_ProductPrice")]
	[RealisationOf("TotalProductUsage_ProductPrice")]
	[RealisationOf("ContingencyMaterial_ProductPrice")]
	[RealisationOf("ProductConcentration_ProductPrice")]
	public class PriceLink : DMLink
	{
		/// <summary>
		/// Needs all three inputs. Any exception from GetProductPrice is swallowed and reported as
		/// null; GetErrorObjectSearching gives the reason.
		/// </summary>
		protected override Kernel.Data.DMObject GetObject()
		{
			IProductPriceSource PPS = FindProductPriceSource();
			Product P = ( Owner as IProductPackagePair ).ProductLink.Object as Product;
			ProductPackage PP = ( Owner as IProductPackagePair ).PackageLink.Object as ProductPackage;

			if ( ( PPS != null ) && ( P != null ) && ( PP != null ) )
				try
				{
					return PPS.GetProductPrice( P, PP );
				}
				catch
				{
				}

			return null;
		}

		public ProductPackagePrice ProductPackagePrice
		{
			get { return Owner as ProductPackagePrice; }
		}

		/// <summary>
		/// Explains an empty price by checking, in this order: a missing price source, a missing
		/// product, a missing package, then the ApplicationException message from the lookup. It
		/// returns an empty string when the lookup succeeds. Other exception types are not caught
		/// here.
		/// </summary>
		public override String GetErrorObjectSearching()
		{
			IProductPriceSource PPS = this.FindProductPriceSource();

			if ( PPS == null )
				return "Owners not support realisation of Products price source";

			if ( ( Owner as IProductPackagePair ).ProductLink.Object == null )
				return String.Format( "For {0} '{1}' not specified {2}", Owner.Descriptor.Name,
				( Owner as IProductPackagePair ).ToString(), ( Owner as IProductPackagePair ).ProductLink.Descriptor.Name );

			if ( ( Owner as IProductPackagePair ).PackageLink.Object == null )
				return String.Format( "For {0} '{1}' not specified {2}", Owner.Descriptor.Name,
					( Owner as IProductPackagePair ).ToString(), ( Owner as IProductPackagePair ).PackageLink.Descriptor.Name );

			try
			{
				PPS.GetProductPrice( ( Owner as IProductPackagePair ).ProductLink.Object as Product,
					( Owner as IProductPackagePair ).PackageLink.Object as ProductPackage );
			}
			catch ( ApplicationException e )
			{
				return e.Message;
			}

			return String.Empty;
		}

		/// <summary>
		/// Walks up the owner chain starting at this link's owner and returns the first owner
		/// implementing IProductPriceSource, or null when the chain ends without one.
		/// </summary>
		public IProductPriceSource FindProductPriceSource()
		{
			DMObject Obj = this.Owner;
			while ( ( Obj != null ) && !( Obj is IProductPriceSource ) )
			{
				Obj = Obj.Owner;
			}
			return Obj as IProductPriceSource;
		}

		/// <summary>
		/// Gathers a price for every variant product of the pair's product link and every package
		/// of that product, skipping lookups that throw. It then drops prices whose product and
		/// package already appear in some entry of ProductPackagePrice.List, keeping includePp so
		/// the current choice stays listed. Example: prices (A,p1) and (A,p2), an entry already
		/// using (A,p1), and includePp being neither; the result is (A,p2).
		/// </summary>
		public List<ProductPrice> GetAvailablePrices( ProductPrice includePp )
		{
			List<ProductPrice> list = new List<ProductPrice>();
			IProductPriceSource pps = this.FindProductPriceSource();
			if ( pps != null )
				foreach ( Product p in ( Owner as IProductPackagePair ).ProductLink.GetVariants() )
					foreach ( ProductPackage pp in p.Packages )
						try
						{
							list.Add( pps.GetProductPrice( p, pp ) );
						}
						catch
						{
						}
			// The index advances only when the item stays; after a removal the next item has moved
			// into slot i.
			for ( int i = 0; i <= list.Count - 1; )
			{
				Boolean matched = false;
				ProductPrice pitem = list[i];
				foreach ( ProductPackagePrice ppit in this.ProductPackagePrice.List )
				{
					// Uses non-short-circuit &, so both comparisons always run; a
					// match needs the same product and the same package.
					matched = ppit.Product == pitem.Product & ppit.Package == pitem.ProductPackage;
					if ( matched )
						break;
				}
				if ( ( matched & pitem != includePp ) )
					list.Remove( pitem );
				else
					i++;
			}
			return list;
		}

		public PriceLink( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	[RealisationOf("ProductPrice_Product")]
	public class ProductPrice_Product : DMLink
	{
		public ProductPrice ProductPrice
		{
			get { return Owner as ProductPrice; }
		}

		/// <summary>
		/// Any product change clears the package, since packages belong to a product.
		/// </summary>
		protected override void OnLinkChanged( Kernel.Data.DMObject aOldValue )
		{
			ProductPrice.ProductPackage = null;
		}

		public ProductPrice_Product( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	/// <summary>
	/// Binds the shared product, package and price behaviour to the PU relationships.
	/// </summary>
	[RealisationOf("PU_Product")]
	public class PU_Product : ProductLink
	{
		public PU_Product( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	[RealisationOf("PU_ProductPackage")]
	public class PU_ProductPackage : PackageLink
	{
		public PU_ProductPackage( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	[RealisationOf("PU_ProductPrice")]
	public class PU_ProductPrice : PriceLink
	{
		public PU_ProductPrice( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	[RealisationOf("PumpModel_Manufacturer")]
	public class PumpModel_Manufacturer : DMLink
	{
		protected override Boolean InternalCanBeUsed( DMObject aObject )
		{
			// Acceptance rests entirely on the organization's IsManufacturer flag.
			return ( aObject as Organization ).IsManufacturer;
		}

		public PumpModel_Manufacturer( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	[RealisationOf( "PHP_MU" )]
	public class PHP_MU : DMLink
	{
		public PHP_MU( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}

		/// <summary>
		/// The value is the domain's measure unit, or null without a domain.
		/// </summary>
		protected override Kernel.Data.DMObject GetObject()
		{
			if ( Owner.Domain != null )
				return Owner.DataManager.GetDomainMeasureUnit( Owner.Domain.ID );

			return null;
		}

		/// <summary>
		/// Typed access to the owning RhParameter; null for any other owner type.
		/// </summary>
		public RhParameter Owner
		{
			get { return ( base.Owner as RhParameter ); }
		}
	}

	[RealisationOf( "Rig_RigType" )]
	public class Rig_RigType : DMLink
	{
		/// <summary>
		/// The first section's pipe is cleared only when the first-section type of the new rig type
		/// differs, by reference, from that of the old one. Switching between two rig types that
		/// share a first-section type keeps the pipe. A non-RigType old value counts as having no
		/// type.
		/// </summary>
		protected override void OnLinkChanged( DMObject aOldValue )
		{
			Rig r = Owner as Rig;
			RigFirstSectionType rfst = r != null && r.RigType != null ? r.RigType.RigFirstSectionType : null;
			RigFirstSectionType oldrfst = aOldValue is RigType ? ( aOldValue as RigType ).RigFirstSectionType : null;

			if ( r != null && r.RigFirstSection != null && rfst != oldrfst )
				r.RigFirstSection.Pipe = null;
		}

		public Rig_RigType( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	[RealisationOf("RigFirstSection_Pipe")]
	public class RigFirstSection_Pipe : DMLink
	{
		/// <summary>
		/// With a riser first section only riser pipes qualify. Otherwise a casing pipe qualifies
		/// only with a conductor first section, and when the section is neither, nothing is
		/// accepted.
		/// </summary>
		protected override Boolean InternalCanBeUsed( DMObject aObject )
		{
			Rig rg = this.Owner is RigFirstSection ? ( this.Owner as RigFirstSection ).Rig : null;

			if ( rg.IsFirstSectionRiser )
				return aObject is Pipe && ( aObject as Pipe ).IsRiser;
			else
				return rg.IsFirstSectionConductor && aObject is Pipe && ( aObject as Pipe ).IsCasing;
		}

		public RigFirstSection_Pipe( DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	#region Custom links

	/// <summary>
	/// Base for links owned by a Well. Each helper returns the well's field, or null when the owner
	/// is not a Well, so subclasses can test for null instead of the owner.
	/// </summary>
	public class WellLink : DMLink
	{

		public Well Well
		{
			get { return this.Owner as Well; }
		}

		public State State
		{
			get { return this.Well != null ? this.Well.State : null; }
		}

		public Country Country
		{
			get { return this.Well != null ? this.Well.Country : null; }
		}

		public OilField OilField
		{
			get { return this.Well != null ? this.Well.OilField : null; }
		}

		public Concession Concession
		{
			get { return this.Well != null ? this.Well.Concession : null; }
		}

		public Organization Operator
		{
			get { return this.Well != null ? this.Well.Operator : null; }
		}

		public Organization RepresentativeOffice
		{
			get { return this.Well != null ? this.Well.RepresentativeOffice : null; }
		}

		public WellLink( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	[RealisationOf( "Well_State" )]
	public class Well_State : WellLink
	{
		/// <summary>
		/// States are listed from the well's country, so no state can be chosen before a country.
		/// </summary>
		public override DMObjectList GetList()
		{
			return this.Country != null ? this.Country.States : null;
		}

		/// <summary>
		/// A state change always clears the concession.
		/// </summary>
		protected override void OnLinkChanged( DMObject aOldValue )
		{
			if ( Well != null )
				Well.Concession = null;
		}
		public Well_State( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	[RealisationOf( "Well_Country" )]
	public class Well_Country : WellLink
	{
		/// <summary>
		/// Clears the state, operator, contractor and representative office. The state list comes
		/// from the country, and the operator and contractor are tested for a role in that country.
		/// </summary>
		protected override void OnLinkChanged( DMObject aOldValue )
		{
			if ( Well != null )
			{
				Well.State = null;
				Well.Operator = null;
				Well.Contractor = null;
				Well.RepresentativeOffice = null;
			}
		}
		public Well_Country( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	[RealisationOf( "Well_OilField" )]
	public class Well_OilField : WellLink
	{
		/// <summary>
		/// Location acceptance is tied to the oil field, so any oil field change clears the
		/// location.
		/// </summary>
		protected override void OnLinkChanged( DMObject aOldValue )
		{
			if ( Well != null )
				Well.Location = null;
		}
		/// <summary>
		/// Accepts an oil field whose concession has the same ID as the well's concession; nothing
		/// is accepted while the well has no concession.
		/// </summary>
		protected override Boolean InternalCanBeUsed( DMObject aObject )
		{
			Concession c = ( aObject is OilField ) ? ( aObject as OilField ).Concession : null;
			return ( this.Concession != null && c != null && c.ID == this.Concession.ID );
		}

		public Well_OilField( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	[RealisationOf( "Well_Location" )]
	public class Well_Location : WellLink
	{
		/// <summary>
		/// Accepts a location whose oil field has the same ID as the well's oil field.
		/// </summary>
		protected override Boolean InternalCanBeUsed( DMObject aObject )
		{
			OilField of = ( aObject is Location ) ? ( aObject as Location ).OilField : null;
			return ( this.OilField != null && of != null && of.ID == this.OilField.ID );
		}

		public Well_Location( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	[RealisationOf( "Well_Operator" )]
	public class Well_Operator : WellLink
	{
		/// <summary>
		/// A contract is accepted only for the well's operator, so any operator change clears the
		/// contract.
		/// </summary>
		protected override void OnLinkChanged( DMObject aOldValue )
		{
			if ( Well != null )
				Well.Contract = null;
		}

		protected override Boolean InternalCanBeUsed( DMObject aObject )
		{
			// The candidate must hold the id_ot_Operator role in the well's country.
			return ( aObject as Organization ).HasRoleInCountry( DMConstants.id_ot_Operator, this.Country );
		}

		public Well_Operator( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	[RealisationOf( "Well_Contract" )]
	public class Well_Contract : WellLink
	{
		/// <summary>
		/// Contracts are listed from the representative office and filtered by operator: a contract
		/// is accepted only when its operator's ID equals the well's operator ID.
		/// </summary>
		public override DMObjectList GetList()
		{
			return Well.RepresentativeOffice != null ? RepresentativeOffice.Contracts : null;
		}

		protected override Boolean InternalCanBeUsed( DMObject aObject )
		{
			Organization oper = ( aObject is Contract ) ? ( aObject as Contract ).Operator : null;
			return ( Operator != null && oper != null && oper.ID == Operator.ID );
		}

		public Well_Contract( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	[RealisationOf( "Well_Warehouse" )]
	public class Well_Warehouse : WellLink
	{
		/// <summary>
		/// Warehouses come from the well's representative office; null without an office.
		/// </summary>
		public override DMObjectList GetList()
		{
			return this.RepresentativeOffice != null ? this.RepresentativeOffice.Warehouses : null;
		}

		public Well_Warehouse( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	[RealisationOf( "Well_Contractor" )]
	public class Well_Contractor : WellLink
	{
		/// <summary>
		/// The candidate must hold the id_ot_Contractor role in the well's country; a country
		/// change clears this link.
		/// </summary>
		protected override Boolean InternalCanBeUsed( DMObject aObject )
		{
			return ( aObject as Organization ).HasRoleInCountry( DMConstants.id_ot_Contractor, this.Country );
		}

		public Well_Contractor( Kernel.Data.DMObject aOwner, Kernel.Description.RelationShip aDescriptor )
			: base( aOwner, aDescriptor )
		{
		}
	}

	#endregion

}
