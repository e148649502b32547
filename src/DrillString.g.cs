#pragma warning disable 1591
namespace DataModel {
	using global::System;
	using global::Kernel;
	using global::Kernel.Data;
	using global::Kernel.Description;
	
	/// <summary>Компоновка бурильной колонны</summary>
	[RealisationOf("DrillString")]
	public class DrillString : global::DataModel.ColumnPipe {
		/// <summary>Рейсы долот</summary>
		public global::DataModel.BitRun BitRun {
			get { return this.Owner as global::DataModel.BitRun; }
		}
		/// <summary>Фактические операции</summary>
		public global::DataModel.RigActivity RigActivity {
			get { return this.BitRun == null ? null : this.BitRun.RigActivity; }
		}
		/// <summary>Секционный разрез скважины</summary>
		public global::DataModel.WellSection WellSection {
			get { return this.RigActivity == null ? null : this.RigActivity.WellSection; }
		}
		/// <summary>Максимальная длина колонны в колонне</summary>
		public override Double? sMaxColumnLength {
			get {
				// Из свойств долот рейса измерить длину колонны в колонне
				var max = this.BitRun.Bit.sMDOut;
				if (max != null) {
					// Длина - это MD выхода долота
					return this.BitRun.Bit.sMDOut;
				} else {
					var length = 0.0;
					foreach (PipesSection section in this.PipesSections) {
						if (section != this.PipesSections.First) 
							length += section.sLength;
					}
					return length;
				}
			}
		}
		/// <summary>Секции бурильной колонны</summary>
		public override Kernel.Data.DMObjectList PipesSections {
			get { return this.Childs("DrillString_PipesSections"); }
		}
		/// <summary>Нужно ли рассчитывать первую секцию колонны</summary>
		public override Boolean IsFirstSectionPipeCalculated {
			get { return true; }
		}
		/// <exclude/>
		public override Boolean CanBeUsedPipeInColumn(global::DataModel.Pipe pipe) {
			return pipe != null && !((global::DataModel.Pipe) (pipe)).IsRiser & !((global::DataModel.Pipe) (pipe)).IsCasing;
		}
		/// <exclude/>
		public DrillString(Kernel.Data.DMObjectList aList) : 
				base(aList) {
		}
		/// <summary>Секции бурильной колонны</summary>
		public Kernel.Data.DMObjectList PipeSections {
			get { return Childs("DrillString_PipesSections"); }
		}
	}
}
