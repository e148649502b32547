#pragma warning disable 1591
namespace DataModel {
	using global::System;
	using global::Kernel;
	using global::Kernel.Data;
	using global::Kernel.Description;
	
	/// <summary>Тип базовой жидкости</summary>
	[RealisationOf("FluidBaseType")]
	public class FluidBaseType : DMObject {
		public String Name {
			get { return this.GetAsString("Name"); }
			set { base.SetValue("Name", value); }
		}
		public static Kernel.Data.DMObjectList Objects(Kernel.Data.DataManager dm) {
			return dm.GetObjects("DM_FluidBaseTypes");
		}
		/// <exclude/>
		public FluidBaseType(Kernel.Data.DMObjectList aList) : 
				base(aList) {
		}
	}
}
