/*
 * Represents a contract with a name, currency, operator, actuality date and child lists of charge
 * prices and product prices. GetRelatedContract finds the contract that applies to any data-model
 * object by walking up its owners. IsAdditionalChargeInChargePrices tests whether a charge is
 * priced in this contract.
 */
using System;

using Kernel;
using Kernel.Data;

namespace DataModel
{
    [RealisationOf("Contract")]
    public class Contract : DMObjectEx
    {
        public Contract(DMObjectList aList)
            : base(aList)
        {
        }

        public DMObjectList ChargePrices
        {
            get
            {
                return this.Childs("Contract_ChargePrices");
            }
        }

        public DMObjectList ProductPrices
        {
            get
            {
                return this.Childs("Contract_ProductPrices");
            }
        }


        public Currency Currency
		{
			get
			{
                return this.GetLink("Contract_Currency").Object as Currency;
			}
			set
			{
                this.GetLink("Contract_Currency").Object = value;
			}
		}

        public Organization Operator
		{
			get
			{
                return  this.GetLink("Contract_Operator").Object as Organization;
			}
			set
			{
                this.GetLink("Contract_Operator").Object = value;
			}
		}

        public string Name
		{
			get
			{
				return this.GetAsString("Name");
			}
			set
			{
                this.SetValue("Name",value);
			}
		}

        public DateTime? ActualityDate
        {
            get
            {
                return (DateTime?)this.GetValue("ActualityDate");
            }
            set
            {
                this.SetValue("ActualityDate", value);
            }
        }

        public override string ToString()
        {
            // Falls back to the descriptor name when Name is empty.
            return this.Name.Length > 0 ? Name:this.Descriptor.Name;
        }

        public static Contract GetRelatedContract(DMObject aObject)
        {
            // Walks up the owners and returns the first Contract reached, or the first
            // IContractSource's assigned contract, which may itself be null. Reaching a null owner
            // gives null. Example: a price held under a contract returns that contract.
            DMObject DMO = aObject;
            while (DMO != null)
            {
                if (DMO is Contract) return DMO as Contract;
                else if (DMO is IContractSource) return (DMO as IContractSource).AssignedContract;
                else
                    DMO = DMO.Owner;
            }
            return null;
        }

        public bool IsAdditionalChargeInChargePrices(DataModel.AdditionalCharge aCharge)
        {
            // Matches by ID and skips charge prices that have no charge; an empty list gives
            // false.
            foreach (ChargePrice CP in this.ChargePrices)
            {
                if (CP.AdditionalCharge != null && CP.AdditionalCharge.ID == aCharge.ID)
                    return true;
            }

            return false;
        }
    }
}
