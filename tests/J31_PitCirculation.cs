using System;
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	/// <summary>
	/// J31.xml: pits P1 40, P2 60 m3 active, R1 50, H1 30 m3 reserve, no well volume. Report 1:
	/// receive 70 m3 KCl mud (100/m3; 50 kg/m3 bentonite SG 2.5 = 2 %, rest water) 50 to P1, 20 to
	/// R1; 40 sacks bentonite (0.01 m3, 20/sack) into the active system; losses 5.04; 10 m3 R1 to
	/// active; H1 to holding; 0.2 m3 bentonite + 9.8 m3 water (2/m3) mixed in H1. Report 2: H1 to
	/// reserve; 10 m3 H1 to P2; dump 4 from R1; water gain 1; return 5; pit cleaning 1, other 1;
	/// 3 m3 water added.
	/// </summary>
	public class J31_PitCirculation
	{
		internal static MudReport Report(DataManager aDM, int aIndex)
		{
			return (aDM.GetObjects("DM_Wells")[0] as Well).AWD.MudReports[aIndex] as MudReport;
		}

		internal static CustomActionDetail Detail(DataManager aDM, int aReport, int aIndex)
		{
			return (Report(aDM, aReport).MudOperations[aIndex] as MudAction).Detail;
		}

		static string CirculationError(MudReport aReport)
		{
			DMCalcObjectList list = aReport.Childs("MudReport_CirculationData") as DMCalcObjectList;
			list.ReadData();
			return list.Exception == null ? "" : list.Exception.Message;
		}

		static double Content(Pit aPit, long aProduct)
		{
			ProductContent pc = ProductContent.Find(aPit.Products, aPit.DataManager.GetObjects("DM_Products").GetObject(aProduct) as Product);
			return pc == null ? 0 : pc.sVolume;
		}

		[Fact]
		public void ActionsReplayedOverThePits()
		{
			DataManager dm = TestData.Open("J31.xml");
			CirculationSystem cs = Report(dm, 0).CirculationSystem;
			Assert.Equal("", CirculationError(Report(dm, 0)));
			// losses take 5.04 of 50.4 m3: 10 % of content and cost
			double bentonite = (1 + 0.4) * 0.9 + 0.2, water = 49 * 0.9 + 9.8, cost = (5000 + 800) * 0.9 + 1000;
			Pit active = cs.ActiveSytem;
			Assert.Equal(bentonite + water, active.sVolume, 9);
			Assert.Equal(bentonite, Content(active, 10), 9);
			Assert.Equal(water, Content(active, 20), 9);
			Assert.Equal(cost, active.Cost, 6);
			Pit p2 = Pit.Find(cs.Pits, "P2"), r1 = Pit.Find(cs.Pits, "R1"), h1 = Pit.Find(cs.Pits, "H1");
			Assert.Equal(55.36 * 0.6, p2.sVolume, 9);
			Assert.Equal(cost * 0.6, p2.Cost, 6);
			Assert.Equal(10, r1.sVolume, 9);
			Assert.Equal(PitStatus.Nonactive, h1.PitStatus.ID);
			Assert.Equal(20 * 20 + 9.8 * 2, h1.Cost, 6);
			Assert.Equal(10, h1.HoldVolume.sMudMixed, 9);
			// reserve pits count, the holding pit does not
			Assert.Equal(55.36 + 10, cs.sTotalCirculationVolume, 9);

			// the state after a chosen action
			var temp = Report(dm, 0).Childs("MudReport_CirculationDataTemp") as CalcLists.MudReport_CirculationDataTemp;
			temp.ActionIndex = 0;
			Assert.Equal(50, Report(dm, 0).CSTemp.ActiveSytem.sVolume, 9);
			// a pit set aside while the active system is still empty takes no cost
			MudAction aside = Report(dm, 0).MudOperations.New(0) as MudAction;
			aside.ActionType = 1;
			(aside.Detail as MAPitStatusChange).Pit = (dm.GetObjects("DM_Wells")[0] as Well).AWD.Rig.Pits[0] as Pit;
			(aside.Detail as MAPitStatusChange).NewStatus = dm.GetObjects("DM_PitStatuses").GetObject(PitStatus.Reserve) as PitStatus;
			Assert.Equal(0, Pit.Find(Report(dm, 0).CSTemp.Pits, "P1").Cost);
			aside.Delete();

			// report 2 carries on from report 1
			cs = Report(dm, 1).CirculationSystem;
			Assert.Equal("", CirculationError(Report(dm, 1)));
			double k1 = 61.36 / 66.36, k2 = 59.36 / 60.36;
			active = cs.ActiveSytem;
			Assert.Equal(62.36, active.sVolume, 9);
			Assert.Equal(1.66 * k1 * k2, Content(active, 10), 9);
			// pit cleaning takes 1 m3 from the waters (drill water 63.7, influx 1) in proportion
			Assert.Equal((63.7 * k1 - 63.7 / 64.7) * k2 + 3, Content(active, 20), 9);
			Assert.Equal((1 * k1 - 1 / 64.7) * k2, Content(active, MAFluidGain.InfluxWater), 9);
			Assert.Equal((6220 + 419.6) * k1 * k2 + 6, active.Cost, 6);
			Assert.Equal(6, Pit.Find(cs.Pits, "R1").sVolume, 9);
			Assert.Equal(600, Pit.Find(cs.Pits, "R1").Cost, 6);
			Assert.Equal(PitStatus.Reserve, Pit.Find(cs.Pits, "H1").PitStatus.ID);
			Assert.Equal(0, Pit.Find(cs.Pits, "H1").sVolume, 9);
			Assert.Equal(62.36 + 6, cs.sTotalCirculationVolume, 9);

			// calculating again (after any change) starts over and gives the same state
			Report(dm, 0).OperatorReps = "changed";
			Assert.Equal(62.36, Report(dm, 1).CirculationSystem.ActiveSytem.sVolume, 9);
			Assert.Equal(3, Report(dm, 1).CirculationSystem.ActiveSytem.Products.Count);
			h1 = Pit.Find(Report(dm, 0).CirculationSystem.Pits, "H1");
			Assert.Equal(10, h1.HoldVolume.sMudMixed, 9);
			Assert.Equal(20, (h1.HoldProducts[0] as ProductAmountEx).sQuantity, 9);
		}

		[Fact]
		public void LinePitsFillFirstInAnyUnitSystem()
		{
			// P1 and P2 as sand traps (line pits) take the 50 m3 received in their order; shown in bbl
			DataManager dm = TestData.Open("J31.xml");
			DMObjectList rigPits = (dm.GetObjects("DM_Wells")[0] as Well).AWD.Rig.Pits;
			(rigPits[0] as Pit).PitType = (rigPits[1] as Pit).PitType = PitType.Objects(dm).GetObject(PitType.SandTrapID) as PitType;
			dm.UnitSystem = dm.GetObjects("DM_UnitSystems").GetObject(2000) as UnitSystem;
			(Report(dm, 0).Childs("MudReport_CirculationDataTemp") as CalcLists.MudReport_CirculationDataTemp).ActionIndex = 0;
			CirculationSystem cs = Report(dm, 0).CSTemp;
			Assert.Equal(50, cs.ActiveSytem.sVolume, 9);
			Assert.Equal(40, Pit.Find(cs.Pits, "P1").sVolume, 9);
			Assert.Equal(10, Pit.Find(cs.Pits, "P2").sVolume, 9);
			Assert.Equal(40 / 0.158987294928, Pit.Find(cs.Pits, "P1").Volume, 6);
		}

		[Fact]
		public void ImpossibleActionsAreReported()
		{
			DMObjectList rigPits = null;
			Action<Action<DataManager>, int, string> check = (aChange, aReport, aMessage) =>
			{
				DataManager dm = TestData.Open("J31.xml");
				rigPits = (dm.GetObjects("DM_Wells")[0] as Well).AWD.Rig.Pits;
				aChange(dm);
				Assert.Equal(aMessage, CirculationError(Report(dm, aReport)));
			};
			// P2 10 m3: active capacity 50 < 50.4 after the chemicals; report 2 inherits the error
			check(dm => (rigPits[1] as Pit).sCapacity = 10, 1, "As a result of the volume of mud exceeds the capacity of active circulation system");
			check(dm => (rigPits[2] as Pit).sCapacity = 15, 0, "Volume of mud inside R1 exceeds its capacity");
			// H1 filled to its 2.3 m3 with 0.2 of bentonite and 2.1 of water (2.3000000000000003) passes
			check(dm => { (rigPits[3] as Pit).sCapacity = 2.3; ((Detail(dm, 0, 5) as MAFluidPreparation).Fluids[0] as DMObject).SetValue("Quantity", 2.1, true); }, 0, "");
			check(dm => (Detail(dm, 0, 3) as MAFluidTransfere).sVolume = 25, 0, "Volume of the mud in the tank is less than subtracted");
			check(dm => (Detail(dm, 1, 5) as MAFluidLosses).sPitCleaning = 100, 1, "Evaporation exceeds the total amount of water");
			check(dm => (Detail(dm, 0, 4) as MAPitStatusChange).Pit = rigPits[2] as Pit, 0, "Impossable to set status Nonactive for pit with volume greater than 0.0");
			check(dm => ((Detail(dm, 0, 0) as MAFluidReceive).FluidCriteria[0] as OptionalConcentration).Concentration = 2500, 0, "Summary concentration of products exceed 100.0%");
			// an uncharged receive with no package into the holding pit H1 goes in
			check(dm =>
			{
				MudAction action = Report(dm, 1).MudOperations.New(0) as MudAction;
				action.ActionType = 2;
				MAFluidReceive receive = action.Detail as MAFluidReceive;
				receive.AddToCost = false;
				receive.ProductLink.Object = dm.GetObjects("DM_Products").GetObject(30);
				receive.GetLink("MAFluidReceive_MudBase").Object = dm.GetObjects("DM_Products").GetObject(20);
				PitVolume toH1 = receive.Destribution.New() as PitVolume;
				toH1.Pit = rigPits[3] as Pit;
				toH1.SetValue("Volume", 2.0, true);
			}, 1, "");
			// a charged receive needs its package
			DataManager dm1 = TestData.Open("J31.xml");
			(Detail(dm1, 0, 0) as MAFluidReceive).PackageLink.Object = null;
			Assert.Equal("MAFluidReceive_MudPackage is not specified", Detail(dm1, 0, 0)["Cost"]);

			// an active pit cannot go to holding: the new status is dropped and the action lacks it
			DataManager dm2 = TestData.Open("J31.xml");
			MAPitStatusChange change = Detail(dm2, 0, 4) as MAPitStatusChange;
			change.Pit = (dm2.GetObjects("DM_Wells")[0] as Well).AWD.Rig.Pits[0] as Pit;
			Assert.Null(change.NewStatus);
			Assert.Equal("MAPitStatusChange_NewStatus is not specified", CirculationError(Report(dm2, 0)));
		}

		[Fact]
		public void ActionTypeChoosesTheDetail()
		{
			DataManager dm = TestData.Open("J31.xml");
			MudAction action = Report(dm, 1).MudOperations.New() as MudAction;
			Assert.IsType<MAFluidPreparation>(action.Detail);
			action.ActionType = 5;
			Assert.IsType<MAFluidDump>(action.Detail);
			Assert.Null(action.Childs("MudAction_FluidPreparation").First);
			(action.Detail as MAFluidDump).sVolume = 2;
			Assert.Equal(4 + 2, Report(dm, 1).DailyVolumeAccounting.sMudDumped, 9);
			Assert.Equal(62.36 - 2, Report(dm, 1).CirculationSystem.ActiveSytem.sVolume, 9);
		}

		[Fact]
		public void LinksOfActionsOfferOnlyFittingObjects()
		{
			DataManager dm = TestData.Open("J31.xml");
			DMObjectList products = dm.GetObjects("DM_Products");
			DMObject bentonite = products.GetObject(10), water = products.GetObject(20), kclMud = products.GetObject(30), obm = products.GetObject(40);
			DMObjectList pits = (dm.GetObjects("DM_Wells")[0] as Well).AWD.Rig.Pits;

			DMLink chemical = (Detail(dm, 0, 1) as MAFluidPreparation).Products[0].GetLink("FPComponent_Product");
			Assert.True(chemical.CanBeUsed(bentonite));
			Assert.False(chemical.CanBeUsed(water));
			DMLink baseFluid = (Detail(dm, 0, 5) as MAFluidPreparation).Fluids[0].GetLink("FPComponent_Product");
			Assert.True(baseFluid.CanBeUsed(water));
			Assert.False(baseFluid.CanBeUsed(bentonite));
			DMLink criterion = (Detail(dm, 0, 0) as MAFluidReceive).FluidCriteria[0].GetLink("OptionalConcentration_Product");
			Assert.True(criterion.CanBeUsed(bentonite));
			Assert.False(criterion.CanBeUsed(kclMud));
			// a returned mud must be a fluid type with a price alias in the well's contract
			DMLink returned = Detail(dm, 1, 4).GetLink("MAFluidReturn_Mud");
			Assert.True(returned.CanBeUsed(kclMud));
			Assert.False(returned.CanBeUsed(obm));
			Assert.False(returned.CanBeUsed(water));
			// transfers use reserve pits only
			DMLink from = Detail(dm, 0, 3).GetLink("MAFluidTransfere_FromPit");
			Assert.True(from.CanBeUsed(pits[2]));
			Assert.False(from.CanBeUsed(pits[0]));
			// a pit with no status may become active, not holding
			(pits[3] as Pit).PitStatus = null;
			DMLink status = Detail(dm, 0, 4).GetLink("MAPitStatusChange_NewStatus");
			Assert.True(status.CanBeUsed(dm.GetObjects("DM_PitStatuses").GetObject(PitStatus.Active)));
			Assert.False(status.CanBeUsed(dm.GetObjects("DM_PitStatuses").GetObject(PitStatus.Nonactive)));
		}
	}
}
