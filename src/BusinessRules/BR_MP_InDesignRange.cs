/*
 * Validates a mud property value against the design range that the parent mud report's drilling
 * interval defines for that attribute. An attribute code is looked up in properties, and the
 * matching entry in propertiesID keys the range. Check stores the found position in index, and
 * GetMessage reads it back, so a message is only meaningful after a Check or after the child
 * GetMessage for the same attribute. When the attribute is not listed, or there is no report,
 * interval or range, the value passes. The child-attribute entry points apply the same check to
 * the child object.
 */
using System;
using Kernel.Data;
using Kernel;
using Kernel.Description;

using CalcLibrary;
///<summary>
///<para> BusinessRule BR_MP_InDesignRange</para>
///<para> BR_MR_InDesignRange</para>
///<para> 14b415f4eadb408fnf401029af21b5ad</para>
///</summary>
namespace DataModel.BusinessRules
{
	///<summary>BR_MP_InDesignRange</summary>
	///<remarks>14b415f4eadb408fnf401029af21b5ad</remarks>
	[RealisationOf("BR_MP_InDesignRange")]
	public class BR_MP_InDesignRange: CustomBusinessRule, IAttributeBR, IChildAttributeBR
	{
		#region Fields
		/// <summary>
		/// Attribute codes that have a design range, matched exactly and case-sensitively; the
		/// position of each code must line up with propertiesID.
		/// </summary>
		public static string[] properties =
		{
			"MudWeight",
			"YP",
			"LSYP",
			"APIFluidLoss",
			"HTHP",
			"SuctionTemperature",
			"RheologyTemperature",
			"FunnelViscosity",
			"GS10sec",
			"GS10min",
			"CaCl2Conc",
			"WaterRatio",
			"APICake",
			"SandContent",
			"OilContent",
			"WaterContent",
			"DSSG",
			"BOSG",
			"WMSG",
			"SolidsContent",
			"PV",
			"OilRatio",
			"EmulsionStability",
			"PH",
			"LGSConc",
			"Pm",
			"Pf",
			"Mf",
			"Chlorides",
			"TotalHardness",
			"CECShale",
			"CECMud",
			"SilverNitrate",
			"FiltrateSG",
			"EDTAVolume",
			"KCL",
			"CorrectedSolids",
			"SolidsAvgSG",
			"HGSVolP",
			"HGSConc",
			"LGSVolP",
			"SaltWaterVolP",
			"BentoniteVolP",
			"BentoniteConc",
			"TotalSolids",
			"DSolidsVolP",
			"ClBrineConc",
			"ExcessLime",
			"BrineVolP",
			"R3",
			"R6",
			"HTHPCake",
			"GS30min"
		};

		/// <summary>
		/// Range keys paired by position with properties (53 entries each); for example "YP" sits
		/// at position 1 and maps to 2000. Adding a code means adding its key at the same position.
		/// </summary>
		public static long[] propertiesID =
		{
			1000L,
			2000L,
			3000L,
			4000L,
			5000L,
			6000L,
			7000L,
			8000L,
			9000L,
			10000L,
			11000L,
			12000L,
			13000L,
			14000L,
			15000L,
			16000L,
			17000L,
			18000L,
			20000L,
			21000L,
			22000L,
			23000L,
			25000L,
			27000L,
			28000L,
			29000L,
			30000L,
			31000L,
			32000L,
			33000L,
			34000L,
			35000L,
			36000L,
			37000L,
			39000L,
			40000L,
			43000L,
			44000L,
			45000L,
			46000L,
			47000L,
			48000L,
			51000L,
			52000L,
			53000L,
			54000L,
			62000L,
			68000L,
			69000L,
			73000L,
			74000L,
			76000L,
			77000L
		};
		/// <summary>
		/// Position found by the last lookup, kept between calls so that GetMessage can reuse it;
		/// -1 means the attribute is not listed.
		/// </summary>
		private int index = -1;
		#endregion

		#region Methods
		///<summary>
		///<para>MethodId</para>
		///<para>0fa85a490c044fdeaefbbc183d131fe4</para>
		///</summary>
		public bool Check(DMObject aObject, Kernel.Description.Attribute aAttribute)
		{
			// Array.IndexOf returns -1 when the code is absent, which the next step treats as not
			// applicable.
			this.index = Array.IndexOf<string>(properties, aAttribute.Code);
			
			if (this.index == -1)
				return true;
			
			// The range comes from the mud report above this object, so an object outside a report
			// cannot be checked.
			MudReport report = aObject.GetParent ("MudReport") as MudReport;
			
			// A missing report or drilling interval passes rather than failing.
			if (report is null || report.DrillingInterval is null )
				return true;
			
			object val = aObject.GetValue(aAttribute.Code, true);
			
			// Uses the key at the same position, for example 2000 for "YP".
			MudAttributeRange Range = report.DrillingInterval.GetAttributeRange(propertiesID[this.index]);

            // An interval with no range defined for this attribute imposes no limit.
            if (Range == null)
                return true;

			// The range object decides whether the value lies inside it.
			return Range.Check(val);
			
		}
		
		///<summary>
		///<para>MethodId</para>
		///<para>2f275aa294f1488ab134d0e29a59126d</para>
		///</summary>
		public override string GetMessage(BusinessRule aBusinessRule, object aDataSource)
		{
			// Walks the same report, interval and range path as Check, without its null guards,
			// using the index stored by the last lookup.
			DMObject obj = aDataSource as DMObject;
			
			string range = (obj.GetParent ("MudReport") as MudReport)
				.DrillingInterval.GetAttributeRange(propertiesID[this.index]).GetRepresentation();
			
			// The range's own text representation forms the body of the message.
			return string.Format("Value must be {0}", range);
		}
		
		/// <summary>
		/// <para>MethodId</para>
		/// <para>eb73b03b96a84804922f8cf263f84c9c</para>
		/// </summary>
		#region IChildAttributeBR_InDesignRange Methods
		public bool IsApplicable(DMObject aObject, DMObject aChild, Kernel.Description.Attribute aAttribute)
		{
			// Every child attribute is accepted here, and the filtering happens in Check through
			// the properties lookup.
			return true;
		}
		
		/// <summary>
		/// <para>MethodId</para>
		/// <para>036140c76ea24b77b8a3c41f92f997d8</para>
		/// </summary>
		public bool Check(DMObject aObject, DMObject aChild, Kernel.Description.Attribute aAttribute)
		{
			// Validates the child's value; the parent argument is not used.
			return this.Check(aChild, aAttribute);
		}
		
		/// <summary>
		/// <para>MethodId</para>
		/// <para>16b90cc600b447ed87a1f997b1c48657</para>
		/// </summary>
		public string GetMessage(BusinessRule aBR, DMObject aObject, DMObject aChild, Kernel.Description.Attribute aAttribute)
		{
			// Refreshes index first, because GetMessage depends on it and no Check may have run
			// for this attribute.
			this.index = Array.IndexOf<string>(properties, aAttribute.Code);
			return this.GetMessage(aBR, aChild);
		}
		#endregion
		#endregion
	}
}
