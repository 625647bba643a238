/*
 * Virtual pass-throughs to System.IO directory and file calls, so a subclass can replace them;
 * Copy passes true and overwrites an existing destination file.
 */
using System.IO;

namespace Draravo.Repositories.Fendafen
{
    public class FileIO : IFileIO
    {
        public virtual bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        public virtual void CreateDirectory(string directory)
        {
            Directory.CreateDirectory(directory);
        }

        public virtual void Copy(string sourceFileName, string destinationFileName)
        {
            File.Copy(sourceFileName, destinationFileName, true);
        }
    }
}
