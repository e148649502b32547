// Stand-in for the Kernel host framework (not available): a link from an object to another
// object. A realisation of the link's relationship code filters candidates and reacts to changes.
using System;
using System.Collections.Generic;
using Kernel.Description;

namespace Kernel.Data
{
	public class DMLink
	{
		DMObject fObject;
		long? fPendingID;	// id of a loaded link not yet resolved (0 is a valid id, e.g. pckt_None)

		public DMLink(DMObject aOwner, RelationShip aDescriptor)
		{
			Owner = aOwner;
			Descriptor = aDescriptor;
		}

		public DMObject Owner { get; }
		public RelationShip Descriptor { get; }

		/// <summary>The linked object; a realisation may compute it instead of storing it.</summary>
		protected virtual DMObject GetObject()
		{
			if (fObject == null && fPendingID != null)
			{
				fObject = Owner.DataManager.FindObject(Descriptor.Target, fPendingID.Value);
				fPendingID = null;
			}
			if (fObject != null && fObject.Status == eObjectStatus.Deleted)
				fObject = null;
			return fObject;
		}

		public DMObject Object
		{
			get { return GetObject(); }
			set
			{
				DMObject old = GetObject();
				if (old == value)
					return;
				if (value != null && !CanBeUsed(value))
					throw new ObjectCustomException(Owner, "'" + value + "' cannot be used for " + Descriptor.Name);
				int mark = Owner.DataManager.Modifications.Count;
				fObject = value;
				fPendingID = null;
				Owner.DataManager.Modified(() => fObject = old, Owner.IsCalculated);
				try
				{
					OnLinkChanged(old);
				}
				catch
				{
					// a change that its own reaction refuses is undone with what the reaction did
					Owner.DataManager.Modifications.UndoTo(mark);
					throw;
				}
			}
		}

		/// <summary>ID of the linked object; -1 for an empty link (0 is a valid ID).</summary>
		public long ObjectID
		{
			get { DMObject o = GetObject(); return o == null ? -1 : o.ID; }
		}

		/// <summary>Sets the stored object as a copy does: no filter, no reaction.</summary>
		internal void Assign(DMObject aObject)
		{
			DMObject old = fObject;
			long? oldID = fPendingID;
			fObject = aObject;
			fPendingID = null;
			Owner.DataManager.Modified(() => { fObject = old; fPendingID = oldID; }, Owner.IsCalculated);
		}

		internal void LoadID(long aID) { fPendingID = aID; fObject = null; }

		protected virtual void OnLinkChanged(DMObject aOldValue) { }

		/// <summary>All candidates: the objects of the target entity.</summary>
		public virtual DMObjectList GetList()
		{
			return Owner.DataManager.GetAllObjects(Descriptor.Target);
		}

		protected virtual bool InternalCanBeUsed(DMObject aObject) { return true; }

		/// <summary>An empty value can always be used; else the link's own filter, then the link owner and each of its owners up the chain may refuse.</summary>
		public bool CanBeUsed(DMObject aObject)
		{
			if (aObject == null)
				return true;
			if (aObject.Descriptor != Descriptor.Target || !InternalCanBeUsed(aObject))
				return false;
			for (DMObject o = Owner; o != null; o = o.Owner)
				if (!o.InternalCanBeUsedBy(this, aObject))
					return false;
			return true;
		}

		/// <summary>The candidates that can be used; none when GetList gives no list.</summary>
		public DMObjectList GetVariants()
		{
			DMObjectList result = new DMObjectList(Owner.DataManager, null, Descriptor);
			DMObjectList list = GetList();
			if (list != null)
				foreach (DMObject o in list)
					if (CanBeUsed(o))
						result.Items.Add(o);
			return result;
		}

		public virtual string GetErrorObjectSearching()
		{
			return "No " + Descriptor.Target.Name + " found for " + Descriptor.Name;
		}
	}
}
