// Stand-in for the Kernel host framework (not available): the object of the data model.
//
// Conventions kept throughout the stand-in:
// - Values are stored in source (base, SI-like) units. The bool of GetDouble/GetValue/SetValue
//   (aSource) tells whether the caller reads or writes source units (true) or the units of the
//   DataManager's current UnitSystem for the attribute's domain (false, the default).
//   CalculateSource(code, value) likewise takes a value in the current unit system's unit and
//   gives the stored source value (the virtual CalculateSource(Attribute, value) only coerces).
// - An attribute is calculated when the metadata says so; its value is the result of the
//   realisation's public `object GetX()`, evaluated through the virtual GetSourceValue and
//   cached until DataManager.LastModification changes.
// - obj["X"] gives the error text of reading X ("" when it reads fine). Reading the value of a
//   calculated attribute whose calculation fails gives null (GetSourceValue with aCatchError), as
//   the code's `X == null` / `this["X"]` pairs expect; GetSourceValue(code) still throws.
// - Filling a calculated list and setting the values of its objects is no change of the data (see
//   IsCalculated): no undo, and calculated lists do not recalculate for it; only the attribute
//   caches go stale.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Kernel.Description;
using Attribute = Kernel.Description.Attribute;

namespace Kernel.Data
{
	public enum eObjectStatus { Normal, New, Deleted }

	public class DMObject : IComparable
	{
		[ThreadStatic] internal static Entity PendingEntity;
		/// <summary>The error of the first calculation read as null inside the calculation running now.</summary>
		[ThreadStatic] static string tInnerFailure;

		readonly object[] fValues;
		readonly string[] fErrors;
		readonly object[] fCache;
		readonly int[] fCacheStamp;
		readonly bool[] fCalculating;
		readonly Dictionary<string, DMObjectList> fChilds = new Dictionary<string, DMObjectList>();
		readonly Dictionary<string, DMLink> fLinks = new Dictionary<string, DMLink>();
		/// <summary>InternalFillNew is running: filling a new object runs no value-change reaction.</summary>
		bool fFilling;
		/// <summary>The host's Copy is filling and settling this copy: no attribute-changing rules.</summary>
		internal bool Copying;

		public DMObject(DMObjectList aList)
		{
			List = aList;
			DataManager = aList.DataManager;
			Descriptor = PendingEntity ?? aList.Descriptor.Target;
			PendingEntity = null;
			int n = Descriptor.Attributes.Count;
			fValues = new object[n];
			fErrors = new string[n];
			fCache = new object[n];
			fCacheStamp = new int[n];
			fCalculating = new bool[n];
			for (int i = 0; i < n; i++)
				fCacheStamp[i] = -1;
		}

		#region Identity
		public DataManager DataManager { get; }
		public Entity Descriptor { get; }
		public DMObjectList List { get; internal set; }
		public DMObject Owner { get { return List == null ? null : List.Owner; } }
		public int Index { get { return List == null ? -1 : List.IndexOf(this); } }
		public long ID { get; internal set; }
		public eObjectStatus Status { get; internal set; }

		/// <summary>
		/// Part of a calculation result: held in a calculated list (or below an object that is). Its
		/// changes are no modification of the data: no undo, LastDataModification unchanged (only the
		/// attribute caches, kept by LastModification, go stale).
		/// </summary>
		internal bool IsCalculated { get { return List != null && List.IsCalculated; } }

		public DMObject GetParent(string aEntityCode)
		{
			for (DMObject o = Owner; o != null; o = o.Owner)
				if (o.Descriptor.Code == aEntityCode)
					return o;
			return null;
		}

		public virtual int CompareTo(object aOther)
		{
			DMObject o = aOther as DMObject;
			return o == null ? 1 : ID.CompareTo(o.ID);
		}

		public override string ToString()
		{
			Attribute name = Descriptor.Attributes.Find("Name");
			if (name != null)
			{
				try { return GetAsString("Name"); }
				catch (Exception) { }
			}
			return Descriptor.Code + " " + ID;
		}
		#endregion

		#region Values
		Attribute Attr(string aCode) { return Descriptor.Attributes[aCode]; }

		/// <summary>Source value of the attribute at aIndex; a calculated one runs its GetX().</summary>
		public virtual object GetSourceValue(int aIndex, bool aCatchError)
		{
			Attribute attr = Descriptor.Attributes[aIndex];
			if (!attr.Calculated)
				return fValues[aIndex];
			int stamp = DataManager.LastModification;
			if (fCacheStamp[aIndex] == stamp && fErrors[aIndex] == null)
				return fCache[aIndex];
			if (fCalculating[aIndex])
				throw new ObjectValueCustomException(this, attr.Code, "Circular calculation of " + attr.Name);
			fCalculating[aIndex] = true;
			string outerFailure = tInnerFailure;
			tInnerFailure = null;
			try
			{
				MethodInfo m = DataManager.GetCalculator(this, attr);
				object v = Coerce(attr, m.Invoke(this, null));
				fErrors[aIndex] = null;
				if (DataManager.LastModification == stamp)
				{
					fCache[aIndex] = v;
					fCacheStamp[aIndex] = stamp;
				}
				return v;
			}
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				// A calculation that fails only because a value it read was null through a failed
				// calculation reports that calculation's error.
				bool fromInner = inner is InvalidOperationException && tInnerFailure != null;
				fErrors[aIndex] = fromInner ? tInnerFailure : inner.Message;
				if (aCatchError)
				{
					outerFailure = outerFailure ?? fErrors[aIndex];
					return null;
				}
				if (fromInner)
					throw new ObjectValueCustomException(this, attr.Code, fErrors[aIndex], inner);
				if (inner == e)
					throw;
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(inner).Throw();
				return null;
			}
			finally
			{
				fCalculating[aIndex] = false;
				tInnerFailure = outerFailure;
			}
		}

		public object GetSourceValue(string aCode)
		{
			return GetSourceValue(Attr(aCode).Index, false);
		}

		/// <summary>Error text of reading the attribute (or of searching the object of the link) with that code: "" when it reads fine.</summary>
		public string this[string aCode]
		{
			get
			{
				RelationShip rs = Descriptor.Attributes.Find(aCode) == null ? Descriptor.FindRS(aCode) : null;
				if (rs != null && rs.IsLink)
					return GetLink(rs).Object == null ? GetLink(rs).GetErrorObjectSearching() : "";
				Attribute attr = Attr(aCode);
				fErrors[attr.Index] = null;
				try
				{
					GetSourceValue(attr.Index, false);
				}
				catch (Exception e)
				{
					return e.Message;
				}
				return fErrors[attr.Index] ?? "";
			}
		}

		public object GetValue(string aCode) { return GetValue(Attr(aCode), false); }
		public object GetValue(string aCode, bool aSource) { return GetValue(Attr(aCode), aSource); }

		public object GetValue(Attribute aAttribute, bool aSource)
		{
			object v = GetSourceValue(aAttribute.Index, true);
			if (aAttribute.Type == "file")
				return new FileData(this, aAttribute, v as byte[]);
			if (aSource || v == null || !IsNumber(v))
				return v;
			Description.Domain d = GetDomain(aAttribute);
			return d == null || DataManager.UnitSystem == null ? v : DataManager.UnitSystem.GetValueInUS(d.ID, Convert.ToDouble(v, CultureInfo.InvariantCulture));
		}

		/// <summary>The value in the given measure unit (a value with no domain is taken as a base value).</summary>
		public object GetValue(string aCode, long aMeasureUnit)
		{
			Attribute attr = Attr(aCode);
			object v = GetSourceValue(attr.Index, true);
			if (v == null)
				return null;
			Description.Domain d = GetDomain(attr);
			MeasureUnit source = d == null ? null : DataManager.GetSourceUnit(d.ID);
			double b = Convert.ToDouble(v, CultureInfo.InvariantCulture);
			return DataManager.GetMeasureUnit(aMeasureUnit).FromBase(source == null ? b : source.ToBase(b));
		}

		public double? GetDouble(string aCode, bool aSource = false)
		{
			object v = GetValue(aCode, aSource);
			return v == null ? (double?)null : Convert.ToDouble(v, CultureInfo.InvariantCulture);
		}

		public int? GetInt32(string aCode, bool aSource = false)
		{
			object v = GetValue(aCode, aSource);
			return v == null ? (int?)null : Convert.ToInt32(v, CultureInfo.InvariantCulture);
		}

		public byte? GetByte(string aCode, bool aSource = false)
		{
			object v = GetValue(aCode, aSource);
			return v == null ? (byte?)null : Convert.ToByte(v, CultureInfo.InvariantCulture);
		}

		public bool? GetBoolean(string aCode, bool aSource = false)
		{
			object v = GetValue(aCode, aSource);
			return v == null ? (bool?)null : Convert.ToBoolean(v, CultureInfo.InvariantCulture);
		}

		public string GetAsString(string aCode)
		{
			object v = GetValue(aCode, false);
			if (v == null)
				return "";
			// An attribute with a value list shows the text of the item its value indexes.
			string[] items = Attr(aCode).ValueList;
			if (items != null && (v is byte || v is int || v is long) && Convert.ToInt64(v) >= 0 && Convert.ToInt64(v) < items.Length)
				return items[Convert.ToInt64(v)];
			return v is IFormattable ? ((IFormattable)v).ToString(null, CultureInfo.InvariantCulture) : v.ToString();
		}

		/// <summary>The display text of the attribute's value (an item of its value list).</summary>
		public string GetLabel(string aCode)
		{
			return GetAsString(aCode);
		}

		public System.Drawing.Image GetImage(string aCode)
		{
			byte[] data = GetValue(aCode, true) as byte[];
			if (data == null)
				return null;
			return System.Drawing.Image.FromStream(new System.IO.MemoryStream(data));
		}

		public void SetValue(string aCode, object aValue, bool aSource = false)
		{
			Attribute attr = Attr(aCode);
			if (attr.Calculated)
				throw new ObjectValueCustomException(this, aCode, attr.Name + " is calculated and cannot be set");
			object v = aSource ? CalculateSource(attr, aValue) : CalculateSource(aCode, aValue);
			// Setting the value an attribute already has is no change: no rules, no modification.
			if (Equals(fValues[attr.Index], v))
				return;
			foreach (AttachedBusinessRule abr in attr.AttachedBusinessRules)
			{
				if (Copying)
					break;
				IAttributeChangingBR br = abr.BusinessRule.GetRealisation() as IAttributeChangingBR;
				if (br != null && !br.Check(this, attr, v))
					throw new ObjectValueCustomException(this, aCode, abr.BusinessRule.GetRealisation().GetMessage(abr.BusinessRule, this));
			}
			Store(attr, v);
		}

		void Store(Attribute aAttribute, object aValue)
		{
			object old = fValues[aAttribute.Index];
			if (Equals(old, aValue))
				return;
			fValues[aAttribute.Index] = aValue;
			DataManager.Modified(() => fValues[aAttribute.Index] = old, IsCalculated);
			if (!fFilling)
				OnValueChange(aAttribute, old);
		}

		/// <summary>Gives a new object the Default values of the metadata.</summary>
		internal void SetDefaults()
		{
			foreach (Attribute a in Descriptor.Attributes)
				if (a.DefaultValue != null && !a.Calculated)
					LoadValue(a, a.DefaultValue);
		}

		internal void LoadValue(Attribute aAttribute, object aValue)
		{
			fValues[aAttribute.Index] = Coerce(aAttribute, aValue);
		}

		/// <summary>Turns a given value into the attribute's stored (source) value.</summary>
		public virtual object CalculateSource(Attribute aAttribute, object aValue)
		{
			return Coerce(aAttribute, aValue);
		}

		/// <summary>The stored (source) value of a value given as the user sees it: a number in the
		/// current unit system's unit of the attribute's domain is converted to the domain's source unit.</summary>
		public object CalculateSource(string aCode, object aValue)
		{
			Attribute attr = Attr(aCode);
			Description.Domain d = GetDomain(attr);
			if (aValue != null && IsNumber(aValue) && d != null && DataManager.UnitSystem != null)
				aValue = DataManager.UnitSystem.GetValueFromUS(d.ID, Convert.ToDouble(aValue, CultureInfo.InvariantCulture));
			return CalculateSource(attr, aValue);
		}

		public virtual Description.Domain GetDomain(Attribute aAttribute)
		{
			return aAttribute.DomainID == 0 ? null : aAttribute.Domain;
		}

		protected virtual void OnValueChange(Attribute aAttribute, object aOldValue) { }

		internal static bool IsNumber(object v)
		{
			return v is double || v is float || v is int || v is long || v is short || v is byte || v is decimal;
		}

		internal static object Coerce(Attribute aAttribute, object v)
		{
			if (v == null || v is DBNull)
				return null;
			try
			{
				switch (aAttribute.Type)
				{
					case "double": return Convert.ToDouble(v, CultureInfo.InvariantCulture);
					case "int": return Convert.ToInt32(v, CultureInfo.InvariantCulture);
					case "long": return Convert.ToInt64(v, CultureInfo.InvariantCulture);
					case "byte": return Convert.ToByte(v, CultureInfo.InvariantCulture);
					case "bool": return Convert.ToBoolean(v, CultureInfo.InvariantCulture);
					case "string": return v is string ? v : Convert.ToString(v, CultureInfo.InvariantCulture);
					case "DateTime": return v is string ? DateTime.Parse((string)v, CultureInfo.InvariantCulture) : Convert.ToDateTime(v, CultureInfo.InvariantCulture);
					case "TimeSpan": return v is string ? TimeSpan.Parse((string)v, CultureInfo.InvariantCulture) : (TimeSpan)v;
					case "image":
					case "file":
						if (v is System.Drawing.Image)	// a picture set in code is stored as its PNG bytes
						{
							var ms = new System.IO.MemoryStream();
							((System.Drawing.Image)v).Save(ms, System.Drawing.Imaging.ImageFormat.Png);
							return ms.ToArray();
						}
						return v is string ? Convert.FromBase64String((string)v) : v;
					default: return v;
				}
			}
			catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
			{
				throw new ObjectValueCustomException(null, aAttribute.Code, "Value '" + v + "' is not a valid " + aAttribute.Type + " for " + aAttribute.Name, e);
			}
		}
		#endregion

		#region Childs and links
		public DMObjectList Childs(string aCode)
		{
			DMObjectList l;
			if (!fChilds.TryGetValue(aCode, out l))
			{
				RelationShip rs = Descriptor.GetRS(aCode);
				if (rs.IsLink)
					throw new InvalidOperationException(aCode + " is a link, not a child list");
				l = DataManager.CreateList(this, rs);
				fChilds[aCode] = l;
			}
			return l;
		}

		public DMLink GetLink(string aCode)
		{
			return GetLink(Descriptor.GetRS(aCode));
		}

		/// <summary>The link at aIndex among the entity's links, in metadata order.</summary>
		public DMLink GetLink(int aIndex)
		{
			int i = 0;
			foreach (RelationShip rs in Descriptor.AllRelationShips())
				if (rs.IsLink && i++ == aIndex)
					return GetLink(rs);
			throw new IndexOutOfRangeException("Entity " + Descriptor.Code + " has no link " + aIndex);
		}

		public DMLink GetLink(RelationShip aRelationShip)
		{
			DMLink l;
			if (!fLinks.TryGetValue(aRelationShip.Code, out l))
			{
				if (!aRelationShip.IsLink)
					throw new InvalidOperationException(aRelationShip.Code + " is not a link");
				l = DataManager.CreateLink(this, aRelationShip);
				fLinks[aRelationShip.Code] = l;
			}
			return l;
		}

		#endregion

		#region Copy, delete, find
		/// <summary>
		/// Copies the stored attributes and links (with aDeep also the child lists) into aTarget. An
		/// attribute is copied as the source presents it (GetSourceValue), and a copy is no edit: no
		/// attribute-changing rules; CopyComplite of the target settles what must differ. aMap, given
		/// by an import, gives the object each link of the target takes for the source's; an import
		/// is no copy, so no CopyComplite.
		/// </summary>
		public DMObject CopyTo(DMObject aTarget, bool aDeep = true, Func<DMObject, DMObject> aMap = null)
		{
			foreach (Attribute a in Descriptor.Attributes)
			{
				Attribute ta = aTarget.Descriptor.Attributes.Find(a.Code);
				if (a.Calculated || ta == null || ta.Calculated)
					continue;
				object v;
				try { v = GetSourceValue(a.Index, true); }
				catch (Exception) { v = fValues[a.Index]; }
				aTarget.Store(ta, v == null ? null : aTarget.CalculateSource(ta, v));
			}
			foreach (RelationShip rs in Descriptor.AllRelationShips())
			{
				if (aTarget.Descriptor.FindRS(rs.Code) == null)
					continue;
				if (rs.IsLink)
				{
					aTarget.GetLink(rs.Code).Assign(aMap == null ? GetLink(rs).Object : aMap(GetLink(rs).Object));
				}
				else if (aDeep && rs.Kind == RelationShipKind.List)
					Childs(rs.Code).CopyTo(aTarget.Childs(rs.Code), true);
			}
			if (aMap == null)	// an import takes the values as they are; a copy is settled
				aTarget.CopyComplite(this);
			return aTarget;
		}

		/// <summary>Called on the target once a copy is complete.</summary>
		protected virtual void CopyComplite(DMObject aSource) { }

		/// <summary>Removes the object from its list; a failing delete rule of its entity refuses it.</summary>
		public void Delete()
		{
			foreach (AttachedBusinessRule abr in Descriptor.AttachedBusinessRules)
			{
				CustomBusinessRule br = abr.BusinessRule.GetRealisation();
				if (abr.OnDelete && !br.Check(abr.BusinessRule, this))
					throw new ObjectCustomException(this, br.GetMessage(abr.BusinessRule, this));
			}
			if (List != null)
				List.Remove(this);
		}

		/// <summary>Index of the first object from aStart whose attributes or links named by aCodes hold aValues; -1 if none.</summary>
		public static int Find(DMObjectList aList, string[] aCodes, object[] aValues, int aStart)
		{
			for (int i = Math.Max(aStart, 0); i < aList.Count; i++)
			{
				DMObject o = aList[i];
				bool all = true;
				for (int k = 0; k < aCodes.Length && all; k++)
				{
					RelationShip rs = o.Descriptor.FindRS(aCodes[k]);
					object v = rs != null && rs.IsLink ? o.GetLink(rs).Object : o.GetValue(aCodes[k], true);
					all = IsNumber(v) && IsNumber(aValues[k])
						? Convert.ToDouble(v, CultureInfo.InvariantCulture) == Convert.ToDouble(aValues[k], CultureInfo.InvariantCulture)
						: Equals(v, aValues[k]);
				}
				if (all)
					return i;
			}
			return -1;
		}

		/// <summary>Another object of the same list with the same key (the entity's Key attributes), or null.</summary>
		public DMObject FindWithSameKey()
		{
			if (Descriptor.Key == null || List == null)
				return null;
			object[] values = Array.ConvertAll(Descriptor.Key, k => GetValue(k, true));
			for (int start = 0; ;)
			{
				int i = Find(List, Descriptor.Key, values, start);
				if (i < 0)
					return null;
				if (List[i] != this)
					return List[i];
				start = i + 1;
			}
		}
		#endregion

		#region Rules on links

		protected virtual bool CanBeUsed(DMLink aLink, DMObject aObject) { return true; }
		internal bool InternalCanBeUsedBy(DMLink aLink, DMObject aObject) { return CanBeUsed(aLink, aObject); }

		protected virtual void InternalFillNew() { }
		protected virtual void InternalFillNewChild(DMObject aChild) { }
		internal void FillNew()
		{
			fFilling = true;
			try { InternalFillNew(); }
			finally { fFilling = false; }
		}
		internal void FillNewChild(DMObject aChild) { InternalFillNewChild(aChild); }

		/// <summary>Makes the one object of each single child list (RelationShip Single="true") that is still empty.</summary>
		internal void NewSingleChilds()
		{
			foreach (RelationShip rs in Descriptor.AllRelationShips())
				if (rs.Single && rs.Kind == RelationShipKind.List && Childs(rs.Code).Count == 0)
					Childs(rs.Code).New();
		}
		#endregion
	}
}
