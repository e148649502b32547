/*
 * Totals how much of each product and package a cost option uses, with one TotalProductUsage row
 * per product/package pair. InternalCalculate walks the fluid mixing inputs, the fluid maintenance
 * inputs, and the credit and received fluid lists. It hands each item to AddUP, AddPV, AddPC or
 * AddFA along with the attribute names to sum into. All of these go through AddTPU, which finds or
 * creates the row, so repeated pairs accumulate into one row. Mixing and maintenance use separate
 * quantity and concentration attributes, while credit and received fluids add quantity only.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel.CalcLists
{
	[RealisationOf("CostOption_TME")]
	public class CostOption_TME : DMCalcObjectList
	{
		public CostOption_TME(DataManager DM, DMObject aOwner, RelationShip aDescriptor) : base(DM, aOwner, aDescriptor) {}
	
		static string attrFCUsage { get { return "FCUsage"; } } // Fluid Credit Usage 
		static string attrFRUsage { get { return "FRUsage"; } } // Fluid Rescieved Usage
		static string attrMixConc { get { return "MixConc"; } } // Fluid Mixing Concentration
		static string attrMixUsage { get { return "MixUsage"; } } // Fluid Mixing Usage 
		static string attrMaintConc { get { return "MaintConc"; } } // Fluid Maintenance Concentration
		static string attrMaintUsage { get { return "MaintUsage"; } } // Fluid Maintenance Usage 
		public CostOption CostOption { get { return Owner as CostOption; } }
		
		
		/// <summary>
		/// Sums are additive, so a pair that appears in both mixing and maintenance ends up with
		/// both MixUsage and MaintUsage on one row. Either section may be null and is then skipped.
		/// </summary>
		protected override void InternalCalculate()
		{
			try
			{
				if (CostOption.FluidMixing != null)
				{
					AddUP(CostOption.FluidMixing.BaseOilFluid, attrMixUsage, attrMixConc);
					AddUP(CostOption.FluidMixing.BaseWaterFluid, attrMixUsage, attrMixConc);
					AddUP(CostOption.FluidMixing.WeightingMaterial, attrMixUsage, attrMixConc);

					foreach(ProductConcentration pc in CostOption.FluidMixing.ProductsConcentration)
						AddPC(pc, attrMixUsage, attrMixConc);
					
				}

				if (CostOption.FluidMaintenance != null)
				{
					AddUP(CostOption.FluidMaintenance.WeightingMaterial, attrMaintUsage, attrMaintConc);
					foreach(ProductVolume pv in CostOption.FluidMaintenance.DilutionProducts)
						AddPV(pv, attrMaintUsage, attrMaintConc);
					foreach(ProductConcentration pc in CostOption.FluidMaintenance.TreatmentProducts)
						AddPC(pc, attrMaintUsage, attrMaintConc);
				}

				AddFA(CostOption.CreditFluids, attrFCUsage);
				AddFA(CostOption.RecievedFluids, attrFRUsage);
			}
			catch (Exception E)
			{
				// Clearing discards rows already added before the failure so no partial totals
				// remain; only the original message is carried into the new exception, not the
				// exception itself.
				Clear();
				throw new ApplicationException(String.Format("Error of calculating list '{0}'. {1}",
					Descriptor.Name, E.Message));
			}
		}

		void AddFA(DMObjectList lFAs, string qAttr)
		{
			if (lFAs != null)
				foreach(FluidAmount fa in lFAs)
				{
					TotalProductUsage g = AddTPU(fa.Product, fa.Package);
					if (g != null)
						g.SetValue(qAttr, g.GetDouble(qAttr,true).Value + (fa.Quantity ?? 0), true);
				}
		}

		void AddUP(UsedProduct UP, string qAttr, string cAttr)
		{
			if (UP != null)
			{
				TotalProductUsage g = AddTPU(UP.Product, UP.Package);
				if (g != null)
				{
					g.SetValue(qAttr, g.GetDouble(qAttr,true).Value + (UP.Quantity ?? 0), true);
					g.SetValue(cAttr, g.GetDouble(cAttr,true).Value + (UP.sTotalConcentration ?? 0),true);
				}
			}
		}
		
		void AddPV(ProductVolume PV, string qAttr, string cAttr)
		{
			if (PV != null)
			{
				TotalProductUsage g = AddTPU(PV.Product, PV.Package);
				if (g != null)
				{
					g.SetValue(qAttr, g.GetDouble(qAttr,true).Value + (PV.Quantity ?? 0),true);
					g.SetValue(cAttr, g.GetDouble(cAttr,true).Value + (PV.sConcentration ?? 0),true);
				}
			}
		}

		void AddPC(ProductConcentration PC, string qAttr, string cAttr)
		{
			if (PC != null)
			{
				TotalProductUsage g = AddTPU(PC.Product, PC.Package);
				if (g != null)
				{
					g.SetValue(qAttr, g.GetDouble(qAttr,true).Value + (PC.Quantity ?? 0),true);
					// A concentration below 0 contributes nothing, e.g. -5 adds 0, whereas the
					// other adders replace only a null value with 0.
					g.SetValue(cAttr, g.GetDouble(cAttr,true).Value + (PC.sConcentration >= 0 ? PC.sConcentration : 0),true);
				}
			}
		}

		/// <summary>
		/// Returns null when either product or package is missing, which makes the callers skip the
		/// item entirely; otherwise returns the existing row matching both IDs, or a new row bound
		/// to the pair.
		/// </summary>
		TotalProductUsage AddTPU(Product aProduct, ProductPackage aPackage)
		{
			if (aProduct != null && aPackage != null)
			{
				TotalProductUsage r = ProductPackagePair.Find(this, aProduct.ID, aPackage.ID) as TotalProductUsage;
				if (r == null)
				{
					r = New() as TotalProductUsage;
					r.SetProductPackagePair(aProduct, aPackage);
				}
				return r;
			}
			return null;
		}

	}
}
