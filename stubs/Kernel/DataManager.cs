// Stand-in for the Kernel host framework (not available): the data manager. It loads the plain
// XML metadata file, binds each code to the class that carries its [RealisationOf], keeps the
// objects, the top-level lists, the modification journal and the current unit system, and
// loads data files (reference data and the user's data).
//
// Data-file format (the stand-in's own):
//   <Data><List Code="DM_X"><Object Entity="X" ID="1"><Value Code="A">1.5</Value>
//     <Link Code="X_Y" ID="2"/><List Code="X_Childs"><Object .../></List></Object></List></Data>
// Values are source values written with the invariant culture (images and files in base64).
// A 1:1 child list (Single) that a file leaves empty gets its object once the file is loaded.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Kernel.Description;
using Attribute = Kernel.Description.Attribute;

namespace Kernel.Data
{
	public class DataManager
	{
		readonly Dictionary<string, DMObjectList> fLists = new Dictionary<string, DMObjectList>();
		readonly Dictionary<Entity, List<DMObject>> fObjects = new Dictionary<Entity, List<DMObject>>();
		readonly Dictionary<Entity, long> fMaxID = new Dictionary<Entity, long>();
		readonly Dictionary<long, Description.Domain> fDomains = new Dictionary<long, Description.Domain>();
		readonly Dictionary<string, MethodInfo> fCalculators = new Dictionary<string, MethodInfo>();
		UnitSystem fUnitSystem;
		bool fLoading;

		public DataManager(string aMetadataFile)
		{
			DataModel = new DataModelDescription();
			Modifications = new ModificationList(() => { LastModification++; LastDataModification++; });
			LoadMetadata(XDocument.Load(aMetadataFile).Root);
			Bind(typeof(DataManager).Assembly);
		}

		public DataModelDescription DataModel { get; }
		public int LastModification { get; private set; }
		/// <summary>
		/// Grows only with changes of the data, not of calculation results (objects held in calculated
		/// lists, see DMObject.IsCalculated): calculated lists compare against this stamp (attribute
		/// caches keep LastModification).
		/// </summary>
		internal int LastDataModification { get; private set; }
		public ModificationList Modifications { get; }
		public DataSourceInfo DataSource { get; } = new DataSourceInfo();

		#region Metadata
		static string Attr(XElement e, string aName, string aDefault = null)
		{
			XAttribute a = e.Attribute(aName);
			return a == null ? aDefault : a.Value;
		}

		void LoadMetadata(XElement aRoot)
		{
			foreach (XElement e in aRoot.Descendants("Entity"))
			{
				var entity = new Entity { Code = Attr(e, "Code"), Name = Attr(e, "Name", Attr(e, "Code")), DataManager = this };
				DataModel.Entities.Add(entity.Code, entity);
				if (Attr(e, "Key") != null)
					entity.Key = Attr(e, "Key").Split(',');
				foreach (XElement xa in e.Elements("Attribute"))
				{
					var a = new Attribute
					{
						Code = Attr(xa, "Code"),
						Name = Attr(xa, "Name", Attr(xa, "Code")),
						Type = Attr(xa, "Type", "double"),
						Calculated = Attr(xa, "Calculated") == "true",
						DomainID = long.Parse(Attr(xa, "Domain", "0"), CultureInfo.InvariantCulture),
						ValueList = Attr(xa, "ValueList") == null ? null : Attr(xa, "ValueList").Split(';'),
						DefaultValue = Attr(xa, "Default"),
						Entity = entity
					};
					if (entity.Attributes.Find(a.Code) == null)
						entity.Attributes.Add(a);
				}
			}

			foreach (XElement r in aRoot.Descendants("RelationShip"))
				AddRelationShip(r, Attr(r, "Kind", "link") == "link" ? RelationShipKind.Link
					: Attr(r, "Calculated") == "true" || Attr(r, "Kind") == "calclist" ? RelationShipKind.CalcList : RelationShipKind.List);
			foreach (XElement l in aRoot.Descendants("List"))
				DataModel.Lists.Add(AddRelationShip(l, Attr(l, "Calculated") == "true" ? RelationShipKind.CalcList : RelationShipKind.List));

			foreach (XElement b in aRoot.Descendants("BusinessRule"))
			{
				var br = new BusinessRule { Code = Attr(b, "Code"), Name = Attr(b, "Name", Attr(b, "Code")) };
				DataModel.BusinessRules.Items[br.Code] = br;
				foreach (XElement at in b.Elements("Attach"))
				{
					var abr = new AttachedBusinessRule { BusinessRule = br, OnDelete = Attr(at, "Event") == "Delete", OnAdd = Attr(at, "Event") == "Add" };
					Entity entity = DataModel.GetEntity(Attr(at, "Entity"));
					if (Attr(at, "Attribute") != null)
						entity.Attributes[Attr(at, "Attribute")].AttachedBusinessRules.Items.Add(abr);
					else if (Attr(at, "RelationShip") != null)
						entity.GetRS(Attr(at, "RelationShip")).AttachedBusinessRules.Items.Add(abr);
					else
						entity.AttachedBusinessRules.Items.Add(abr);
				}
			}
		}

		RelationShip AddRelationShip(XElement r, RelationShipKind aKind)
		{
			var rs = new RelationShip
			{
				Code = Attr(r, "Code"),
				Name = Attr(r, "Name", Attr(r, "Code")),
				Kind = aKind,
				Single = Attr(r, "Single") == "true",
				Owner = Attr(r, "Entity_1") == null ? null : DataModel.GetEntity(Attr(r, "Entity_1")),
				Target = DataModel.GetEntity(Attr(r, "Entity_2", Attr(r, "Entity")))
			};
			if (rs.Owner != null && rs.Owner.RelationShips.Exists(x => x.Code == rs.Code))
				throw new InvalidOperationException("Relationship " + rs.Code + " is declared twice for " + rs.Owner.Code);
			if (rs.Owner != null)
				rs.Owner.RelationShips.Add(rs);
			List<RelationShip> same;
			if (!DataModel.RelationShips.TryGetValue(rs.Code, out same))
				DataModel.RelationShips[rs.Code] = same = new List<RelationShip>();
			same.Add(rs);
			return rs;
		}

		/// <summary>Binds every code of the metadata to the class of aAssembly that carries its [RealisationOf].</summary>
		public void Bind(Assembly aAssembly)
		{
			foreach (Type t in aAssembly.GetTypes())
				foreach (RealisationOfAttribute r in t.GetCustomAttributes(typeof(RealisationOfAttribute), false))
				{
					Entity e;
					List<RelationShip> rss;
					BusinessRule br;
					if (DataModel.Entities.TryGetValue(r.Code, out e))
						e.Realisation = t;
					if (DataModel.RelationShips.TryGetValue(r.Code, out rss))
						foreach (RelationShip rs in rss)
							rs.Realisation = t;
					if (DataModel.BusinessRules.Items.TryGetValue(r.Code, out br))
						br.Realisation = t;
				}
		}

		internal MethodInfo GetCalculator(DMObject aObject, Attribute aAttribute)
		{
			string key = aObject.GetType().FullName + "." + aAttribute.Code;
			MethodInfo m;
			if (!fCalculators.TryGetValue(key, out m))
			{
				m = aObject.GetType().GetMethod("Get" + aAttribute.Code, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
				if (m == null)
					throw new ObjectValueCustomException(aObject, aAttribute.Code, "No calculation for " + aAttribute.Name);
				fCalculators[key] = m;
			}
			return m;
		}
		#endregion

		#region Objects and lists
		/// <summary>The top-level list of the metadata with this code.</summary>
		public DMObjectList GetObjects(string aCode)
		{
			DMObjectList l;
			if (!fLists.TryGetValue(aCode, out l))
			{
				RelationShip rs = DataModel.Lists.Find(x => x.Code == aCode);
				if (rs == null)
					throw new KeyNotFoundException("List " + aCode + " is not described");
				l = CreateList(null, rs);
				fLists[aCode] = l;
			}
			return l;
		}

		internal DMObjectList CreateList(DMObject aOwner, RelationShip aRS)
		{
			if (aRS.Kind != RelationShipKind.CalcList)
				return new DMObjectList(this, aOwner, aRS);
			if (aRS.Realisation == null)
				throw new InvalidOperationException("Calculated list " + aRS.Code + " has no realisation");
			return (DMObjectList)Activator.CreateInstance(aRS.Realisation, this, aOwner, aRS);
		}

		internal DMLink CreateLink(DMObject aOwner, RelationShip aRS)
		{
			return aRS.Realisation == null ? new DMLink(aOwner, aRS) : (DMLink)Activator.CreateInstance(aRS.Realisation, aOwner, aRS);
		}

		internal DMObject CreateObject(DMObjectList aList, Entity aEntity, int aIndex, long? aID)
		{
			DMObject.PendingEntity = aEntity;
			DMObject o;
			try
			{
				o = aEntity.Realisation == null ? new DMObject(aList)
					: (DMObject)Activator.CreateInstance(aEntity.Realisation, aList);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			finally
			{
				DMObject.PendingEntity = null;
			}
			long max;
			fMaxID.TryGetValue(aEntity, out max);
			o.ID = aID ?? max + 1;
			fMaxID[aEntity] = Math.Max(max, o.ID);
			List<DMObject> all;
			if (!fObjects.TryGetValue(aEntity, out all))
				fObjects[aEntity] = all = new List<DMObject>();
			all.Add(o);
			if (aIndex >= 0)	// -1: made outside the list (the host's Copy adds it later)
				aList.Insert(aIndex, o);
			return o;
		}

		public DMObject FindObject(Entity aEntity, long aID)
		{
			List<DMObject> all;
			if (!fObjects.TryGetValue(aEntity, out all))
				return null;
			return all.Find(o => o.ID == aID && o.Status != eObjectStatus.Deleted);
		}

		/// <summary>Every live object of the entity, wherever it is held.</summary>
		public DMObjectList GetAllObjects(Entity aEntity)
		{
			var result = new DMObjectList(this, null, null);
			List<DMObject> all;
			if (fObjects.TryGetValue(aEntity, out all))
				result.Items.AddRange(all.Where(o => o.Status != eObjectStatus.Deleted));
			return result;
		}

		/// <summary>A change; one of a calculation result (aCalculated) only makes attribute caches stale.</summary>
		internal void Modified(Action aUndo, bool aCalculated = false)
		{
			LastModification++;
			if (aCalculated)
				return;
			LastDataModification++;
			if (!fLoading)
				Modifications.Add(aUndo);
		}
		#endregion

		#region Units
		public DMObjectList Domains { get { return GetObjects("DM_Domains"); } }
		public DMObjectList Measures { get { return GetObjects("DM_Measures"); } }

		/// <summary>The current unit system: the one set, else the first of DM_UnitSystems.</summary>
		public UnitSystem UnitSystem
		{
			get
			{
				if (fUnitSystem == null && DataModel.Lists.Exists(x => x.Code == "DM_UnitSystems"))
					fUnitSystem = GetObjects("DM_UnitSystems").First as UnitSystem;
				return fUnitSystem;
			}
			set { fUnitSystem = value; LastModification++; LastDataModification++; }
		}

		public Domain GetDomain(long aID)
		{
			return Domains.GetObject(aID) as Domain;
		}

		internal Description.Domain GetDescriptionDomain(long aID)
		{
			Description.Domain d;
			if (!fDomains.TryGetValue(aID, out d))
			{
				Domain data = GetDomain(aID);
				if (data == null)
					return null;
				d = new Description.Domain { ID = aID, Code = data.GetAsString("Code"), Name = data.GetAsString("Name") };
				fDomains[aID] = d;
			}
			return d;
		}

		/// <summary>The unit the current unit system shows the domain in, else the domain's source unit.</summary>
		public MeasureUnit GetDomainMeasureUnit(long aDomain)
		{
			if (aDomain == 0)
				return null;
			MeasureUnit mu = UnitSystem == null ? null : UnitSystem.GetMeasureUnit(aDomain);
			return mu ?? GetSourceUnit(aDomain);
		}

		/// <summary>The unit that source values of the domain are in.</summary>
		public MeasureUnit GetSourceUnit(long aDomain)
		{
			if (aDomain == 0 || !DataModel.Lists.Exists(x => x.Code == "DM_Domains"))
				return null;
			Domain d = GetDomain(aDomain);
			return d == null ? null : d.SourceUnit;
		}

		public MeasureUnit GetMeasureUnit(long aID)
		{
			foreach (Measure m in Measures)
			{
				DMObject mu = m.MeasureUnits.GetObject(aID);
				if (mu != null)
					return (MeasureUnit)mu;
			}
			throw new KeyNotFoundException("Measure unit " + aID + " is not in the reference data");
		}

		public string GetMUAbreviation(long aDomain)
		{
			MeasureUnit mu = GetDomainMeasureUnit(aDomain);
			return mu == null ? "" : mu.Abbreviaty;
		}
		#endregion

		#region Data files
		/// <summary>Loads a data file (see the format at the top of this file) into the top-level lists.</summary>
		public void LoadData(string aFile)
		{
			var links = new List<Tuple<DMLink, long>>();
			var loaded = new List<DMObject>();
			fLoading = true;
			try
			{
				foreach (XElement l in XDocument.Load(aFile).Root.Elements("List"))
					LoadList(GetObjects(Attr(l, "Code")), l, links, loaded);
				foreach (var t in links)
					t.Item1.LoadID(t.Item2);
				foreach (DMObject o in loaded)
					o.NewSingleChilds();
			}
			finally
			{
				fLoading = false;
			}
			LastModification++;
			LastDataModification++;
		}

		void LoadList(DMObjectList aList, XElement aElement, List<Tuple<DMLink, long>> aLinks, List<DMObject> aLoaded)
		{
			foreach (XElement x in aElement.Elements("Object"))
			{
				Entity entity = Attr(x, "Entity") == null ? aList.Descriptor.Target : DataModel.GetEntity(Attr(x, "Entity"));
				DMObject o = CreateObject(aList, entity, aList.Items.Count, Attr(x, "ID") == null ? (long?)null : long.Parse(Attr(x, "ID"), CultureInfo.InvariantCulture));
				o.Status = eObjectStatus.Normal;
				aLoaded.Add(o);
				foreach (XElement v in x.Elements("Value"))
				{
					Attribute a = entity.Attributes[Attr(v, "Code")];
					o.LoadValue(a, v.Value);
				}
				foreach (XElement k in x.Elements("Link"))
					aLinks.Add(Tuple.Create(o.GetLink(Attr(k, "Code")), long.Parse(Attr(k, "ID"), CultureInfo.InvariantCulture)));
				foreach (XElement c in x.Elements("List"))
					LoadList(o.Childs(Attr(c, "Code")), c, aLinks, aLoaded);
			}
		}
		#endregion
	}

	/// <summary>The journal of modifications, undone back to a mark.</summary>
	public class ModificationList
	{
		readonly List<Action> fUndo = new List<Action>();
		readonly List<Tuple<int, int, string>> fGroups = new List<Tuple<int, int, string>>();
		readonly Action fChanged;

		internal ModificationList(Action aChanged) { fChanged = aChanged; }

		public int Count { get { return fUndo.Count; } }
		internal void Add(Action aUndo) { fUndo.Add(aUndo); }

		/// <summary>Marks the modifications from aFrom on as one step named aCaption.</summary>
		public void MarkAsGroup(int aFrom, string aCaption)
		{
			fGroups.Add(Tuple.Create(aFrom, fUndo.Count, aCaption));
		}

		/// <summary>Undoes the modifications back to aIndex.</summary>
		public void UndoTo(int aIndex)
		{
			while (fUndo.Count > aIndex)
			{
				Action undo = fUndo[fUndo.Count - 1];
				fUndo.RemoveAt(fUndo.Count - 1);
				undo();
				fChanged();
			}
			fGroups.RemoveAll(g => g.Item2 > aIndex);
		}
	}

	/// <summary>Where the data comes from; the stand-in works on files, with no database connection.</summary>
	public class DataSourceInfo
	{
		public bool Connected { get { return false; } }
	}
}
