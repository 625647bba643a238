/*
 * Copies files, optionally overwriting, and creates files at a path.
 */
namespace Draravo.ServiceLayer.Domain.Interfaces.Utils
{
    public interface IFileSystem
    {
        void Copy(string fromPath, string toPath, bool overwrite = false);

        void CreateFile(string path);
    }
}
