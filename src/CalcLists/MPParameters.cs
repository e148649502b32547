/*
 * Lists the rheology parameters of the owning MudProperties as RhParameter rows. PV, YP and LSYP
 * are always read from the mud rheology. When a model name is set, the hydraulic calculator for
 * that model derives its factors from the same rheology. Rows for n and k, or for ta0, are then
 * added depending on which factor interfaces the result implements.
 */
using Kernel;
using Kernel.Data;
using Kernel.Description;

using CalcLibrary.Hydraulic;

namespace DataModel.CalcLists
{
	[RealisationOf("MP_Parameters")]
	public class MPParameters : DMCalcObjectList
	{
		public MPParameters(DataManager aDatamanger, DMObject aOwner, RelationShip aDescriptor) : base(aDatamanger, aOwner, aDescriptor) {}

		private string model = string.Empty;
		protected override bool Recalculate()
		{
			return true;
		}
		
		protected override void InternalCalculate()
		{
			// добваляем параметры реологической модели

			RhParameter p;
			p = New() as RhParameter;
			p.Name = "PV";
			p.Domain = DataManager.Domains.GetObject(DMConstants.domain_PlasticViscosity) as Kernel.Data.Domain;
			p.sRHValue = Owner.MudRheology.GetDouble("PV",true);
				
			p = New() as RhParameter;
			p.Name = "YP";
			p.Domain = DataManager.Domains.GetObject(DMConstants.domain_YeildPoint) as Kernel.Data.Domain;
			p.sRHValue = Owner.MudRheology.GetDouble("YP",true);		

			p = New() as RhParameter;
			p.Name = "LSYP";
			p.Domain = DataManager.Domains.GetObject(DMConstants.domain_YeildPoint) as Kernel.Data.Domain;
			p.sRHValue = Owner.MudRheology.GetDouble("LSYP",true);		

			// An empty model name ends the list after the three measured values, so no calculator
			// lookup is made.
			if (Owner.Model == string.Empty)
				return;
			
			object m = CalcLibrary.Hydraulic.Calculator.GetMethod(Owner.Model).GetRHFactors(Owner.MudRheology);
			if (m is INKFactors)
			{
				p = New() as RhParameter;
				p.Name = "n";
				p.Domain = DataManager.Domains.GetObject(50000) as Kernel.Data.Domain;
				p.sRHValue = (m as INKFactors).n;

				p = New() as RhParameter;
				p.Name = "k";
				p.Domain = DataManager.Domains.GetObject(49000) as Kernel.Data.Domain;
				p.sRHValue = (m as INKFactors).k;
			}

			// This is checked separately rather than as an else, so a result implementing both
			// interfaces yields n, k and ta0 rows.
			if (m is INKt0Factors)
			{
				p = New() as RhParameter;
				p.Name = "ta0";
				p.Domain = DataManager.Domains.GetObject(DMConstants.domain_YeildPoint) as Kernel.Data.Domain;
				p.sRHValue = (m as INKt0Factors).t0;
			}
		}

		public MudProperties Owner { get {return base.Owner as MudProperties;}}
	}

}
