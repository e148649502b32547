/*
 * Requires a product's specific gravity to be strictly positive, and names the product in the
 * failure message.
 */
using Kernel.Data;
using Kernel;
using Kernel.Description;

using CalcLibrary;
///<summary>
///<para> BusinessRule BR_Product_SpecificGravity_GreaterThanZero</para>
///<para> BR_Product_SpecificGravity_GreaterThanZero</para>
///<para> 350332c42a0b431d92cfz9ah298bf92q</para>
///</summary>
namespace DataModel.BusinessRules
{
	///<summary>BR_Product_SpecificGravity_GreaterThanZero</summary>
	///<remarks>350332c42a0b431d92cfz9ah298bf92q</remarks>
	[RealisationOf("BR_Product_SpecificGravity_GreaterThanZero")]
	public class BR_Product_SpecificGravity_GreaterThanZero : BR_Product 
	{
		public override bool DoCheck(Product P)
		{
		    // Zero fails, and any positive gravity passes.
		    return P.SpecificGravity > 0;
		}
		
		public override string DoGetMessage(string brName, Product P)
		{
		    return string.Format("{0} of product '{1}' should be greater than zero", 
		    	P.AttributeName("SpecificGravity"),
		    	P.Name
		    );
		}
	}
}
