/*
 * Contract for listing the files of a folder given by path as FileInfo objects.
 */
using System.Collections.Generic;
using System.IO;

namespace Draravo.GUI.GuidenNyttForetag
{
    public interface IFileEnumerator
    {
        IEnumerable<FileInfo> FilesInFolder(string path);
    }
}
