/*
 * Contract for translating account numbers both ways and checking mappings.
 */
namespace Draravo.Repositories.Fendafen
{
    public interface IAccountTranslation
    {
        string TranslateToP(string kontonri);
        string TranslateToI(string kontonrp);
        bool PExists(string kontonrp);
    }
}
