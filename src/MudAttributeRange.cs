/*
 * Lower and upper limits for one mud attribute, where either bound may be unset. The bounds take
 * their domain from the linked attribute. Find looks up a range in a list by attribute, ID or
 * name, Check tests a value against the limits, and GetRepresentation formats them for messages.
 */
using System;
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel {
	[RealisationOf( "MudAttributeRange" )]
	public class MudAttributeRange: DMObjectEx {
		public double? sLowerBound {
			get { return GetDouble( "LowerBound", true ); }
			set { SetValue( "LowerBound", value, true ); }
		}

		public double? sUpperBound {
			get { return GetDouble( "UpperBound", true ); }
			set { SetValue( "UpperBound", value, true ); }
		}

		public MudAttribute MudAttribute {
			get { return MudAttributeLink.Object as MudAttribute; }
			set { MudAttributeLink.Object = value; }
		}

		public DMLink MudAttributeLink {
			get { return GetLink( "MudAttributeRange_MudAttribute" ); }
		}

		public override Kernel.Description.Domain GetDomain( Kernel.Description.Attribute aAttr ) {
			if( ( ( CustomDescription )aAttr ).Code.Equals( "LowerBound" ) || ( ( CustomDescription )aAttr ).Code.Equals( "UpperBound" ) ) {
				// With no attribute, or an attribute without a domain, the bounds have no domain
				// and GetRepresentation shows no unit.
				if( MudAttribute == null || MudAttribute.Domain == null ) {
					return null;
				}
				return MudAttribute.Domain._Domain;
			}
			return base.GetDomain( aAttr );
		}

		public override string ToString() {
			if( MudAttribute == null ) {
				return ( ( CustomDescription )Descriptor ).Name;
			}
			return MudAttribute.Name;
		}

		public static MudAttributeRange Find( DMObjectList aList, MudAttribute aAttribute ) {
			if( aAttribute != null ) {
				foreach( MudAttributeRange lRange in aList ) {
					// The first range whose link at index 0 holds the attribute's ID is returned,
					// and a null attribute finds nothing.
					if( lRange.GetLink( 0 ).ObjectID == aAttribute.ID ) {
						return lRange;
					}
				}
			}
			return null;
		}

		public static MudAttributeRange Find( DMObjectList aList, long aAttribute ) {
			foreach( MudAttributeRange lRange in aList ) {
				if( lRange.GetLink( 0 ).ObjectID == aAttribute ) {
					return lRange;
				}
			}
			return null;
		}

		public static MudAttributeRange Find( DMObjectList aList, string aMudAttrName ) {
			foreach( MudAttributeRange lRange in aList ) {
				// Matches on the Name value of the linked object, and ranges with no linked object
				// are skipped.
				if( lRange.GetLink( 0 ).Object != null && object.Equals( lRange.GetLink( 0 ).Object.GetValue( "Name" ), aMudAttrName ) ) {
					return lRange;
				}
			}
			return null;
		}

		public MudAttributeRange( DMObjectList aList )
			: base( aList ) {
		}

		public bool Check( object aValue ) {
			if( aValue == null ) {
				return true;
			}
			// A null value always passes. A null bound leaves that side open, and set bounds are
			// inclusive, so 5 to 10 accepts 5 and 10 but not 10.5. A non-null value must be a
			// boxed double, or the cast throws.
			if( sLowerBound == null || ( double )aValue >= sLowerBound ) {
				if( sUpperBound == null || ( double )aValue <= sUpperBound ) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The range as text for rule messages, e.g. "5 - 10 cP"; an unset bound gives "&lt;= 10 cP"
		/// or "&gt;= 5 cP". The unit is that of the bounds' domain, none while it is unset.
		/// </summary>
		public string GetRepresentation() {
			Kernel.Description.Domain lDomain = GetDomain( Descriptor.Attributes[ "LowerBound" ] );
			string lMU = lDomain == null ? "" : " " + DataManager.GetMUAbreviation( lDomain.ID );
			if( sLowerBound == null ) {
				return "<= " + GetAsString( "UpperBound" ) + lMU;
			}
			if( sUpperBound == null ) {
				return ">= " + GetAsString( "LowerBound" ) + lMU;
			}
			return GetAsString( "LowerBound" ) + " - " + GetAsString( "UpperBound" ) + lMU;
		}
	}
}
