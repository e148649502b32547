/*
 * Named rock entry with an image attribute. Save_Image lets the user write that image to a file
 * chosen in a save dialog.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Kernel;
using Kernel.Data;

namespace DataModel
{
    [RealisationOf("Rock")]
    public class Rock : DMObject
    {
        public string Name
        {
            get { return GetAsString("Name"); }
            set { SetValue("Name", value); }
        }

        public Image Image
        {
            get { return GetImage("Image"); }
            set { SetValue("Image", value); }
        }
        
        public void Save_Image()
        {
            // Nothing is shown when no image is stored.
            if (Image == null) return;

            // The using block disposes the dialog whether or not the user confirms.
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.DefaultExt = "jpeg";
                sfd.AddExtension = true;
                sfd.Title = "Save image to disk";
                sfd.Filter = "Jpeg files (*.jpeg)|*.jpeg";

                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    Cursor oc = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    // Save errors are reported in a message box and not rethrown; finally restores
                    // the earlier cursor in both cases.
                    try
                    {
                        // Always saves as JPEG, whatever extension the user typed.
                        Image.Save(sfd.FileName, ImageFormat.Jpeg);
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message, "Error", 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Hand);
                    }
                    finally
                    {
                        Cursor.Current = oc;
                    }
                }
            }
        }

        public Rock(DMObjectList aList)
            : base(aList)
        {
        }

        public static DMObjectList Objects(DataManager dm)
        {
            return dm.GetObjects("DM_Rocks");
        }
    }
}
