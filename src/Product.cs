/*
 * Describes a mud product: supplier, manufacturer, product type and group links, specific gravity,
 * concentration type, packages and an attached bulletin file. The static helpers turn volume into
 * weight and back, and liquid concentration into dry concentration, through SpecificGravity ×
 * 1000, checking that attribute's business rules first. The concentration type picks both the unit
 * domain and the formula used by GetConcentration. Load_Bulletin and Show_Bulletin upload or open
 * the bulletin through Windows Forms, show a wait cursor, and report failures in a message box.
 * IsDry, IsLiquid, IsMudBaseProduct and IsHoleMudProduct classify by linked type or group IDs.
 */
using System;
using Kernel.Data;
using Kernel;
using Kernel.Description;
using System.Windows.Forms;

namespace DataModel
{
  #region Дополнительные классы

  public class MudBaseProduct
  { 
  }

  public class HoleMudProduct
  { 
  }
  #endregion

  [RealisationOf("Product")]
  public class Product : DMObjectEx
  {
    #region Действия
    public object GetDensity()
    {
      // Business rules on SpecificGravity are checked before its value is used. Example:
      // SpecificGravity 2.6 gives a density of 2600.
      CheckAttributeBusinesRulles("SpecificGravity", true);
      return SpecificGravity * 1000;
    }
    #endregion
    public DMObjectList Packages { get { return Childs("Product_ProductPackages"); } }

    public Organization Supplier {
      get { return GetLink("Product_Supplier").Object as Organization; }
      set { GetLink("Product_Supplier").Object = value; }
    }
    
    public ProductType ProductType {
      get { return GetLink("Product_ProductType").Object as ProductType; }
      set { GetLink("Product_ProductType").Object = value; }
    }

    public Organization Manufacturer { 
      get { return GetLink("Product_Manufacturer").Object as Organization; }   
      set { GetLink("Product_Manufacturer").Object = value; }
    }

    public ProductsGroup ProductsGroup {
      get { return GetLink("Product_ProductsGroup").Object as ProductsGroup; }
      set { GetLink("Product_ProductsGroup").Object = value; }
    }

    public double sDensity { get { return GetDouble("Density", true).Value; } }

    public static DMObjectList Objects(DataManager dm)
    {
      return dm.GetObjects("DM_Products");
    }

    /// <summary>
    /// GetWeight and GetVolume are inverses. Example: volume 2 with SpecificGravity 1.5 gives 3000,
    /// and 3000 / 1.5 / 1000 gives back 2.
    /// </summary>
    public static double GetWeight(Product product, double volume)
    {
      product.CheckAttributeBusinesRulles("SpecificGravity", true);
      return volume * product.SpecificGravity * 1000;
    }

    public static double GetVolume(Product product, double weight)
    {
      product.CheckAttributeBusinesRulles("SpecificGravity", true);
      return weight / product.SpecificGravity / 1000;
    }

    public static double GetDryConcentration(Product product, double liquidConcentration)
    {
      // Zero returns before the check, so a product without a valid SpecificGravity can still give
      // a zero dry concentration. Example: SpecificGravity 1.2 and 0.05 give 60.
      if (liquidConcentration == 0) return 0;
      product.CheckAttributeBusinesRulles("SpecificGravity", true);
      return product.SpecificGravity * 1000 * liquidConcentration;
    }

    /// <summary>
    /// With no linked type, both IsDry and IsLiquid are false.
    /// </summary>
    public bool IsDry { get { return ProductType != null && ProductType.ID == DMConstants.productType_Dry; } }

    public bool IsLiquid { get { return ProductType != null && ProductType.ID == DMConstants.productType_Liquid; } }

    public bool IsMudBaseProduct
    {
      get
      {
        // A product counts as a mud base product only when its group is one of the two base-fluid
        // groups, and as a hole mud product only for the two fluid-type groups; without a group,
        // both are false.
        if (ProductsGroup == null) return false;
        return ProductsGroup.ID == DMConstants.pg_BaseFluidsOil || ProductsGroup.ID == DMConstants.pg_BaseFluidsWater;
      }
    }

    public bool IsHoleMudProduct
    {
      get
      {
        if (ProductsGroup == null) return false;
        return ProductsGroup.ID == DMConstants.pg_OilBaseFluidTypes || ProductsGroup.ID == DMConstants.pg_WaterBaseFluidTypes;
      }
    }

    public string Name { get { return GetAsString("Name"); } set { SetValue("Name", value); } }

    public long GroupID { get { return GetLink("Product_ProductsGroup").ObjectID; } }

    /// <summary>
    /// Bulletin is null when the stored value is not FileData, and the two bulletin methods call it
    /// directly.
    /// </summary>
    public FileData Bulletin { get { return GetValue("Bulletin") as FileData; } }

    public double SpecificGravity { get { return GetDouble("SpecificGravity", false).Value; } set { SetValue("SpecificGravity", value); } }

    public byte ConcentrationType { get { return GetByte("ConcentrationType", true).Value; } }

    public string ConcentrationMuAbbr
    {
      get {
        // Percent concentration uses the liquid-product concentration domain, and every other type
        // uses the general one; an empty string comes back when the domain has no _Domain.
        long muId = ConcentrationType == (int)ConcentrationTypes.Percent
                  ? DMConstants.domain_LiquidProductConcentration : DMConstants.domain_Concentration;
        Kernel.Description.Domain domain = DataManager.GetDomain(muId)._Domain;
        if (domain == null)
          return "";
        return DataManager.GetMUAbreviation(domain.ID);
      }
    }

    public Product(DMObjectList aList)
      : base(aList)
    {
    }

    public void Load_Bulletin()
    {
      // The dialog accepts a single existing .pdf file; nothing is uploaded when the user cancels.
      using (OpenFileDialog PdfDialog = new OpenFileDialog())
      {
        PdfDialog.Multiselect = false;
        PdfDialog.ShowReadOnly = true;
        PdfDialog.CheckFileExists = true;
        PdfDialog.CheckPathExists = true;
        PdfDialog.Filter = "Adobe files (*.pdf)|*.pdf"; 
        PdfDialog.Title = String.Format("Loading of the bulletin for product '{0}'", Name);
        if (PdfDialog.ShowDialog() == DialogResult.OK)
        {
          // The previous cursor is saved so the finally block restores it whether the upload
          // succeeds or fails.
          Cursor cursor = Cursor.Current;
          Cursor.Current = Cursors.WaitCursor;
          try
          {
            // Any exception from the upload is shown in an error message box instead of being
            // passed on.
            Bulletin.UploadFile(PdfDialog.FileName);
          }
          catch (Exception ex)
          {
            MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
          finally
          {
            Cursor.Current = cursor;
          }
        }
      }
    }


    public void Show_Bulletin()
    {
      Cursor cursor = Cursor.Current;
      Cursor.Current = Cursors.WaitCursor;
      try
      {
        // Failures are handled as in Load_Bulletin: shown in a message box, with the cursor
        // restored in finally.
        Bulletin.OpenFile();
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      finally
      {
        Cursor.Current = cursor;
      }
    }

    /// <summary>
    /// Uses the same domain choice as ConcentrationMuAbbr, but returns the Domain object itself,
    /// which may be null.
    /// </summary>
    public static Kernel.Description.Domain GetConcentrationDomain(Product aProduct)
    {
      long muId = aProduct.ConcentrationType == (int)ConcentrationTypes.Percent
                  ? DMConstants.domain_LiquidProductConcentration : DMConstants.domain_Concentration;
      return aProduct.DataManager.GetDomain(muId)._Domain;
    }

    public static double GetConcentration(Product aProduct, double aProductVolume, double aTotalVolume)
    {
      // Percent gives a plain volume ratio, for example 5 / 100 = 0.05; otherwise volume is turned
      // into mass, so SpecificGravity 2 gives 5 · 2 / 100 · 1000 = 100.
      if (aProduct.ConcentrationType == (int)ConcentrationTypes.Percent)
        return aProductVolume / aTotalVolume;
      else
        return aProductVolume * aProduct.SpecificGravity / aTotalVolume * 1000;
    }
  }
}
