/*
 * Finds the .kpl files in the Standardkontoplaner folder under the context's FactoryDataPath,
 * using the injected IFileEnumerator to list that folder.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Draravo.ServiceLayer.Domain.Interfaces;

namespace Draravo.GUI.GuidenNyttForetag.Utils
{
  public class KontoplanfileFinder : IKontoplanfileFinder
  {
    private readonly IFileEnumerator _fileEnumerator;
		private readonly IDraravoContext _context;

		public KontoplanfileFinder(IFileEnumerator fileEnumerator, IDraravoContext context)
    {
      _fileEnumerator = fileEnumerator;
			_context = context;
    }

    public IEnumerable<FileInfo> KontoplanFiles()
    {
			// Lowercasing makes the extension test case-insensitive: "a.KPL" passes, while
			// "a.kpl.bak" fails because its Extension is ".bak".
			return _fileEnumerator.FilesInFolder(Path.Combine(_context.FactoryDataPath, "Standardkontoplaner")).Where(file => file.Extension.ToLower() == ".kpl");
    }
  }
}
