using System;
using System.Linq;
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	public class J12_RigConfiguration
	{
		static Rig Rig(DataManager aDM, long aWell)
		{
			return ((Well)aDM.GetObjects("DM_Wells").GetObject(aWell)).DWD.Rig;
		}

		static long[] Variants(DMLink aLink)
		{
			return aLink.GetVariants().Cast<DMObject>().Select(o => o.ID).ToArray();
		}

		[Fact]
		public void RiserRigDerivesItsFirstSectionAndFollowsItsType()
		{
			DataManager dm = TestData.Open("J12.xml");
			Rig rig = Rig(dm, 1);
			RigFirstSection rfs = rig.RigFirstSection;

			Assert.True(rig.IsOffshore && !rig.IsLand && rig.IsFirstSectionRiser);
			// riser length = RKB - BOP stack (the stored 999 is not used), sizes from the riser pipe
			Assert.Equal(120.0 - 10.0, rfs.sLength);
			Assert.Equal(533.4, rfs.sODm);
			Assert.Equal(485.7, rfs.sIDm);
			Assert.Equal(new long[] { 2 }, Variants(rfs.GetLink("RigFirstSection_Pipe")));
			// the linked surface-equipment model wins over the rig's own block
			Assert.Equal(30.0, rig.RSE.sStandPipeLength);
			rig.RSEModel = null;
			Assert.Equal(20.0, rig.RSE.sStandPipeLength);
			Assert.Empty(BusinessRuleChecker.GetFailing(rfs));
			Assert.True(rig.CheckWellGeometryAttributes(false));

			// BOP stack as long as RKB
			rfs.sBOPStackLength = 120;
			Assert.Contains(BusinessRuleChecker.GetFailing(rfs), m => m.StartsWith("BR_RigFirstSection_BOPStackLengthLessRigRKB:"));
			Assert.False(rig.CheckWellGeometryAttributes(false));
			rfs.sBOPStackLength = 10;

			// a land type has another first-section type: the riser pipe goes, casing pipes are offered
			rig.RigType = (RigType)dm.GetObjects("DM_RigTypes").GetObject(1);
			Assert.Null(rfs.Pipe);
			Assert.Equal(0.0, rfs.sLength);
			Assert.Equal(new long[] { 1, 3 }, Variants(rfs.GetLink("RigFirstSection_Pipe")));
			rfs.Pipe = (Pipe)dm.GetObjects("DM_Pipes").GetObject(1);
			rfs.sLength = 120;
			Assert.Contains(BusinessRuleChecker.GetFailing(rfs), m => m.StartsWith("BR_RigFirstSection_ConductorLengthGreaterThanRKB:"));
			rfs.sLength = 121;
			Assert.Empty(BusinessRuleChecker.GetFailing(rfs));

			// a new pit of the rig is put in reserve (status 2000)
			Assert.Equal(2000L, rig.Pits.New().GetLink("Pit_PitStatus").ObjectID);
		}

		[Fact]
		public void InvalidLandRigFailsItsGeometryRules()
		{
			DataManager dm = TestData.Open("J12.xml");
			Rig rig = Rig(dm, 2);

			Assert.Contains(BusinessRuleChecker.GetFailing(rig), m => m.StartsWith("BR_Rig_RKB_GreaterThanZero:"));
			Assert.Contains(BusinessRuleChecker.GetFailing(rig.RigFirstSection), m => m.StartsWith("BR_RigFirstSection_ODmGreaterThanIDm:"));
			Pipe pipe = rig.RigFirstSection.Pipe;
			Assert.Contains(BusinessRuleChecker.GetFailing(pipe), m => m.StartsWith("BR_Pipe_ODmGreaterThanIDm:"));
			Assert.False(rig.CheckWellGeometryAttributes(false));
			Exception e = Assert.ThrowsAny<Exception>(() => rig.CheckWellGeometryAttributes(true));
			Assert.Contains("RKB", e.Message);

			rig.sRKB = 10;
			pipe.sODm = 508;
			Assert.True(rig.CheckWellGeometryAttributes(false));
		}
	}
}
