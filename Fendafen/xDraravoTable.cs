/*
 * Exposes a native CFendafenTabell, held in m_table by BaseDraravoTable, through thin methods that
 * each forward to one Module1 function. Each method passes m_table and its arguments on unchanged
 * and returns the native result as is, with no range or null checks here. Index queries take an
 * index number and field queries take a felt number. HemtaUnikPostreferens returns a UInt32 of the
 * same type that GaTillUnikPostreferens takes as pos.
 */
using System;
using System.Runtime.InteropServices;

namespace Fendafen
{
    public class xDraravoTable : BaseDraravoTable, IDisposable
    {
        /// <summary>
        /// The constructor hands path and lesEndast to the base constructor unchanged and sets up
        /// nothing further.
        /// </summary>
        public xDraravoTable(string path, bool lesEndast) : base(path, lesEndast)
        {
        }

        private void Destroy()
        {
        }

        public unsafe void SettDefaultvarde(ushort felt_nr, sbyte* defaultvarde)
        {
        }

        public unsafe void BytOrdning(ushort index)
        {
            Module1.CFendafenTabell_byt_ordning(m_table, index);
            // GC.KeepAlive keeps this object reachable until the native call returns, so it cannot
            // be finalized while m_table is still being used.
            GC.KeepAlive(this);
        }

        public unsafe void UppdateraFelkoll()
        {
            Module1.CFendafenTabell_uppdatera_felkoll(m_table);
            GC.KeepAlive(this);
        }

        public unsafe void NyPostFelkoll()
        {
            Module1.CFendafenTabell_ny_post_felkoll(m_table);
            GC.KeepAlive(this);
        }

        public unsafe void TaBortAlla()
        {
            Module1.CFendafenTabell_ta_bort_alla(m_table);
            GC.KeepAlive(this);
        }

        public unsafe void TomAllaFelt()
        {
            Module1.CFendafenTabell_tom_post(m_table);
            GC.KeepAlive(this);
        }

        public unsafe UInt16 AktuellOrdning()
        {
            // Getters store the native result in a local before GC.KeepAlive, so the call has
            // finished while this object is still reachable.
            UInt16 result = Module1.CFendafenTabell_aktuell_ordning(m_table);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe sbyte* Tabnamn()
        {
            // The returned pointer is exactly what CFendafenTabell_tabnamn gives back, with no
            // conversion to a managed string.
            sbyte* result = Module1.CFendafenTabell_tabnamn(m_table);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe Int32 Versionsnr()
        {
            Int32 result = Module1.CFendafenTabell_versionsnr(m_table);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe UInt16 Dublettindex()
        {
            UInt16 result = Module1.CFendafenTabell_dublettindex(m_table);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe ushort AntalIndex()
        {
            ushort result = Module1.CFendafenTabell_antal_index(m_table);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe UInt16 NyckelStorlek(UInt16 index)
        {
            // The index goes to the native call unchanged, and no bounds check against AntalIndex
            // is made here.
            UInt16 result = Module1.CFendafenTabell_nyckel_storlek(m_table, index);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe UInt16 IndexDjup(UInt16 index)
        {
            UInt16 result = Module1.CFendafenTabell_index_djup(m_table, index);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe sbyte* IndexNamn(UInt16 index)
        {
            // The raw sbyte pointer is returned without conversion, as in Tabnamn and FeltNamn.
            sbyte* result = Module1.CFendafenTabell_index_namn(m_table, index);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe ushort IndexKonv(ushort index, ushort i)
        {
            // Both index and i reach CFendafenTabell_index_konv unchanged, in that order.
            ushort result = Module1.CFendafenTabell_index_konv(m_table, index, i);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe ushort IndexFelt(ushort index, ushort i)
        {
            // The order is the same as in IndexKonv: index first, then i.
            ushort result = Module1.CFendafenTabell_index_felt(m_table, index, i);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe byte IndexUnikt(UInt16 index)
        {
            // The native byte is returned as is and is not converted to bool.
            byte result = Module1.CFendafenTabell_index_unikt(m_table, index);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe ushort AntalFelt()
        {
            // The native count is returned unchanged, and FeltNamn, FeltLengd, FeltTyp and
            // FeltEjNull take a felt number as their argument.
            ushort result = Module1.CFendafenTabell_antal_felt(m_table);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe sbyte* FeltNamn(UInt16 felt)
        {
            sbyte* result = Module1.CFendafenTabell_felt_namn(m_table, felt);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe ushort FeltLengd(UInt16 felt)
        {
            ushort result = Module1.CFendafenTabell_felt_lengd(m_table, felt);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe Int32 FeltTyp(ushort felt)
        {
            // The Int32 comes straight from the native call and is not mapped to an enum.
            Int32 result = Module1.CFendafenTabell_felt_typ(m_table, felt);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe byte FeltEjNull(UInt16 felt)
        {
            // The result is returned as a raw byte, like IndexUnikt.
            byte result = Module1.CFendafenTabell_felt_ej_null(m_table, felt);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void StartaEnsamrett()
        {
            Module1.CFendafenTabell_starta_ensamrett(m_table);
        }

        public unsafe void AvslutaEnsamrett()
        {
            Module1.CFendafenTabell_avsluta_ensamrett(m_table);
        }

        public unsafe void AvslutaAutolas()
        {
            Module1.CFendafenTabell_avsluta_autolas(m_table);
        }

        public unsafe Int32 HemtaTimestamp()
        {
            Int32 result = Module1.CFendafenTabell_hemta_timestamp(m_table);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void LoadImageA()
        {
            Module1.CFendafenTabell_load_image(m_table);
        }

        public unsafe void ReleaseImage()
        {
            Module1.CFendafenTabell_release_image(m_table);
            GC.KeepAlive(this);
        }

        public unsafe UInt32 HemtaUnikPostreferens()
        {
            // The value is returned as a UInt32 so that it can be passed back unchanged to
            // GaTillUnikPostreferens.
            uint result = Module1.CFendafenTabell_hemta_unik_postreferens(m_table);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void GaTillUnikPostreferens(UInt32 pos)
        {
            // pos is handed to the native table unchanged.
            Module1.CFendafenTabell_ga_till_unik_postreferens(m_table, pos);
            GC.KeepAlive(this);
        }

        public unsafe Int32 HemtaChecksum(ushort felt)
        {
            // The checksum is computed natively for the given felt and returned as an Int32.
            Int32 result = Module1.CFendafenTabell_hemta_checksum(m_table, felt);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Only Dispose(true) calls Destroy; this class declares no finalizer of its own.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Destroy();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // SuppressFinalize keeps any finalizer higher up the hierarchy from running for this
            // object after Dispose.
            GC.SuppressFinalize(this);
        }
    }
}
