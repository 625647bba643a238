using System;
using TA_RELPOS = System.Int32;

namespace FendafenInterface
{
    /// <summary>
    /// Fler funktioner. Implementerar IDisposable
    /// </summary>
    public interface IWritingTable<T> : IDisposable, IBaseTable
    {
        /// <summary>
        /// Typed view of the record the table is currently positioned on; methods that move or
        /// reread the cursor change what it refers to.
        /// </summary>
        T Current { get; }

        /// <summary>
        /// Hämta aktuell ordning i en tabell
        /// </summary>
        /// <returns></returns>
        UInt32 AktuellOrdning();
        /// <summary>
        /// Återställ felkollvariablerna.
        /// </summary>
        void AngraPost();
        /// <summary>
        /// Returnerar antalet fält i tabellen.
        /// </summary>
        /// <returns></returns>
        UInt32 AntalFelt();
        /// <summary>
        /// Antalet index i den aktuella tabellen.
        /// </summary>
        /// <returns>Antal index i den aktuella tabellen.</returns>
        UInt32 AntalIndex();
        /// <summary>
        /// Fjärrstartr av tabellens Autolas. Formulär körs för postens alla fält och tab-trigger avlöper.
        /// </summary>
        void Autolas();
        /// <summary>
        /// Avlöper tabellens autolas utan felkoll.
        /// </summary>
        /// <returns></returns>
        TA_STATUS AutolasUtanFelkoll();
        /// <summary>
        /// Avbryter en pågående transaktion
        /// </summary>
        /// <returns></returns>
        TA_STATUS AvbrytTrans();
        /// <summary>
        /// Fjärrstopp av Autolas.
        /// </summary>
        void AvslutaAutolas();
        /// <summary>
        /// Avslutar skydd för skrivning i exklusiv tabell.
        /// </summary>
        void AvslutaEnsamrett();
        /// <summary>
        /// Avslutar skrivning i exlusiv tabell
        /// </summary>
        void AvslutaEnsamrettFanemej();
        bool ByteToBool(byte b);
        /// <summary>
        /// Byter tabellens sorteringsordning med den angivna som blir primär ordning.
        /// Bevakning och filter sker enligt den nu primära ordningen. Sekundär ordning blir det index som
        /// tidigare var primärt.
        /// Byter man ordning i exklusiv tabell använder man SattExkluisvOrdning istället.
        /// </summary>
        /// <param name="index">Blivande primär ordning.</param>
        void BytOrdning(ushort index);

        /// <summary>
        /// Redeclares IDisposable.Dispose, so one public Dispose method satisfies both this
        /// interface and IDisposable.
        /// </summary>
        void Dispose();

        /// <summary>
        /// Dublettindex upptäcker ev. dubbletter när tabellen öppnas angivet flagga i SetOptioner.
        /// </summary>
        /// <returns></returns>
        UInt32 Dublettindex();
        bool ErAnkareAktuell(UInt16 postref);

        /// <summary>
        /// Returnerar referens till fast ankarpost i aktuell kontext
        /// </summary>
        /// <returns></returns>
        UInt16 FastAnkare();
        bool FeltEjNull(UInt32 felt);
        bool FeltEndrat(uint n);
        uint FeltLengd(uint felt);
        string FeltNamn(uint felt);
        ushort FeltNummer(string feltNamn);
        Int32 FeltTyp(UInt16 felt);
        void GaTillUnikPostreferens(uint pos);
        TA_BEHORIGHET HemtaBehorighet();
        Int32 HemtaChecksum(UInt16 felt);

        TA_OPTIONER HemtaOptioner();
        /// <summary>
        /// Hämta tidsstämpel för aktuell post.
        /// </summary>
        /// <returns></returns>
        Int64 HemtaTimestamp();
        /// <summary>
        /// Hämta unik referens för aktuell post.
        /// </summary>
        /// <returns></returns>
        UInt32 HemtaUnikPostreferens();
        /// <summary>
        /// Returnerar djupet i allokerad minnespool för index
        /// </summary>
        /// <returns></returns>
        UInt32 IndexDjup(UInt32 index);
        UInt32 IndexFelt(UInt32 index, uint i);
        UInt32 IndexKonv(UInt32 index, uint i);
        String IndexNamn(UInt32 index);
        bool IndexUnikt(UInt32 index);
        string Laskonflikt();
        TA_STATUS LasNyPost();
        /// <summary>
        /// Reads the current record under the given TA_LASTYP lock type. A TA_STATUS of
        /// LAS_KONFLIKT or TP_LAS_KONFLIKT reports a lock clash instead of throwing.
        /// </summary>
        TA_STATUS LasPost(TA_LASTYP lastyp);
        /// <summary>
        /// Like LasPost, but the TA_LASTYP lock type applies to the table.
        /// </summary>
        TA_STATUS LasTab(TA_LASTYP lastyp);
        TA_STATUS LasUppNyPost();
        TA_STATUS LasUppPost();
        TA_STATUS LasUppTab();
        /// <summary>
        /// Steps one record in the given TA_RIKTNING direction. The result is a TA_STATUS, so the
        /// end of the table comes back as a status code.
        /// </summary>
        TA_STATUS LesPost(TA_RIKTNING riktning);
        void LoadImage();
        UInt32 NyckelStorlek(UInt32 index);
        TA_STATUS NyPost();
        void NyPostFelkoll();
        void ReleaseImage();
        TA_RELPOS RelPos();
        void SetNewCurrentRecord();
        /// <summary>
        /// Overload that takes an explicit item; the parameterless form takes none.
        /// </summary>
        void SetNewCurrentRecord(T item);
        void SettCursor(TA_POSITION pos);
        /// <summary>
        /// Restores a position taken from RelPos; the returned TA_STATUS reports whether that
        /// succeeded.
        /// </summary>
        TA_STATUS SettRelPos(TA_RELPOS relpos);
        void SettVersionsnr(UInt32 version);
        TA_STATUS SokAnkare(ushort postref);
        /// <summary>
        /// Search on the given index with a TA_SOKVILLK condition; sokarray holds the values
        /// compared against and n is passed with it. Results come back as a TA_STATUS rather than
        /// an exception.
        /// </summary>
        TA_STATUS SokPost(UInt16 index, TA_SOKVILLK villk, UInt16 n, params object[] sokarray);
        /// <summary>
        /// Pairs with AvslutaEnsamrett; the other pair is StartaEnsamrettFanemej and
        /// AvslutaEnsamrettFanemej.
        /// </summary>
        void StartaEnsamrett();
        /// <summary>
        /// Startar skrivskydd i exklusiv tabell
        /// </summary>
        void StartaEnsamrettFanemej();
        /// <summary>
        /// Separate from Dispose in this contract; the TaBortFelkoll summary says to call it before
        /// the table is closed.
        /// </summary>
        void Steng();
        String Tabnamn();
        /// <summary>
        /// Ta bort aktuell post.
        /// </summary>
        /// <returns></returns>
        TA_STATUS TaBort();
        /// <summary>
        /// Has no status return, unlike TaBort, which returns a TA_STATUS for the current record.
        /// </summary>
        void TaBortAlla();
        TA_STATUS TaBortAnkare(UInt16 postref);
        /// <summary>
        /// Återställer felkollvariablerna. Används innan stängning av tabell.
        /// </summary>
        /// <returns></returns>
        TA_STATUS TaBortFelkoll();
        /// <summary>
        /// Testar om markören har angiven relativ position i tabellen med aktuell ordning.
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        bool TestaCursor(TA_POSITION pos);
        void TomAllaFelt();
        void TransferCurrentRecordToFendafen();
        TA_STATUS Uppdatera();
        void UppdateraFelkoll();

        /// <summary>
        /// Takes a UInt16 number, while the other field methods take uint or UInt32.
        /// </summary>
        bool Uppdaterbart(UInt16 n);
        UInt32 Versionsnr();
    }
}
