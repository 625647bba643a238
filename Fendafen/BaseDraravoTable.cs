using System;
using Draravo.Model;
using MikroFendafen;

namespace Fendafen
{
    /// <summary>
    /// One open table: owns the native table object m_table (the engine's handle at Int_4) and
    /// passes it to the native routines. Statuses come back as the TA_STATUS number (0 is OK).
    /// </summary>
    public class BaseDraravoTable
    {
        protected unsafe CFendafenTabell* m_table;

        /// <summary>
        /// Opens the table file at path; a file that does not exist raises FileNotFoundException.
        /// lesEndast opens it for reading only (writes then give BEHOR_KONFLIKT).
        /// </summary>
        public unsafe BaseDraravoTable(string path, bool lesEndast)
        {
            CFendafenTabell* table = (CFendafenTabell*)Module1.@new((uint)sizeof(CFendafenTabell));
            try
            {
                Module1.TA_oppna(table, path, lesEndast);
            }
            catch
            {
                Module1.delete(table, (uint)sizeof(CFendafenTabell));
                throw;
            }
            m_table = table;
        }

        public unsafe CFendafenTabell* GetFendafenTabell()
        {
            return m_table;
        }

        public static void InitiateFendafen()
        {
            Module1.TA_initiera();
        }

        /// <summary>
        /// Writes an empty table file at path with the definition in the embedded resource
        /// resourceName ("Database:&lt;TABLE&gt;"), replacing any file there.
        /// </summary>
        public static void CreateFromDefinition(string path, string resourceName)
        {
            Module1.TA_skapa_tabell_fran_resurs(path, resourceName);
        }

        /// <summary>
        /// Closes the table and frees the native object; a second call does nothing.
        /// </summary>
        public unsafe void Close()
        {
            if (m_table != null)
            {
                Module1.CFendafenTabell_steng(m_table);
                Module1.delete(m_table, (uint)sizeof(CFendafenTabell));
                m_table = null;
            }
            GC.KeepAlive(this);
        }

        public unsafe void Steng()
        {
            Module1.CFendafenTabell_steng(m_table);
            GC.KeepAlive(this);
        }

        public unsafe void SettCursor(ushort pos)
        {
            Module1.CFendafenTabell_sett_cursor(m_table, pos);
            GC.KeepAlive(this);
        }

        public unsafe ushort LesPost(ushort riktning)
        {
            ushort result = (ushort)Module1.CFendafenTabell_les_post(m_table, riktning);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe ushort Uppdatera()
        {
            ushort result = (ushort)Module1.CFendafenTabell_uppdatera(m_table);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe ushort NyPost()
        {
            ushort result = (ushort)Module1.CFendafenTabell_ny_post(m_table);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe ushort TaBort()
        {
            ushort result = (ushort)Module1.TA_ta_bort(m_table);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe ushort TaBortFelkoll()
        {
            ushort result = (ushort)Module1.TA_ta_bort_felkoll(m_table);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Searches index with the TA_SOKVILLK condition villk on its first n key fields, compared
        /// with keys; the record found becomes current.
        /// </summary>
        public unsafe ushort SokPost(ushort index, ushort villk, ushort n, params object[] keys)
        {
            ushort result = (ushort)Module1.CFendafenTabell_sok_post(m_table, index, villk, n, keys);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe ushort FastAnkare()
        {
            ushort result = Module1.TA_fast_ankare(m_table);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe ushort TaBortAnkare(ushort postref)
        {
            ushort result = (ushort)Module1.TA_ta_bort_ankare(m_table, postref);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe ushort SokAnkare(ushort postref)
        {
            ushort result = (ushort)Module1.TA_sok_ankare(m_table, postref);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe byte ErAnkareAktuell(ushort postref)
        {
            byte result = Module1.TA_er_last_aktuell(m_table, postref);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe byte Uppdaterbart(ushort n)
        {
            byte result = Module1.TA_uppdaterbart(m_table, n);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// The field's number from 1, matched without regard to case; 0 when there is none.
        /// </summary>
        public unsafe ushort FeltNummer(string feltNamn)
        {
            ushort result = Module1.TA_felt_nr(m_table, feltNamn);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe ushort LasTab(ushort lastyp)
        {
            ushort result = (ushort)Module1.CFendafenTabell_las_tab(m_table, lastyp);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe ushort LasPost(ushort lastyp)
        {
            ushort result = (ushort)Module1.CFendafenTabell_las_post(m_table, lastyp);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe ushort LasUppTab()
        {
            ushort result = (ushort)Module1.CFendafenTabell_las_upp_tab(m_table);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe ushort AvbrytTrans()
        {
            ushort result = (ushort)Module1.CFendafenTabell_avbryt_trans(m_table);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe ushort LasUppPost()
        {
            ushort result = (ushort)Module1.CFendafenTabell_las_upp_post(m_table);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe ushort LasNyPost()
        {
            ushort result = (ushort)Module1.CFendafenTabell_las_ny_post(m_table);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe ushort LasUppNyPost()
        {
            ushort result = (ushort)Module1.CFendafenTabell_las_upp_ny_post(m_table);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void Autolas()
        {
            Module1.CFendafenTabell_autolas(m_table);
            GC.KeepAlive(this);
        }

        public unsafe ushort AutolasUtanFelkoll()
        {
            ushort result = (ushort)Module1.TA_autolas_utan_felkoll(m_table);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Puts the cursor before the first record, so LesNesta reads the first one.
        /// </summary>
        public unsafe void StartIteration()
        {
            Module1.CFendafenTabell_sett_cursor(m_table, (ushort)TA_POSITION.FORE);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Reads the next record in the current order; false at the end of the table.
        /// </summary>
        public unsafe bool LesNesta()
        {
            bool result = Module1.CFendafenTabell_les_post(m_table, 1) == TA_STATUS.OK;
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// The record buffer as a row: every field of the table under its defined name, null for
        /// an empty field.
        /// </summary>
        public unsafe DraravoRow GetRow()
        {
            var row = new DraravoRow();
            ushort antal = Module1.CFendafenTabell_antal_felt(m_table);
            for (ushort n = 1; n <= antal; n++)
            {
                row[new string(Module1.CFendafenTabell_felt_namn(m_table, n))] = Module1.CFendafenTabell_les_felt(m_table, n);
            }
            GC.KeepAlive(this);
            return row;
        }

        /// <summary>
        /// Writes the row's values into the record buffer, each under the field its key names
        /// (without regard to case); keys that name no field are skipped.
        /// </summary>
        public unsafe void WriteRecordFromRow(DraravoRow row)
        {
            foreach (var heading in row.Headings)
            {
                ushort n = Module1.TA_felt_nr(m_table, heading);
                if (n != 0)
                {
                    Module1.CFendafenTabell_skriv_felt(m_table, n, row[heading]);
                }
            }
            GC.KeepAlive(this);
        }
    }
}
