using Draravo.Repositories.Fendafen;
using Fendafen;

namespace Draravo.Fendafen.Adapters
{
    /// <summary>
    /// One DraravoTransaction of Fendafen; the writing tables join it through AddToTransaction.
    /// </summary>
    public class DraravoTransactionAdapter : IDraravoTransactionAdapter
    {
        /// <summary>
        /// TA_LASTYP.X_LAS: the tables written in a transaction are locked for everyone else.
        /// </summary>
        private const ushort XLas = 3;

        private readonly DraravoTransaction _transaction = new DraravoTransaction();

        internal void Add(xDraravoTable table)
        {
            _transaction.Add(table, XLas);
        }

        public bool Start()
        {
            return _transaction.Start();
        }

        public void Avsluta()
        {
            _transaction.Avsluta();
        }

        public void Avbryt()
        {
            _transaction.Avbryt();
        }
    }
}
