// Stand-in for the Kernel host framework (not available): import matching. While data is
// imported the Kernel asks an object realising ICustomMatching whether an existing object
// matches an imported one; Import runs an import and tells which existing object an imported one
// was matched to.
using System.Collections.Generic;
using Kernel.Description;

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

		/// <summary>The imported objects matched or added, in that order.</summary>
		public readonly List<DMObject> Imported = new List<DMObject>();

		/// <summary>
		/// Imports the child lists of aImported (an object of another data manager, e.g. a data file's)
		/// into those of aExisting. In each list an object goes after the objects of the list it links
		/// to (parents before children). An object whose class realises ICustomMatching asks the
		/// existing objects of the list in turn: the first not matched yet that answers mrMust or mrYes
		/// is its match; any other takes the one not matched yet with its ID (the same object exported
		/// before). One that matches none is added as new, as the file has it (NewImported). The one
		/// object of a single list is only gone through. Then the matched and added objects take the imported stored values,
		/// links mapped through the matches (a link to an object not imported, such as reference
		/// data, takes the existing object with its ID).
		/// </summary>
		public void Run(DMObject aImported, DMObject aExisting)
		{
			int from = Imported.Count;
			SetMatchedObject(aImported, aExisting);
			MatchChilds(aImported);
			foreach (DMObject o in Imported.GetRange(from, Imported.Count - from))
				o.CopyTo(GetMatchedObject(o), false, x => x == null ? null : GetMatchedObject(x) ?? aExisting.DataManager.FindObject(x.Descriptor, x.ID));
		}

		void MatchChilds(DMObject aImported)
		{
			foreach (RelationShip rs in aImported.Descriptor.AllRelationShips())
				if (rs.Kind == RelationShipKind.List)
					foreach (DMObject o in aImported.Childs(rs.Code))
						Match(o, GetMatchedObject(aImported).Childs(rs.Code));
		}

		void Match(DMObject aImported, DMObjectList aList)
		{
			if (GetMatchedObject(aImported) != null)
				return;
			foreach (RelationShip rs in aImported.Descriptor.AllRelationShips())
				if (rs.IsLink && aImported.GetLink(rs).Object is DMObject p && p != aImported && p.List == aImported.List)
					Match(p, aList);
			var m = aImported as ICustomMatching;
			DMObject e = aList.Descriptor.Single ? aList.First
				: aList.Items.Find(x => !fMatched.ContainsValue(x)
					&& (m == null ? x.ID == aImported.ID : m.CanBeMatched(x, this) is MatchingResult.mrMust or MatchingResult.mrYes));
			SetMatchedObject(aImported, e ?? aList.NewImported());
			if (!aList.Descriptor.Single)
				Imported.Add(aImported);
			MatchChilds(aImported);
		}
	}
}
