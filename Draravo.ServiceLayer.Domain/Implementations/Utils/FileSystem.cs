/*
 * Implements IFileSystem by passing each call straight to System.IO.File.
 */
using System.IO;

using Draravo.ServiceLayer.Domain.Interfaces.Utils;

namespace Draravo.ServiceLayer.Domain.Implementations.Utils
{
    public class FileSystem: IFileSystem
    {
        public void Copy(string fromPath, string toPath, bool overwrite = false)
        {
            File.Copy(fromPath, toPath, overwrite);
        }

        public void CreateFile(string path)
        {
            // Closing the stream that File.Create returns leaves an empty file that is not held
            // open.
            File.Create(path).Close();
        }
    }
}
