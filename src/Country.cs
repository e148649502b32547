/*
 * Wraps a country record, reading and writing its Name and FlagImage attributes and exposing its
 * child states. Save_FlagImage asks the user for a file path and writes the flag as JPEG.
 * RepresentativeOffices scans every organization held by the same DataManager and keeps those
 * flagged as representative offices whose Country equals this one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Microsoft.Win32;
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel
{
	[RealisationOf("Country")]
	public class Country : DMObject
	{
		public string Name
		{
			get { return GetAsString("Name"); }
			set { SetValue("Name", value); }
		}

		public Image FlagImage
		{
			get { return base.GetImage("FlagImage"); }
			set { SetValue("FlagImage", value); }
		}

		public DMObjectList States
		{
			get { return Childs("Country_States"); }
		}

		public void Save_FlagImage()
		{
			// With no image set, nothing happens and no dialog is shown.
			if (this.FlagImage != null)
			{
				using (SaveFileDialog lSaveFileDialog = new SaveFileDialog())
				{
					lSaveFileDialog.DefaultExt = "jpeg";
					// Together with DefaultExt, this appends ".jpeg" when the user types a name
					// without an extension.
					lSaveFileDialog.AddExtension = true;
					lSaveFileDialog.Title = "Save flag image to disk";
					lSaveFileDialog.Filter = "Jpeg files (*.jpeg)|*.jpeg";

					if (lSaveFileDialog.ShowDialog() == DialogResult.OK)
					{
						// The current cursor is saved so that the finally block restores it
						// whether the save succeeds or throws.
						System.Windows.Forms.Cursor tmpCursor = System.Windows.Forms.Cursor.Current;
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
						try
						{
							this.FlagImage.Save(lSaveFileDialog.FileName, ImageFormat.Jpeg);
						}
						catch (Exception ex)
						{
							// Save errors are shown to the user instead of being passed to the
							// caller.
							MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK,
								MessageBoxIcon.Hand);
						}
						finally
						{
							System.Windows.Forms.Cursor.Current = tmpCursor;
						}
					}
				}
			}
		}

		public Country(DMObjectList aList)
			: base(aList) { }

		public new static DMObjectList Objects(DataManager dm)
		{
			return dm.GetObjects(@"DM_Countries");
		}

		public List<Organization> RepresentativeOffices
		{
			get
			{
				List<Organization> res = new List<Organization>();

				// Each access does a full scan of all organizations and returns a new list.
				foreach (Organization office in Organization.Objects(this.DataManager))
				{
					if (office.IsRepresentativeOffice && office.Country == this)
					{
						res.Add(office);
					}
				}
				return res;
			}
		}
	}
}
