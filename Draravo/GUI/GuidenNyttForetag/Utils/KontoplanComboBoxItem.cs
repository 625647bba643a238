/*
 * A WPF ComboBoxItem that also carries the full path of a Kontoplan file.
 */
using System.Windows.Controls;

namespace Draravo.GUI.GuidenNyttForetag.Utils
{
  internal class KontoplanComboBoxItem: ComboBoxItem, IKontoplanComboBoxItem
  {
    public string KontoplanFileFullName { get; set; }
  }
}
