/*
 * Returns only the files directly inside the given folder, not subfolders, through
 * DirectoryInfo.GetFiles behind IFileEnumerator.
 */
using System.Collections.Generic;
using System.IO;

namespace Draravo.GUI.GuidenNyttForetag
{
	public class FileEnumerator : IFileEnumerator
  {
    public IEnumerable<FileInfo> FilesInFolder(string path)
    {
      DirectoryInfo directory = new DirectoryInfo(path);
      return directory.GetFiles();
    }
  }
}
