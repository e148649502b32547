using Kernel.Data;
using Kernel.Data.Exchange;
using Xunit;

namespace DataModel.Tests
{
	/// <summary>
	/// J37: the host's import of a well exported again matches an imported original hole to the existing
	/// one and an imported sidetrack to an existing one only once its parent has been matched to that
	/// one's parent; a section that matches none is added as new, under the matched parent. The activity
	/// exported before and the draft are matched by their IDs, the new activities come in whole, and the
	/// draft's design sections are matched alike, in the well's one DWD.
	/// </summary>
	public class J37_SectionMatching
	{
		[Fact]
		public void ImportMatchesTheSectionsAndAddsTheNewSidetrack()
		{
			Well well = TestData.Open("J37.xml").GetObjects("DM_Wells")[0] as Well;
			DMObjectList sections = well.AWD.WellSections, activities = well.AWD.RigActivities;
			DMObject original = sections[0], st1 = sections[1], activity = activities[0];
			DMObjectList design = well.DWD.WellDrafts[0].Childs("WellDraft_DesignWellSections");
			DMObject designST1 = design[1];
			Import import = Host.Program.Import(well.DataManager, "DM_Wells:1", TestData.File("J37_import.xml"));

			Assert.Equal(new[] { "Original", "ST1", "ST2" }, import.Imported.FindAll(o => o is WellSection).ConvertAll(o => o.ToString()));
			Assert.Equal(new[] { original, st1, sections[2] }, import.Imported.FindAll(o => o is WellSection).ConvertAll(import.GetMatchedObject));
			Assert.Equal(3, sections.Count);
			Assert.Equal(1510, (st1 as WellSection).TopMD);
			Assert.Same(st1, (sections[2] as WellSection).ParentWellSection);
			Assert.Equal(MatchingResult.mrNo, (import.Imported[2] as WellSection).CanBeMatched(original, import));

			Assert.Equal(3, activities.Count);
			Assert.Same(activity, activities[0]);
			Assert.Same(sections[2], (activities[2] as RigActivity).WellSection);
			Assert.Equal(new System.DateTime(2024, 2, 7), (activities[2] as RigActivity).EndDate);
			Assert.Equal(1, well.Childs("Well_DWD").Count);
			Assert.Equal(1, well.DWD.WellDrafts.Count);
			Assert.Equal(3, design.Count);
			Assert.Same(designST1, (design[2] as DesignWellSection).ParentWellSection);
			Assert.Equal(0, (design[0] as DesignWellSection).TopMD);
		}

		[Fact]
		public void DesignSidetrackProbablyMatchesUntilItsParentIsMatched()
		{
			DMObjectList design = (TestData.Open("J37.xml").GetObjects("DM_Wells")[0] as Well).DWD.WellDrafts[0].Childs("WellDraft_DesignWellSections");
			var import = new Import();
			Assert.Equal(MatchingResult.Compliance, (design[0] as DesignWellSection).CanBeMatched(design[0], import));
			Assert.Equal(MatchingResult.ProbablyMatches, (design[1] as DesignWellSection).CanBeMatched(design[1], import));
			import.SetMatchedObject(design[0], design[0]);
			Assert.Equal(MatchingResult.Match, (design[1] as DesignWellSection).CanBeMatched(design[1], import));
		}
	}
}
