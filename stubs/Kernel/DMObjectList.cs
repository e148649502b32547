// Stand-in for the Kernel host framework (not available): child lists, top-level lists and
// calculated lists of the data model.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Kernel.Description;
using Attribute = Kernel.Description.Attribute;

namespace Kernel.Data
{
	public class DMObjectList : IList
	{
		internal readonly List<DMObject> Items = new List<DMObject>();

		public DMObjectList(DataManager aDataManager, DMObject aOwner, RelationShip aDescriptor)
		{
			DataManager = aDataManager;
			Owner = aOwner;
			Descriptor = aDescriptor;
		}

		public DataManager DataManager { get; }
		public DMObject Owner { get; }
		public RelationShip Descriptor { get; }

		/// <summary>A calculated list, or a list below an object of one (see DMObject.IsCalculated).</summary>
		internal bool IsCalculated { get { return this is DMCalcObjectList || (Owner != null && Owner.IsCalculated); } }

		/// <summary>Read access: a calculated list brings itself up to date first.</summary>
		internal virtual void Touch() { }

		public int Count { get { Touch(); return Items.Count; } }
		public DMObject this[int aIndex] { get { Touch(); return Items[aIndex]; } }
		public DMObject First { get { Touch(); return Items.Count == 0 ? null : Items[0]; } }
		public DMObject Last { get { Touch(); return Items.Count == 0 ? null : Items[Items.Count - 1]; } }
		public int IndexOf(DMObject aObject) { return Items.IndexOf(aObject); }

		public IEnumerator GetEnumerator()
		{
			Touch();
			return Items.ToArray().GetEnumerator();
		}

		public DMObject GetObject(long aID)
		{
			Touch();
			return Items.Find(o => o.ID == aID);
		}

		public DMObject New()
		{
			return New(Items.Count);
		}

		/// <summary>
		/// Adds a new object at aIndex. The rules attached to the list's relationship are checked
		/// on the list first: a failing one refuses the addition with its message.
		/// </summary>
		public DMObject New(int aIndex)
		{
			return Add(aIndex, Descriptor.Target, o =>
			{
				o.SetDefaults();
				o.NewSingleChilds();
				o.FillNew();
				if (Owner != null)
					Owner.FillNewChild(o);
			});
		}

		/// <summary>
		/// The host's Copy: a copy of aSource added at the end of the list. The copy takes the
		/// source's values and is settled by its CopyComplite before it joins the list, so the list's
		/// Last is still the object before it; a copy is no edit, so no attribute-changing rules apply.
		/// </summary>
		public DMObject Copy(DMObject aSource)
		{
			DMObject copy = Add(-1, aSource.Descriptor, o =>
			{
				o.Copying = true;
				try { aSource.CopyTo(o); }
				finally { o.Copying = false; }
			});
			Insert(Items.Count, copy);
			return copy;
		}

		/// <summary>An imported object, made as a file has it: its defaults and single child lists, with
		/// no rules of the list and no fills of the user's New (its values come from the import).</summary>
		internal DMObject NewImported()
		{
			return Add(Items.Count, Descriptor.Target, o => { o.SetDefaults(); o.NewSingleChilds(); }, false);
		}

		/// <summary>Makes an object at aIndex (-1: outside the list) and fills it; a failing fill leaves nothing.</summary>
		DMObject Add(int aIndex, Entity aEntity, Action<DMObject> aFill, bool aRules = true)
		{
			if (Descriptor != null && aRules)
				foreach (AttachedBusinessRule abr in Descriptor.AttachedBusinessRules)
				{
					CustomBusinessRule r = abr.BusinessRule.GetRealisation();
					if (!(r is IAttributeChangingBR) && !r.Check(abr.BusinessRule, this))
						throw new ObjectListCustomException(this, r.GetMessage(abr.BusinessRule, this));
				}
			int mark = DataManager.Modifications.Count;
			DMObject o = DataManager.CreateObject(this, aEntity, aIndex, null);
			o.Status = eObjectStatus.New;
			try
			{
				aFill(o);
			}
			catch
			{
				DataManager.Modifications.UndoTo(mark);
				Items.Remove(o);
				o.Status = eObjectStatus.Deleted;
				throw;
			}
			return o;
		}

		internal void Insert(int aIndex, DMObject aObject)
		{
			Items.Insert(Math.Min(aIndex, Items.Count), aObject);
			DataManager.Modified(() => Items.Remove(aObject), IsCalculated);
		}

		public void Remove(DMObject aObject)
		{
			int i = Items.IndexOf(aObject);
			if (i < 0)
				return;
			Items.RemoveAt(i);
			aObject.Status = eObjectStatus.Deleted;
			DataManager.Modified(() => { Items.Insert(i, aObject); aObject.Status = eObjectStatus.Normal; }, IsCalculated);
		}

		public void Clear()
		{
			foreach (DMObject o in Items.ToArray())
				Remove(o);
		}

		string fError = "";

		/// <summary>Error text of the last calculation ("" when fine); reading it brings a calculated list up to date.</summary>
		public string Error { get { Touch(); return fError; } internal set { fError = value ?? ""; } }

		public IEnumerable GetList() { return this; }

		/// <summary>Brings the list's rows up to date (a calculated list calculates).</summary>
		public void ReadData() { Touch(); }

		/// <summary>Copies the objects into aTarget by position, adding rows that are missing and
		/// deleting surplus ones, so that aTarget ends with the same rows.</summary>
		public void CopyTo(DMObjectList aTarget, bool aDeep = true)
		{
			DMObject[] source = Items.ToArray();
			for (int i = 0; i < source.Length; i++)
				source[i].CopyTo(i < aTarget.Items.Count ? aTarget.Items[i] : aTarget.New(), aDeep);
			while (aTarget.Items.Count > source.Length)
				aTarget.Remove(aTarget.Items[aTarget.Items.Count - 1]);
		}

		/// <summary>Sum of the attribute over the rows aFrom..aTo; with aCatchError a failing value counts as 0.</summary>
		public double SumDouble(string aCode, int aFrom, int aTo, bool aSource, bool aCatchError)
		{
			double sum = 0;
			for (int i = Math.Max(aFrom, 0); i <= aTo && i < Count; i++)
			{
				try { sum += this[i].GetDouble(aCode, aSource) ?? 0; }
				catch (Exception) when (aCatchError) { }
			}
			return sum;
		}

		public double SumDouble(string aCode, bool aSource)
		{
			return SumDouble(aCode, 0, Count - 1, aSource, false);
		}

		#region IList, read-only: objects come in through New
		object IList.this[int aIndex] { get { return this[aIndex]; } set { throw new NotSupportedException(); } }
		bool IList.IsReadOnly { get { return true; } }
		bool IList.IsFixedSize { get { return false; } }
		int IList.Add(object aValue) { throw new NotSupportedException(); }
		void IList.Insert(int aIndex, object aValue) { throw new NotSupportedException(); }
		void IList.Remove(object aValue) { Remove(aValue as DMObject); }
		void IList.RemoveAt(int aIndex) { Remove(this[aIndex]); }
		bool IList.Contains(object aValue) { Touch(); return Items.Contains(aValue as DMObject); }
		int IList.IndexOf(object aValue) { Touch(); return Items.IndexOf(aValue as DMObject); }
		void ICollection.CopyTo(Array aArray, int aIndex) { Touch(); ((ICollection)Items).CopyTo(aArray, aIndex); }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return Items; } }
		#endregion
	}

	public class DMCalcObjectList : DMObjectList
	{
		int fStamp = -1;
		bool fCalculating;

		public DMCalcObjectList(DataManager aDataManager, DMObject aOwner, RelationShip aDescriptor)
			: base(aDataManager, aOwner, aDescriptor)
		{
		}

		public Exception Exception { get; set; }

		/// <summary>Whether the old rows are dropped before InternalCalculate.</summary>
		public virtual bool ClearOld { get { return true; } }

		/// <summary>Whether the list must be calculated again; by default when data changed since.</summary>
		protected virtual bool Recalculate()
		{
			return fStamp != DataManager.LastDataModification;
		}

		protected virtual void InternalCalculate() { }

		/// <summary>Calculates the list now (a read calculates it only when Recalculate says so).</summary>
		public void Calculate()
		{
			Calculate(true);
		}

		void Calculate(bool aForce)
		{
			if (fCalculating)
				return;
			fCalculating = true;
			try
			{
				if (aForce || Recalculate())
				{
					if (ClearOld)
						Clear();
					InternalCalculate();
				}
				Exception = null;
				Error = null;
			}
			catch (Exception e)
			{
				var ex = new CalcObjectListException(this, e);
				Exception = ex;
				Error = e.Message;
				throw ex;
			}
			finally
			{
				fStamp = DataManager.LastDataModification;
				fCalculating = false;
			}
		}

		internal override void Touch()
		{
			if (fCalculating || fStamp == DataManager.LastDataModification)
				return;
			try { Calculate(false); }
			catch (CalcObjectListException) { }
		}
	}
}
