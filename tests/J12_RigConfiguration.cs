using System;
using System.Linq;
using Kernel.Data;
using Xunit;
using static DataModel.Tests.J15_DesignWellSections;

namespace DataModel.Tests
{
	public class J12_RigConfiguration
	{
		static Rig Rig(DataManager aDM, long aWell) => ((Well)aDM.GetObjects("DM_Wells").GetObject(aWell)).DWD.Rig;

		static long[] Variants(DMLink aLink) => Ids(aLink.GetVariants());

		[Fact]
		public void RiserRigDerivesItsFirstSectionAndFollowsItsType()
		{
			DataManager dm = TestData.Open("J12.xml");
			Rig rig = Rig(dm, 1);
			RigFirstSection rfs = rig.RigFirstSection;

			Assert.True(rig.IsOffshore && !rig.IsLand && rig.IsFirstSectionRiser);
			// riser length = RKB - BOP stack (the stored 999 is not used), sizes from the riser pipe
			Assert.Equal(new double?[] { 120 - 10, 533.4, 485.7 }, new[] { rfs.sLength, rfs.sODm, rfs.sIDm });
			Assert.Equal(new long[] { 2 }, Variants(rfs.GetLink("RigFirstSection_Pipe")));
			// the linked surface-equipment model wins over the rig's own block
			Assert.Equal(30.0, rig.RSE.sStandPipeLength);
			rig.RSEModel = null;
			Assert.Equal(20.0, rig.RSE.sStandPipeLength);
			Assert.Empty(BusinessRuleChecker.GetFailing(rfs));
			Assert.True(rig.CheckWellGeometryAttributes(false));

			// BOP stack as long as RKB
			rfs.sBOPStackLength = 120;
			Assert.Contains("BR_RigFirstSection_BOPStackLengthLessRigRKB", Failing(rfs));
			Assert.False(rig.CheckWellGeometryAttributes(false));
			rfs.sBOPStackLength = 10;

			// a land type has another first-section type: the riser pipe goes, casing pipes are offered
			rig.RigType = (RigType)dm.GetObjects("DM_RigTypes").GetObject(1);
			Assert.Null(rfs.Pipe);
			Assert.Equal(0.0, rfs.sLength);
			Assert.Equal(new long[] { 1, 5, 6 }, Variants(rfs.GetLink("RigFirstSection_Pipe")));
			rfs.Pipe = (Pipe)dm.GetObjects("DM_Pipes").GetObject(1);
			rfs.sLength = 120;
			Assert.Equal(new[] { "BR_RigFirstSection_ConductorLengthGreaterThanRKB" }, Failing(rfs));
			rfs.sLength = 121;
			Assert.Empty(BusinessRuleChecker.GetFailing(rfs));

			// a new pit of the rig is put in reserve (status 2000)
			Assert.Equal(2000L, rig.Pits.New().GetLink("Pit_PitStatus").ObjectID);
		}

		[Fact]
		public void InvalidLandRigFailsItsGeometryRules()
		{
			// the land rig of J15 with no RKB and a conductor whose OD is not above its ID (485.7 mm)
			Rig rig = Rig(TestData.Open("J15_Well.xml"), 1);
			Pipe pipe = rig.RigFirstSection.Pipe;
			rig.sRKB = 0;
			pipe.sODm = 480;
			Assert.Equal(new[] { "BR_Rig_RKB_GreaterThanZero" }, Failing(rig));
			Assert.Equal(new[] { "BR_RigFirstSection_ODmGreaterThanIDm" }, Failing(rig.RigFirstSection));
			Assert.Equal(new[] { "BR_Pipe_ODmGreaterThanIDm" }, Failing(pipe));
			Assert.False(rig.CheckWellGeometryAttributes(false));
			Exception e = Assert.ThrowsAny<Exception>(() => rig.CheckWellGeometryAttributes(true));
			Assert.Contains("RKB", e.Message);
		}
	}
}
