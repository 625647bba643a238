/*
 * Contract for an item that carries a readable and writable full file name.
 */
namespace Draravo.GUI.GuidenNyttForetag.Utils
{
    public interface IKontoplanComboBoxItem
    {
        string KontoplanFileFullName { get; set; }
    }
}
