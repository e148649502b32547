/*
 * Base for a mud action's detail object. Each hook here is an empty virtual that a subclass
 * overrides to act on the circulation system, or to add to inventory, product costs, volume
 * accounting or received and returned muds.
 */
using System.Collections.Generic;
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel {
	public class CustomActionDetail: DMObject {
		public CustomActionDetail( DMObjectList aList ): base( aList ) {
		}

		public MudAction Owner {
			get { return base.Owner as MudAction; }
		}

		public virtual string GetName() {
			// The default name is that of the descriptor of the list that holds this object.
			return List.Descriptor.Name;
		}

		public virtual void ApplyToCS( CirculationSystem aSystem ) {
		}

		public virtual void AddToInventory( DMObjectList aInventory ) {
		}

		public virtual void AddToProductsCost( DMObjectList aProductsCost ) {
		}

		public virtual void AddToVolumeAccounting( VolumeAccounting aVolumeAccounting ) {
		}

		public virtual void AddToReceivedMuds( DMObjectList aRecievedMuds ) {
		}

		public virtual void AddToReturnedMuds( DMObjectList aReturnedMuds ) {
		}

	}
}
