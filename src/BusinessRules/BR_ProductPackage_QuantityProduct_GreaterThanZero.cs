/*
 * Requires a product package to hold a strictly positive product quantity.
 */
using Kernel.Data;
using Kernel;
using Kernel.Description;

using CalcLibrary;
///<summary>
///<para> BusinessRule BR_ProductPackage_QuantityProduct_GreaterThanZero</para>
///<para> BR_ProductPackage_QuantityProduct_GreaterThanZero</para>
///<para> 6f1561100155499d85c6cad405045834</para>
///</summary>
namespace DataModel.BusinessRules
{
	///<summary>BR_ProductPackage_QuantityProduct_GreaterThanZero</summary>
	///<remarks>6f1561100155499d85c6cad405045834</remarks>
	[RealisationOf("BR_ProductPackage_QuantityProduct_GreaterThanZero")]
	public class BR_ProductPackage_QuantityProduct_GreaterThanZero : BR_ProductPackage 
	{
		public override bool DoCheck(ProductPackage PP)
		{
		    // A quantity of 0 fails, and 1 passes.
		    return PP.ProductQuantity > 0;
		}
		
		public override string DoGetMessage(string brName, ProductPackage PP)
		{
		    // {1} is the package type's descriptor name, and {2} is the package object itself.
		    return string.Format("{0} of {1} '{2}' should be greater than zero", 
		    	PP.AttributeName("QuantityProduct"),
		    	PP.Descriptor.Name,
		    	PP
		    );
		}
	}
}
