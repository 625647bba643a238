/*
 * Wraps a native CTransaktion block that the constructor allocates with Module1.@new and builds
 * with CTransaktion_konstruktor. Add registers a table's CFendafenTabell Int_4 value with las.
 * Start, Avsluta, Avbryt and LaskonfliktMeddelande forward the same pointer to Module1. Dispose or
 * the finalizer runs the native destructor, frees the block and nulls the pointer, so later
 * disposal does nothing.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Fendafen
{
    public class DraravoTransaction : IDisposable
    {
        private unsafe CTransaktion* m_transaktion;

        public unsafe DraravoTransaction()
        {
            // The size 0x19C must equal the size given to Module1.delete in the catch, in Destroy
            // and in Release.
            CTransaktion* memory = (CTransaktion*)Module1.@new(0x19C);
            CTransaktion* transaction;
            try
            {
                // A null allocation skips CTransaktion_konstruktor and leaves m_transaktion null.
                transaction = memory != null ? Module1.CTransaktion_konstruktor(memory) : null;
            }
            catch
            {
                // If CTransaktion_konstruktor throws, the block is freed before rethrowing, so it is not leaked.
                Module1.delete(memory, 0x19C);
                throw;
            }
            m_transaktion = transaction;
            // GC.KeepAlive keeps this object reachable until the native call before it returns, so
            // the finalizer cannot free m_transaktion during the call. Every member below repeats
            // it for the same reason.
            GC.KeepAlive(this);
        }

        ~DraravoTransaction()
        {
            Dispose(false);
        }

        private unsafe void Destroy()
        {
            CTransaktion* transaction = m_transaktion;
            if (transaction != null)
            {
                Module1.CTransaktion_destruktor(transaction);
                Module1.delete(transaction, 0x19C);
            }
            // Because the pointer is nulled here, a second Dispose skips the destructor and the
            // block is freed at most once.
            m_transaktion = null;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Release runs the same steps as Destroy and is reached only from the finalizer through
        /// Dispose(false).
        /// </summary>
        private unsafe void Release()
        {
            CTransaktion* transaction = m_transaktion;
            if (transaction != null)
            {
                Module1.CTransaktion_destruktor(transaction);
                Module1.delete(transaction, 0x19C);
            }
            m_transaktion = null;
            GC.KeepAlive(this);
        }

        public unsafe void Add(xDraravoTable table, ushort las)
        {
            // table must not be null, because GetFendafenTabell is called on it directly.
            CFendafenTabell* fendafenTabell = table.GetFendafenTabell();
            // Only the Int_4 field of the table's native struct is passed, together with las.
            Module1.CTransaktion_lagg_till(m_transaktion, fendafenTabell->Int_4, las);
            GC.KeepAlive(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Start()
        {
            bool result = Module1.CTransaktion_starta(m_transaktion);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void Avsluta()
        {
            Module1.CTransaktion_avsluta(m_transaktion);
            GC.KeepAlive(this);
        }

        public unsafe void Avbryt()
        {
            Module1.CTransaktion_avbryt(m_transaktion);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The message of the last lock conflict that made Start fail, or null.
        /// </summary>
        public unsafe string LaskonfliktMeddelande()
        {
            string result = Module1.TA_laskonflikt_meddelande(m_transaktion);
            GC.KeepAlive(this);
            return result;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // disposing is true when called from Dispose() and false when called from the
            // finalizer.
            if (disposing)
            {
                Destroy();
            }
            else
            {
                Release();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // SuppressFinalize is called once the block is freed, so the finalizer does not run
            // Release later.
            GC.SuppressFinalize(this);
        }
    }
}
