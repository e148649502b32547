/*
 * Named product type entry; Objects returns the DM_ProductTypes list, whose IDs Product compares
 * to decide dry or liquid.
 */
using Kernel.Data;
using Kernel;

namespace DataModel
{
  [RealisationOf("ProductType")]
  public class ProductType : DMObject
  {
    public string Name { get { return GetAsString("Name"); } set { SetValue("Name", value); } }

    public static DMObjectList Objects(DataManager dm)
    {
      return dm.GetObjects("DM_ProductTypes");
    }

    public ProductType(DMObjectList aList)
      : base(aList)
    {
    }
  }
}
