/*
 * Wraps the file system calls used here: directory check, directory creation and file copy.
 */
namespace Draravo.Repositories.Fendafen
{
    public interface IFileIO
    {
        bool DirectoryExists(string path);
        void CreateDirectory(string directory);
        void Copy(string sourceFileName, string destinationFileName);
    }
}
