/*
 * Link whose target comes from the overridable DoGetObject and is cached until the owner's data
 * manager LastModification changes; without an owner it recomputes on every access.
 */
using System.Collections.Generic;
using Kernel.Data;
using Kernel.Description;

namespace DataModel
{
	public class DMCalcLink : DMLink
	{
		protected override DMObject GetObject()
		{
			if (Owner != null && Owner.List.DataManager.LastModification == DMLastModification)
			{
				return LinkObject;
			}
			LinkObject = DoGetObject();
			DMLastModification = this.Owner != null ? Owner.List.DataManager.LastModification : -1;
			return LinkObject;
		}

		protected virtual DMObject DoGetObject()
		{
			return null;
		}

		private int DMLastModification = -1;
		private DMObject LinkObject;

		public DMCalcLink(DMObject aOwner, RelationShip aDescriptor)
			: base(aOwner, aDescriptor) { }
	}
}
