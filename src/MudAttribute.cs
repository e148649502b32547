/*
 * A named mud attribute linked to a data domain. MudAttributeRange reads that domain to give its
 * bounds a unit.
 */
using System;
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel {
	[RealisationOf( "MudAttribute" )]
	public class MudAttribute: DMObject {
		public string Name { 
			get { return GetAsString( "Name" ); }
			set { SetValue( "Name", value ); }
		}

		public Kernel.Data.Domain Domain {
			get { return GetLink( "MudAttribute_Domain" ).Object as Kernel.Data.Domain; }
			set { GetLink( "MudAttribute_Domain" ).Object = value; }
		}

		public MudAttribute( DMObjectList aList ): base( aList ) {
		}
	}
}
