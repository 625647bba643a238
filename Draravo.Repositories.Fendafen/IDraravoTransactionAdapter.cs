/*
 * Transaction handle where Start reports success as a bool, alongside Avsluta and Avbryt.
 */
namespace Draravo.Repositories.Fendafen
{
    public interface IDraravoTransactionAdapter
    {
        bool Start();
        void Avsluta();
        void Avbryt();
    }
}
