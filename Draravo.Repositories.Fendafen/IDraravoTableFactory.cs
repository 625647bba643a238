/*
 * Creates Draravo table handles for reading, for writing, or for writing from a named resource,
 * and also offers InitiateFendafen as a separate call.
 */
namespace Draravo.Repositories.Fendafen
{
    public interface IDraravoTableFactory
    {
        void InitiateFendafen();

        IReadingDraravoTable CreateDraravoTable(string pathToTable, bool throwIfMissing);
        IWritingDraravoTable CreateDraravoTableForWriting(string pathToTable);
        IWritingDraravoTable CreateDraravoTableFromResource(string pathToTable, string resouceName);
    }
}
