using System;
using System.IO;
using System.Text;

using Draravo.ServiceLayer.Domain.Interfaces.Utils;

namespace Draravo.ServiceLayer.Domain.Implementations.Utils
{
    /// <summary>
    /// Holds one reader at a time; calling OpenFile again replaces it without closing the previous
    /// one.
    /// </summary>
    public class FileReader: IFileReader
    {
        private StreamReader _reader;

        public void OpenFile(string path)
        {
            // Encoding.Default is the machine's ANSI code page, so a file without a byte-order mark
            // is decoded the same way only on machines with the same regional settings.
            _reader = new StreamReader(path, Encoding.Default);
        }

        public string ReadLine()
        {
            if (_reader == null)
            {
                // Reading before OpenFile fails here rather than with a null reference.
                throw new Exception("File not open.");
            }

            // Returns null at end of file, so callers loop until null.
            return _reader.ReadLine();
        }

        public void Dispose()
        {
            if (_reader != null)
            {
                _reader.Close();
                // Clearing the field makes Dispose safe to call twice and makes later reads throw.
                _reader = null;
            }
        }
    }
}
