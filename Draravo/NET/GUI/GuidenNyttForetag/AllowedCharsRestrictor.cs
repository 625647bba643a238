/*
 * Removes from a text the first character that fails a single-character regex test, and keeps the
 * caret index pointing at the same place.
 */
using System.Text.RegularExpressions;

namespace Draravo.NET.GUI.GuidenNyttForetag
{
  public class AllowedCharsRestrictor
  {
    public static void Restrict(ref string textToRestrict, ref int caretIndex, string regexStr)
    {
      Regex regex = new Regex(regexStr);

      for (int i = 0; i < textToRestrict.Length; i++)
      {
        char c = textToRestrict[i];
        if (!regex.IsMatch(c.ToString()))
        {
          textToRestrict = textToRestrict.Remove(i, 1);
          // The caret moves back only when the removed character was before it, and the loop stops
          // after one removal: text "a1b", caret 3, regex "[a-z]" gives "ab", caret 2.
          if (i < caretIndex) caretIndex--;
          break;
        }
      }
    }
  }
}
