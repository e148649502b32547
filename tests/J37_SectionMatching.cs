using Kernel.Data;
using Kernel.Data.Exchange;
using Xunit;

namespace DataModel.Tests
{
	/// <summary>
	/// J37: while well sections are imported, an imported original hole must match an existing
	/// original hole, and an imported sidetrack matches an existing one only once its parent has
	/// been matched to that one's parent.
	/// </summary>
	public class J37_SectionMatching
	{
		[Fact]
		public void SidetrackMatchesOnlyThroughItsMatchedParent()
		{
			DataManager dm = TestData.Open("J37.xml");
			DMObjectList wells = dm.GetObjects("DM_Wells");
			DMObjectList existing = (wells[0] as Well).AWD.WellSections, imported = (wells[1] as Well).AWD.WellSections;
			WellSection exOriginal = existing[0] as WellSection, exST = existing[1] as WellSection;
			WellSection imOriginal = imported[0] as WellSection, imST = imported[1] as WellSection;
			var import = new Import();

			Assert.Equal(MatchingResult.mrMust, imOriginal.CanBeMatched(exOriginal, import));
			Assert.Equal(MatchingResult.mrNo, imOriginal.CanBeMatched(exST, import));
			Assert.Equal(MatchingResult.mrNo, imST.CanBeMatched(exST, import));
			import.SetMatchedObject(imOriginal, exOriginal);
			Assert.Equal(MatchingResult.mrYes, imST.CanBeMatched(exST, import));

			DMObjectList exDesign = (wells[0] as Well).DWD.WellDrafts[0].Childs("WellDraft_DesignWellSections");
			DMObjectList imDesign = (wells[1] as Well).DWD.WellDrafts[0].Childs("WellDraft_DesignWellSections");
			var designImport = new Import();
			Assert.Equal(MatchingResult.Compliance, (imDesign[0] as DesignWellSection).CanBeMatched(exDesign[0], designImport));
			Assert.Equal(MatchingResult.ProbablyMatches, (imDesign[1] as DesignWellSection).CanBeMatched(exDesign[1], designImport));
			designImport.SetMatchedObject(imDesign[0], exDesign[0]);
			Assert.Equal(MatchingResult.Match, (imDesign[1] as DesignWellSection).CanBeMatched(exDesign[1], designImport));
		}
	}
}
