/*
 * Keeps a kill sheet's stroke increment from exceeding its surface-to-bit stroke count, while
 * leaving other cases to other rules.
 */
using Kernel.Data;
using Kernel;
using Kernel.Description;

using CalcLibrary;
///<summary>
///<para> BusinessRule BR_KS_StrokeIncrement_NotGreaterThanSurfaceToBitStrokes</para>
///<para> BR_KS_StrokeIncrement_NotGreaterThanSurfaceToBitStrokes</para>
///<para> 134ent6549e4445a7e1ddf0a76d01225fc</para>
///</summary>
namespace DataModel.BusinessRules
{
	///<summary>BR_KS_StrokeIncrement_NotGreaterThanSurfaceToBitStrokes</summary>
	///<remarks>134ent6549e4445a7e1ddf0a76d01225fc</remarks>
	[RealisationOf("BR_Killsheet_StrokeIncrement_NotGreaterThanSurfaceToBitStrokes")]
	public class BR_Killsheet_StrokeIncrement_NotGreaterThanSurfaceToBitStrokes : BR_Killsheet
	{
	    public override bool DoCheck(Killsheet KS)
		{
		    // A non-positive increment or a missing stroke count passes, since the
		    // positive-increment rule covers the first case; otherwise, for example, an increment
		    // of 50 against 1200 strokes passes and 1300 fails, while an equal value passes.
		    return (KS.sStrokeIncrement <= 0 || !KS.sSurfaceToBitStks.HasValue || KS.sStrokeIncrement <= KS.sSurfaceToBitStks);
		}
		
	    public override string DoGetMessage(string brName, Killsheet KS)
		{
		    // The message names both attributes and shows no values.
		    return string.Format("{0} should be not greater than {1}", KS.AttributeName("StrokeIncrement"), KS.AttributeName("SurfaceToBitStks"));
		}
	}
}
