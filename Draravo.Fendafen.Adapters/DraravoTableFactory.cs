/*
 * Hands out readers and writers for table files by path, and can also create a table file from a
 * named definition before opening it for writing. Only the reader path checks whether the file
 * exists.
 */
using System.IO;
using Draravo.Repositories.Fendafen;
using Fendafen;

namespace Draravo.Fendafen.Adapters
{
    /// <summary>
    /// Opens Fendafen's tables (.EXD files) for the repositories and services.
    /// </summary>
    public class DraravoTableFactory : IDraravoTableFactory
    {
        public void InitiateFendafen()
        {
            BaseDraravoTable.InitiateFendafen();
        }

        public IReadingDraravoTable CreateDraravoTable(string pathToTable, bool throwIfMissing)
        {
            // Only an explicit request throws; otherwise a reader over the missing file is
            // returned, and it reads as empty.
            if (throwIfMissing && !File.Exists(pathToTable))
            {
                throw new FileNotFoundException("Tabellen finns inte: " + pathToTable, pathToTable);
            }
            return new ReadingDraravoTable(pathToTable);
        }

        public IWritingDraravoTable CreateDraravoTableForWriting(string pathToTable)
        {
            return new WritingDraravoTable(pathToTable);
        }

        public IWritingDraravoTable CreateDraravoTableFromResource(string pathToTable, string resouceName)
        {
            BaseDraravoTable.CreateFromDefinition(pathToTable, resouceName);
            // The caller owns the returned writer and must dispose it to close the table.
            return new WritingDraravoTable(pathToTable);
        }
    }
}
