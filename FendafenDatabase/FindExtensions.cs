/*
 * Wraps IWritingTable.SokPost in typed search helpers for each table type, so callers pass key
 * values instead of index numbers and key-part counts. Each helper fixes the index number as the
 * first argument and passes the search condition. It then passes the count of key values, followed
 * by the values themselves, and returns SokPost's TA_STATUS unchanged. In every helper the count
 * equals the number of values that follow, so a new helper must keep the two in step. FindFirst
 * always uses FORSTA_LIKA and FindLast always uses SISTA_LIKA.
 */
using FendafenInterface;

namespace FendafenDatabase
{
    public static class FindExtensions
    {
        /// <summary>
        /// Searches KONTO on index 1, with kontonr as the only key part.
        /// </summary>
        public static TA_STATUS Find(this IWritingTable<KONTO> ext, string kontonr, TA_SOKVILLK villk = TA_SOKVILLK.LIKA)
        {
            const int dbindex = 1;
            return ext.SokPost(dbindex, villk, 1, kontonr);
        }

        /// <summary>
        /// Takes the same account string as Find on KONTO, but searches on index 3 instead of 1.
        /// </summary>
        public static TA_STATUS FindMotkonto(this IWritingTable<KONTO> ext, string kontonr, TA_SOKVILLK villk = TA_SOKVILLK.LIKA)
        {
            const int dbindex = 3;
            return ext.SokPost(dbindex, villk, 1, kontonr);
        }

        #region PERSALDO

        /// <summary>
        /// This overload passes only kontonr as a single key part, and the search condition can be
        /// chosen; the overload below passes all five key parts and always uses LIKA.
        /// </summary>
        public static TA_STATUS Find(this IWritingTable<PERSALDO> ext, string kontonr, TA_SOKVILLK villk = TA_SOKVILLK.LIKA)
        {
            const int dbindex = 1;
            return ext.SokPost(dbindex, villk, 1, kontonr);
        }

        #endregion

        #region KONTER
 
        /// <summary>
        /// KONTER uses index 2 for kontonr, unlike index 1 for KONTO and PERSALDO, so copying
        /// another helper here would search the wrong index.
        /// </summary>
        public static TA_STATUS Find(this IWritingTable<KONTER> ext, string kontonr, TA_SOKVILLK villk = TA_SOKVILLK.LIKA)
        {
            const int dbIndex = 2;
            
            return ext.SokPost(dbIndex, villk, 1, kontonr);
        }

        #endregion

        #region VALUTA

        public static TA_STATUS Find(this IWritingTable<VALUTA> ext, string valutakod, TA_SOKVILLK villk = TA_SOKVILLK.LIKA)
        {
            const int dbIndex = 1;

            return ext.SokPost(dbIndex, villk, 1, valutakod);
        }

        #endregion
        #region KUND

        public static TA_STATUS Find(this IWritingTable<KUND> ext, string kundnr, TA_SOKVILLK villk = TA_SOKVILLK.LIKA)
        {
            const int dbIndex = 1;

            return ext.SokPost(dbIndex, villk, 1, kundnr);
        }

        #endregion

        #region LEV

        public static TA_STATUS Find(this IWritingTable<LEV> ext, string levnr, TA_SOKVILLK villk = TA_SOKVILLK.LIKA)
        {
            const int dbIndex = 1;

            return ext.SokPost(dbIndex, villk, 1, levnr);
        }


        #endregion

        #region PROJEKT

        public static TA_STATUS Find(this IWritingTable<PROJEKT> ext, string id, TA_SOKVILLK villk = TA_SOKVILLK.LIKA)
        {
            const int dbIndex = 1;

            return ext.SokPost(dbIndex, villk, 1, id);
        }

        #endregion

        #region KST

        public static TA_STATUS Find(this IWritingTable<KST> ext, string id, TA_SOKVILLK villk = TA_SOKVILLK.LIKA)
        {
            const int dbIndex = 1;

            return ext.SokPost(dbIndex, villk, 1, id);
        }

        #endregion

        #region FORETAG

        public static TA_STATUS Find(this IWritingTable<FORETAG> ext, string id, TA_SOKVILLK villk = TA_SOKVILLK.LIKA)
        {
            const int dbIndex = 1;

            return ext.SokPost(dbIndex, villk, 1, id);
        }
        
        #endregion

        #region REKAR

        /// <summary>
        /// The key is an int here, while the other single-key Find helpers take a string.
        /// </summary>
        public static TA_STATUS Find(this IWritingTable<REKAR> ext, int id, TA_SOKVILLK villk = TA_SOKVILLK.LIKA)
        {
            const int dbIndex = 1;

            return ext.SokPost(dbIndex, villk, 1, id);
        }
        
        #endregion

        #region ARTIKEL

        public static TA_STATUS Find(this IWritingTable<ARTIKEL> ext, string id, TA_SOKVILLK villk = TA_SOKVILLK.LIKA)
        {
            const int dbIndex = 1;

            return ext.SokPost(dbIndex, villk, 1, id);
        }

#endregion

        #region PERSALDO

        /// <summary>
        /// Bindex, villk, antal, Kontonr, Dim, Spec, Period, Metadim
        /// </summary>
        public static TA_STATUS Find(this IWritingTable<PERSALDO> ext, string kontonr, PERSALDO.DIM dim, string spec, int period, PERSALDO.METADIM metadim)
        {
            const int dbindex = 1;
            // DIM and METADIM are cast to int, so they are passed as plain numbers like period.
            return ext.SokPost(dbindex, TA_SOKVILLK.LIKA, 5, kontonr, 
                (int)dim, spec, period, (int)metadim);
        }

        #endregion

        #region RADTEXT

        /// <summary>
        /// Searches with SISTA_LIKA over all four parts of the row id: Rekar, Serie, Vernr and Radnr,
        /// in that order.
        /// </summary>
        public static TA_STATUS FindLast(this IWritingTable<RADTEXT> ext, RSVR rsvr)
        {
            const int dbindex = 1;
            const TA_SOKVILLK villk = TA_SOKVILLK.SISTA_LIKA;
            return ext.SokPost(dbindex, villk, 4, rsvr.Rekar, rsvr.Serie, rsvr.Vernr, rsvr.Radnr);
        }

        #endregion

        #region VER
        
        /// <summary>
        /// Passes all three parts of the RSV; for example RSV(1, 2, 5) sends count 3 and the values
        /// 1, 2, 5.
        /// </summary>
        public static TA_STATUS Find(this IWritingTable<VER> ext, RSV rsv, TA_SOKVILLK villk = TA_SOKVILLK.LIKA)
        {
            const int dbIndex = 1;

            return ext.SokPost(dbIndex, villk, 3, rsv.Rekar, rsv.Serie, rsv.Vernr);
        }

        /// <summary>
        /// Passes only Rekar and Serie, two of the three key parts that Find uses.
        /// </summary>
        public static TA_STATUS FindFirst(this IWritingTable<VER> ext, int rekar, int serie)
        {
            const int dbIndex = 1;

            return ext.SokPost(dbIndex, TA_SOKVILLK.FORSTA_LIKA, 2, rekar, serie);
        }

        /// <summary>
        /// Uses the same two key parts as FindFirst, but with SISTA_LIKA.
        /// </summary>
        public static TA_STATUS FindLast(this IWritingTable<VER> ext, int rekar, int serie)
        {
            const int dbIndex = 1;

            return ext.SokPost(dbIndex, TA_SOKVILLK.SISTA_LIKA, 2, rekar, serie);
        }

#endregion

        #region KUNDFAKT

        /// <summary>
        /// Searches KUNDFAKT on serie alone; FindLast below differs only in using SISTA_LIKA.
        /// </summary>
        public static TA_STATUS FindFirst(this IWritingTable<KUNDFAKT> ext, int serie)
        {
            const int dbIndex = 1;

            return ext.SokPost(dbIndex, TA_SOKVILLK.FORSTA_LIKA, 1, serie);
        }

        public static TA_STATUS FindLast(this IWritingTable<KUNDFAKT> ext, int serie)
        {
            const int dbIndex = 1;

            return ext.SokPost(dbIndex, TA_SOKVILLK.SISTA_LIKA, 1, serie);
        }

        #endregion

        #region LEVFAKT

        /// <summary>
        /// Unlike the other Find helpers, the condition is fixed to LIKA and cannot be passed
        /// in.
        /// </summary>
        public static TA_STATUS Find(this IWritingTable<LEVFAKT> ext,  int serie, int vernr)
        {
            const int dbIndex = 1;

            return ext.SokPost(dbIndex, TA_SOKVILLK.LIKA, 2, serie, vernr);
        }

        /// <summary>
        /// Searches on serie only, the first of the two key parts that Find above passes.
        /// </summary>
        public static TA_STATUS FindFirst(this IWritingTable<LEVFAKT> ext, int serie)
        {
            const int dbIndex = 1;

            return ext.SokPost(dbIndex, TA_SOKVILLK.FORSTA_LIKA, 1, serie);
        }

        public static TA_STATUS FindLast(this IWritingTable<LEVFAKT> ext, int serie)
        {
            const int dbIndex = 1;

            return ext.SokPost(dbIndex, TA_SOKVILLK.SISTA_LIKA, 1, serie);
        }

        #endregion
    }
}
