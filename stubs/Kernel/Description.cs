// Stand-in for the Kernel host framework (not available): the metadata description types.
// Entities, attributes, relationships, business rules and domains are read from the plain XML
// metadata file that ships in src/ (see MetadataLoader in DataManager.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using Kernel.Data;

namespace Kernel.Description
{
	public class CustomDescription
	{
		public string Code { get; internal set; }
		public string Name { get; internal set; }
		public override string ToString() { return Name; }
	}

	public class Domain : CustomDescription
	{
		public long ID { get; internal set; }
	}

	public class Attribute : CustomDescription
	{
		public Entity Entity { get; internal set; }
		public int Index { get; internal set; }
		public string Type { get; internal set; }
		public bool Calculated { get; internal set; }
		public long DomainID { get; internal set; }
		public string[] ValueList { get; internal set; }
		/// <summary>The stored value a new object starts with (metadata Default), else null.</summary>
		public string DefaultValue { get; internal set; }
		public AttachedBusinessRules AttachedBusinessRules { get; } = new AttachedBusinessRules();
		internal System.Reflection.MethodInfo Calculator;

		public Domain Domain { get { return Entity.DataManager.GetDescriptionDomain(DomainID); } }

		public MeasureUnit GetMeasureUnit(DataManager aDataManager)
		{
			return aDataManager.GetDomainMeasureUnit(DomainID);
		}

		public string GetNameWithMU(DataManager aDataManager)
		{
			MeasureUnit mu = GetMeasureUnit(aDataManager);
			return mu == null ? Name : Name + ", " + mu.Abbreviaty;
		}
	}

	public enum RelationShipKind { Link, List, CalcList }

	public class RelationShip : CustomDescription
	{
		/// <summary>The entity that holds the relationship: a list's or a link's owner.</summary>
		public Entity Owner { get; internal set; }
		/// <summary>The entity of the objects held: a list's rows, a link's object.</summary>
		public Entity Target { get; internal set; }
		/// <summary>The "one" side: a list's owner, a link's target.</summary>
		public Entity Entity_1 { get { return IsLink ? Target : Owner; } }
		/// <summary>The "many" side: a list's rows, a link's owner.</summary>
		public Entity Entity_2 { get { return IsLink ? Owner : Target; } }
		public RelationShipKind Kind { get; internal set; }
		public bool IsLink { get { return Kind == RelationShipKind.Link; } }
		/// <summary>A child list that always holds exactly one object, made together with its owner.</summary>
		public bool Single { get; internal set; }
		public AttachedBusinessRules AttachedBusinessRules { get; } = new AttachedBusinessRules();
		internal Type Realisation;
	}

	public class BusinessRule : CustomDescription
	{
		internal Type Realisation;
		CustomBusinessRule fRealisation;

		public CustomBusinessRule GetRealisation()
		{
			if (fRealisation == null)
			{
				if (Realisation == null)
					throw new InvalidOperationException("Business rule " + Code + " has no realisation");
				fRealisation = (CustomBusinessRule)Activator.CreateInstance(Realisation);
			}
			return fRealisation;
		}
	}

	public class AttachedBusinessRule
	{
		public BusinessRule BusinessRule { get; internal set; }
		/// <summary>Checked when an object is deleted (metadata Event="Delete") instead of on its values.</summary>
		public bool OnDelete { get; internal set; }
		/// <summary>A rule of a list about adding to it (metadata Event="Add"): checked by New, not listed as a failure of the owner.</summary>
		public bool OnAdd { get; internal set; }
	}

	public class AttachedBusinessRules : IEnumerable
	{
		internal readonly List<AttachedBusinessRule> Items = new List<AttachedBusinessRule>();
		public int Count { get { return Items.Count; } }

		public AttachedBusinessRule this[string aCode]
		{
			get
			{
				AttachedBusinessRule abr = Items.Find(x => x.BusinessRule.Code == aCode);
				if (abr == null)
					throw new KeyNotFoundException("Business rule " + aCode + " is not attached");
				return abr;
			}
		}

		public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
	}

	public class AttributeCollection : IEnumerable
	{
		internal readonly List<Attribute> Items = new List<Attribute>();
		readonly Dictionary<string, Attribute> fByCode = new Dictionary<string, Attribute>();
		public int Count { get { return Items.Count; } }

		internal void Add(Attribute aAttribute)
		{
			aAttribute.Index = Items.Count;
			Items.Add(aAttribute);
			fByCode[aAttribute.Code] = aAttribute;
		}

		public Attribute this[int aIndex] { get { return Items[aIndex]; } }

		public Attribute this[string aCode]
		{
			get
			{
				Attribute a;
				if (!fByCode.TryGetValue(aCode, out a))
					throw new KeyNotFoundException("Attribute " + aCode + " is not described");
				return a;
			}
		}

		public Attribute Find(string aCode)
		{
			Attribute a;
			return fByCode.TryGetValue(aCode, out a) ? a : null;
		}

		public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
	}

	public class Entity : CustomDescription
	{
		public DataManager DataManager { get; internal set; }
		public string[] Key { get; internal set; }
		public AttributeCollection Attributes { get; } = new AttributeCollection();
		public AttachedBusinessRules AttachedBusinessRules { get; } = new AttachedBusinessRules();
		internal readonly List<RelationShip> RelationShips = new List<RelationShip>();
		internal Type Realisation;

		public RelationShip GetRS(string aCode)
		{
			RelationShip rs = FindRS(aCode);
			if (rs == null)
				throw new KeyNotFoundException("Relationship " + aCode + " is not described for " + Code);
			return rs;
		}

		public RelationShip FindRS(string aCode)
		{
			return RelationShips.Find(x => x.Code == aCode);
		}

		/// <summary>The entity's relationships in metadata order.</summary>
		public IEnumerable<RelationShip> AllRelationShips()
		{
			return RelationShips;
		}
	}

	public class BusinessRuleCollection
	{
		internal readonly Dictionary<string, BusinessRule> Items = new Dictionary<string, BusinessRule>();

		public BusinessRule this[string aCode]
		{
			get
			{
				BusinessRule br;
				if (!Items.TryGetValue(aCode, out br))
					throw new KeyNotFoundException("Business rule " + aCode + " is not described");
				return br;
			}
		}
	}

	public class DataModelDescription
	{
		public BusinessRuleCollection BusinessRules { get; } = new BusinessRuleCollection();
		public readonly Dictionary<string, Entity> Entities = new Dictionary<string, Entity>();
		/// <summary>Relationships by code; one code may be declared for several owners.</summary>
		public readonly Dictionary<string, List<RelationShip>> RelationShips = new Dictionary<string, List<RelationShip>>();
		public readonly List<RelationShip> Lists = new List<RelationShip>();

		public Entity GetEntity(string aCode)
		{
			Entity e;
			if (!Entities.TryGetValue(aCode, out e))
				throw new KeyNotFoundException("Entity " + aCode + " is not described");
			return e;
		}
	}
}
