/*
 * Contract for a source that yields a sequence of files, taking no arguments.
 */
using System.Collections.Generic;
using System.IO;

namespace Draravo.GUI.GuidenNyttForetag.Utils
{
    public interface IKontoplanfileFinder
    {
        IEnumerable<FileInfo> KontoplanFiles();
    }
}
