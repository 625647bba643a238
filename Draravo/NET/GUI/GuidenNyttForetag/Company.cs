/*
 * Pairs a short and a full company name, shown as "Short - Full", or null when either name is
 * missing.
 */
namespace Draravo.NET.GUI.GuidenNyttForetag
{
  class Company
  {
    public string ShortName { get; set; }
    public string FullName { get; set; }

    public override string ToString()
    {
			if (ShortName == null || FullName == null)
				return null;

		  return ShortName + " - " + FullName;
    }
  }
}
