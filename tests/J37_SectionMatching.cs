using Kernel.Data;
using Kernel.Data.Exchange;
using Xunit;

namespace DataModel.Tests
{
	/// <summary>
	/// J37: the host's import of well sections matches an imported original hole to the existing one
	/// and an imported sidetrack to an existing one only once its parent has been matched to that
	/// one's parent; a section that matches none is added as new, under the matched parent.
	/// </summary>
	public class J37_SectionMatching
	{
		[Fact]
		public void ImportMatchesTheSectionsAndAddsTheNewSidetrack()
		{
			Well well = TestData.Open("J37.xml").GetObjects("DM_Wells")[0] as Well;
			DMObjectList sections = well.AWD.WellSections;
			DMObject original = sections[0], st1 = sections[1];
			Import import = Host.Program.Import(well.DataManager, "DM_Wells:1", TestData.File("J37_import.xml"));

			Assert.Equal(new[] { "Original", "ST1", "ST2" }, import.Imported.ConvertAll(o => o.ToString()));
			Assert.Equal(new[] { original, st1, sections[2] }, import.Imported.ConvertAll(import.GetMatchedObject));
			Assert.Equal(3, sections.Count);
			Assert.Equal(1510, (st1 as WellSection).TopMD);
			Assert.Same(st1, (sections[2] as WellSection).ParentWellSection);
			Assert.Equal(MatchingResult.mrNo, (import.Imported[2] as WellSection).CanBeMatched(original, import));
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
