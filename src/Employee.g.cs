#pragma warning disable 1591
namespace DataModel {
	using global::System;
	using global::System.Drawing;
	using global::System.Windows.Forms;
	using global::Kernel;
	using global::Kernel.Data;
	using global::Kernel.Description;
	
	[RealisationOf("Employee")]
	public class Employee : DMObject {
		/// <summary>Должность сотрудника</summary>
		public JobRole JobRole {
			get { return this.GetLink("Employee_JobRole").Object as JobRole; }
			set { this.GetLink("Employee_JobRole").Object = value; }
		}
		/// <summary>Полное имя</summary>
		public String FullName {
			get { return this.GetAsString("FullName"); }
			set { base.SetValue("FullName", value); }
		}
		/// <summary>Должность</summary>
		public String JobTitle {
			get { return this.GetAsString("JobTitle"); }
			set { base.SetValue("JobTitle", value); }
		}
		/// <summary>Рабочий телефон</summary>
		public String BusinessPhone {
			get { return this.GetAsString("BusinessPhone"); }
			set { base.SetValue("BusinessPhone", value); }
		}
		/// <summary>Факс</summary>
		public String BusinessFax {
			get { return this.GetAsString("BusinessFax"); }
			set { base.SetValue("BusinessFax", value); }
		}
		/// <summary>Домашний телефон</summary>
		public String HomePhone {
			get { return this.GetAsString("HomePhone"); }
			set { base.SetValue("HomePhone", value); }
		}
		/// <summary>Мобильный телефон</summary>
		public String MobilePhone {
			get { return this.GetAsString("MobilePhone"); }
			set { base.SetValue("MobilePhone", value); }
		}
		/// <summary>Электронная почта</summary>
		public String eMail {
			get { return this.GetAsString("eMail"); }
			set { base.SetValue("eMail", value); }
		}
		/// <summary>Фото</summary>
		public Image Photo {
			get { return this.GetImage("Photo"); }
			set { base.SetValue("Photo", value); }
		}
		public override String ToString() {
			if (FullName.Length <= 0) return base.Descriptor.Name; else return FullName;
		}
		protected override void InternalFillNew() {
			eMail = "";
			JobTitle = "";
			HomePhone = "";
			MobilePhone = "";
			BusinessFax = "";
			BusinessPhone = "";
		}
		/// <exclude/>
		public Employee(Kernel.Data.DMObjectList aList) : 
				base(aList) {
		}
		public void Save_Photo() {
			if (this.Photo != null) {
				using (SaveFileDialog dlg = new SaveFileDialog()) {
					dlg.DefaultExt = "jpeg";
					dlg.AddExtension = true;
					dlg.Title = "Save photo to disk";
					dlg.Filter = "Jpeg files (*.jpeg)|*.jpeg";
					
					if (dlg.ShowDialog() == DialogResult.OK) {
						Cursor currentCursor = Cursor.Current;
						Cursor.Current = Cursors.WaitCursor;
						try {
							this.Photo.Save(dlg.FileName, global::System.Drawing.Imaging.ImageFormat.Jpeg);
						} catch (Exception ex) {
							MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						} finally {
							Cursor.Current = currentCursor;
						}
					}
				}
			}
		}
	}
}
