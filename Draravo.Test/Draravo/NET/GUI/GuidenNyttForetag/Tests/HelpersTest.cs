/*
 * Tests AllowedCharsRestrictor.Restrict, which takes the text and the caret by ref, removes
 * characters not matching the pattern, and moves the caret left once for each removed character
 * before it.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;


namespace Draravo.NET.GUI.GuidenNyttForetag.Tests
{
    [TestClass]
    public class HelpersTest {

        [TestMethod]
        public void AllowedCharsRestrictorTest() {
            string orgInput = "12345-7";
            string input = orgInput;
            int pos = 5;

            AllowedCharsRestrictor.Restrict(ref input, ref pos, @"(\d|-)");
            Assert.AreEqual("12345-7", input);
            Assert.AreEqual(5, pos);

            input = "123g45-7";
            pos = 4;
            // 'g' is at index 3, before caret 4, so the caret becomes 3. In the next case the
            // caret is 3, the same character sits at the caret rather than before it, and the
            // caret stays.
            AllowedCharsRestrictor.Restrict(ref input, ref pos, @"(\d|-)");
            Assert.AreEqual("12345-7", input);
            Assert.AreEqual(3, pos);


            input = "123g45-7";
            pos = 3;
            AllowedCharsRestrictor.Restrict(ref input, ref pos, @"(\d|-)");
            Assert.AreEqual("12345-7", input);
            Assert.AreEqual(3, pos);

            input = "g12345-7";
            pos = 5;
            AllowedCharsRestrictor.Restrict(ref input, ref pos, @"(\d|-)");
            Assert.AreEqual("12345-7", input);
            Assert.AreEqual(4, pos);

            input = "12345-7g";
            pos = 5;
            AllowedCharsRestrictor.Restrict(ref input, ref pos, @"(\d|-)");
            Assert.AreEqual("12345-7", input);
            Assert.AreEqual(5, pos);

            input = "jdgHF!\"#¤%&/()=1245-7";
            pos = input.Length;
            // After 20 calls the 21-character input has lost eleven characters, including '-',
            // which this pattern rejects. That leaves 10 characters with the caret at the end.
            for (int i = 0; i < 20; i++) {
                AllowedCharsRestrictor.Restrict(ref input, ref pos, @"[a-zåäöA-ZÅÄÖ0-9]");
            }
            Assert.AreEqual("jdgHF12457", input);
            Assert.AreEqual(10, pos);
        }
    }
}
