// Stand-in for the Kernel host framework (not available): import matching. While data is
// imported the Kernel asks an object realising ICustomMatching whether an existing object
// matches an imported one; Import tells which existing object an imported one was matched to.
using System.Collections.Generic;

namespace Kernel.Data.Exchange
{
	public enum MatchingResult
	{
		mrNo = 0,
		mrYes = 1,
		mrMust = 2,
		ProbablyMatches = 3,
		Match = mrYes,
		Compliance = mrMust
	}

	public interface ICustomMatching
	{
		MatchingResult CanBeMatched(DMObject aObject, Import aImport);
	}

	public class Import
	{
		readonly Dictionary<DMObject, DMObject> fMatched = new Dictionary<DMObject, DMObject>();

		/// <summary>Records that the imported object aImported was matched to aExisting.</summary>
		public void SetMatchedObject(DMObject aImported, DMObject aExisting) { fMatched[aImported] = aExisting; }

		public DMObject GetMatchedObject(DMObject aObject)
		{
			DMObject o;
			return aObject != null && fMatched.TryGetValue(aObject, out o) ? o : null;
		}
	}
}
