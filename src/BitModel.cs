/*
 * Catalog entry for a bit model, holding a name, an IADC code and links to a bit type and a
 * manufacturer organization. Objects returns the whole DM_BitModels list of a data manager.
 */
using System;
using Kernel;
using Kernel.Data;

namespace DataModel
{
  [RealisationOf("BitModel")]
  public class BitModel : DMObject
  {
    public BitModel(DMObjectList aList)
      : base(aList)
    {
    }

    #region Properties
    public string Name
    {
      get
      {
        return GetAsString("Name");
      }
      set
      {
        SetValue("Name", value);
      }
    }

    public string IADC
    {
      get
      {
        return GetAsString("IADC");
      }
      set
      {
        SetValue("IADC", value);
      }
    }

    public BitType BitType
    {
      get
      {
        return GetLink("BitModel_BitType").Object as BitType;
      }
      set
      {
        GetLink("BitModel_BitType").Object = value;
      }
    }

    public Organization Manufacturer
    {
      get
      {
        return GetLink("BitModel_Manufacturer").Object as Organization;
      }
      set
      {
        GetLink("BitModel_Manufacturer").Object = value;
      }
    }
    #endregion Properties

    #region Functions
    /// <summary>
    /// Static, so the catalog can be listed without an instance.
    /// </summary>
    public static DMObjectList Objects(DataManager dm)
    {
      return dm.GetObjects("DM_BitModels");
    }
    #endregion Functions
  }
}
