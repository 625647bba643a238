// Stand-in for the host's native MikroFendafen ISAM engine (the real one, in C#, is in
// Fendafen/Module1*.cs and cannot be built or run here). A small managed table engine:
// a table is one plain text file (its definition, a header and one line per record); field list,
// field types and indexes come from a definition "Database:<TABLE>" embedded in this assembly.
// Cursor, index order, search with the TA_SOKVILLK conditions on the first n key fields, insert,
// update, delete, delete all, anchors, unique references, a timestamp (change counter),
// in-process locks and transactions (commit writes, abort discards).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace MikroFendafen
{
    internal enum TA_STATUS : ushort
    {
        OK,
        TABELL_SLUT,
        EJ_UNIK,
        SKIVA_FULL,
        FANNS_EJ,
        OFORENDRAD,
        LAS_KONFLIKT,
        BEHOR_KONFLIKT,
        TP_LAS_KONFLIKT
    }

    internal enum TA_SOKVILLK : ushort
    {
        FORSTA_LIKA,
        SISTA_LIKA,
        LIKA,
        SISTA_MINDRE,
        SISTA_MINDRE_LIKA,
        FORSTA_STORRE,
        FORSTA_STORRE_LIKA
    }

    /// <summary>Cursor states as TA_hemta_position tests them: 0 before first, 1 after last,
    /// 2 on a record, 3 on the first record, 4 on the last record.</summary>
    internal enum TA_POSITION : ushort
    {
        FORE, EFTER, INUTI, CURSOR_FORST, CURSOR_SIST
    }

    internal enum TA_LASTYP : ushort
    {
        S_LAS, R_LAS, U_LAS, X_LAS, EJ_LAST, RU_LAS, RX_LAS, I_LAS
    }

    /// <summary>Field types of the definitions; the number is what FeltTyp returns.</summary>
    internal enum TA_FELTTYP
    {
        streng = 1, heltal, lheltal, @enum, manad, logisk, belopp, flyttal, datum
    }

    internal class FeltDef
    {
        public string Namn;
        public TA_FELTTYP Typ;
        public ushort Lengd;
    }

    internal class IndexDef
    {
        public ushort Nr;
        public bool Unik;
        /// <summary>Key fields as field numbers from 1.</summary>
        public ushort[] Felt;
    }

    /// <summary>A table definition: the FIELD and INDEX lines of a "Database:&lt;TABLE&gt;" text.</summary>
    internal class Definition
    {
        public readonly List<FeltDef> Felt = new List<FeltDef>();
        public readonly List<IndexDef> Index = new List<IndexDef>();
        public readonly List<string> Rader = new List<string>();

        /// <summary>Field number from 1, matched without regard to case (as TA_felt_nr's _stricmp); 0 when missing.</summary>
        public ushort FeltNr(string namn)
        {
            for (int i = 0; i < Felt.Count; i++)
                if (string.Equals(Felt[i].Namn, namn, StringComparison.OrdinalIgnoreCase))
                    return (ushort)(i + 1);
            return 0;
        }

        public IndexDef HemtaIndex(ushort nr)
        {
            return Index.FirstOrDefault(x => x.Nr == nr);
        }

        /// <summary>Reads one definition line; returns false for a line that is not FIELD or INDEX.</summary>
        public bool LesRad(string rad, string kalla)
        {
            var text = rad;
            int kommentar = text.IndexOf('#');
            if (kommentar >= 0)
                text = text.Substring(0, kommentar);
            var delar = text.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (delar.Length == 0)
                return true;
            switch (delar[0].ToUpperInvariant())
            {
                case "FIELD":
                {
                    if (delar.Length < 3)
                        throw new FormatException("Felaktig FIELD-rad i " + kalla + ": " + rad);
                    TA_FELTTYP typ;
                    if (!Enum.TryParse(delar[2].ToLowerInvariant(), out typ))
                        throw new FormatException("Okänd fälttyp '" + delar[2] + "' i " + kalla);
                    var felt = new FeltDef { Namn = delar[1], Typ = typ, Lengd = StandardLengd(typ) };
                    if (delar.Length > 3)
                        felt.Lengd = ushort.Parse(delar[3], CultureInfo.InvariantCulture);
                    else if (typ == TA_FELTTYP.streng)
                        throw new FormatException("Fältet " + delar[1] + " i " + kalla + " saknar längd");
                    Felt.Add(felt);
                    break;
                }
                case "INDEX":
                {
                    if (delar.Length < 4)
                        throw new FormatException("Felaktig INDEX-rad i " + kalla + ": " + rad);
                    var index = new IndexDef
                    {
                        Nr = ushort.Parse(delar[1], CultureInfo.InvariantCulture),
                        Unik = string.Equals(delar[2], "UNIQUE", StringComparison.OrdinalIgnoreCase),
                    };
                    var namn = string.Join("", delar.Skip(3)).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    index.Felt = namn.Select(n =>
                    {
                        var nr = FeltNr(n);
                        if (nr == 0)
                            throw new FormatException("Index " + index.Nr + " i " + kalla + " nämner okänt fält " + n);
                        return nr;
                    }).ToArray();
                    Index.Add(index);
                    break;
                }
                default:
                    return false;
            }
            Rader.Add(rad);
            return true;
        }

        static ushort StandardLengd(TA_FELTTYP typ)
        {
            switch (typ)
            {
                case TA_FELTTYP.heltal:
                case TA_FELTTYP.@enum:
                case TA_FELTTYP.manad:
                    return 2;
                case TA_FELTTYP.logisk:
                    return 1;
                case TA_FELTTYP.belopp:
                case TA_FELTTYP.flyttal:
                    return 8;
                default:
                    return 4;
            }
        }

        /// <summary>Converts a value a writer passes (short, int, long, decimal, "J"/"N", enums ...) to the field's CLR type; empty becomes null.</summary>
        public static object Konvertera(object varde, FeltDef felt)
        {
            if (varde == null || varde is DBNull)
                return null;
            var text = varde as string;
            if (text != null && felt.Typ != TA_FELTTYP.streng && text.Trim().Length == 0)
                return null;
            var inv = CultureInfo.InvariantCulture;
            if (varde is Enum)
                varde = Convert.ToInt64(varde, inv);
            switch (felt.Typ)
            {
                case TA_FELTTYP.streng:
                    text = varde is bool ? ((bool)varde ? "J" : "N") : Convert.ToString(varde, inv);
                    return text.Length == 0 ? null : text;
                case TA_FELTTYP.heltal:
                case TA_FELTTYP.lheltal:
                case TA_FELTTYP.@enum:
                case TA_FELTTYP.manad:
                    if (varde is bool)
                        return (bool)varde ? 1 : 0;
                    if (text != null)
                        return int.Parse(text.Trim(), NumberStyles.Integer, inv);
                    return Convert.ToInt32(varde, inv);
                case TA_FELTTYP.logisk:
                    if (text != null)
                    {
                        var t = text.Trim().ToUpperInvariant();
                        if (t == "J" || t == "JA" || t == "TRUE" || t == "1")
                            return true;
                        if (t == "N" || t == "NEJ" || t == "FALSE" || t == "0")
                            return false;
                        throw new FormatException("Kan inte tolka '" + text + "' som logiskt värde i fältet " + felt.Namn);
                    }
                    if (varde is bool)
                        return varde;
                    return Convert.ToDecimal(varde, inv) != 0;
                case TA_FELTTYP.belopp:
                    if (text != null)
                        return decimal.Parse(text.Trim(), NumberStyles.Number, inv);
                    return Convert.ToDecimal(varde, inv);
                case TA_FELTTYP.flyttal:
                    if (text != null)
                        return double.Parse(text.Trim(), NumberStyles.Float, inv);
                    return Convert.ToDouble(varde, inv);
                case TA_FELTTYP.datum:
                    if (text != null)
                        return DateTime.Parse(text.Trim(), inv);
                    return Convert.ToDateTime(varde, inv);
            }
            return varde;
        }

        /// <summary>Orders two field values: empty first, strings by ordinal, the rest by IComparable.</summary>
        public static int Jamfor(object a, object b)
        {
            if (a == null)
                return b == null ? 0 : -1;
            if (b == null)
                return 1;
            var sa = a as string;
            if (sa != null)
                return string.CompareOrdinal(sa, b as string ?? Convert.ToString(b, CultureInfo.InvariantCulture));
            return ((IComparable)a).CompareTo(b);
        }
    }

    internal class Post
    {
        public uint Id;
        public object[] Varden;
    }

    /// <summary>
    /// One table file, shared by every handle open on it in this process. Outside a transaction
    /// each change is written to the file at once; while a started transaction holds the table,
    /// changes stay in memory until the transaction ends (written) or is aborted (reread).
    /// </summary>
    internal class TabellFil
    {
        const string Huvud = "MIKROFENDAFEN 1";

        public string Sokvag;
        public string Namn;
        public int Versionsnr;
        public int Timestamp;
        public uint NastaId = 1;
        public Definition Def;
        public List<Post> Poster = new List<Post>();
        public int Oppnade;
        public DateTime SenastSkriven;
        public long SenastLangd;

        /// <summary>Changed on every change in memory, so handles know when their sorted view is old.</summary>
        public int Andring;
        Dictionary<ushort, List<Post>> sorterade = new Dictionary<ushort, List<Post>>();

        public Transaktion Transaktion;
        public bool Andrad;

        // In-process locks, held per handle.
        public readonly Dictionary<Tabell, ushort> TabLas = new Dictionary<Tabell, ushort>();
        public readonly Dictionary<uint, Tabell> PostLas = new Dictionary<uint, Tabell>();
        public Tabell NyPostLas;

        public static TabellFil Las(string sokvag)
        {
            var fil = new TabellFil { Sokvag = sokvag };
            fil.LasIn();
            return fil;
        }

        public void LasIn()
        {
            var rader = File.ReadAllLines(Sokvag, Encoding.UTF8);
            if (rader.Length == 0 || rader[0] != Huvud)
                throw new InvalidDataException("Filen " + Sokvag + " är ingen Fendafen-tabell.");
            var def = new Definition();
            var poster = new List<Post>();
            int i = 1;
            for (; i < rader.Length && rader[i] != "DATA"; i++)
            {
                var rad = rader[i];
                if (rad.StartsWith("TABLE ", StringComparison.Ordinal))
                    Namn = rad.Substring(6).Trim();
                else if (rad.StartsWith("VERSION ", StringComparison.Ordinal))
                    Versionsnr = int.Parse(rad.Substring(8), CultureInfo.InvariantCulture);
                else if (rad.StartsWith("TIMESTAMP ", StringComparison.Ordinal))
                    Timestamp = int.Parse(rad.Substring(10), CultureInfo.InvariantCulture);
                else if (rad.StartsWith("NEXTID ", StringComparison.Ordinal))
                    NastaId = uint.Parse(rad.Substring(7), CultureInfo.InvariantCulture);
                else
                    def.LesRad(rad, Sokvag);
            }
            for (i++; i < rader.Length; i++)
            {
                if (rader[i].Length == 0)
                    continue;
                var delar = rader[i].Split('\t');
                var post = new Post { Id = uint.Parse(delar[0], CultureInfo.InvariantCulture), Varden = new object[def.Felt.Count] };
                for (int f = 0; f < def.Felt.Count && f + 1 < delar.Length; f++)
                    post.Varden[f] = Avkoda(delar[f + 1], def.Felt[f]);
                poster.Add(post);
            }
            Def = def;
            Poster = poster;
            Andrad = false;
            SenastSkriven = File.GetLastWriteTimeUtc(Sokvag);
            SenastLangd = new FileInfo(Sokvag).Length;
            Forandrad();
        }

        /// <summary>Writes the whole table; inside a started transaction only marks it changed.</summary>
        public void Skriv()
        {
            Timestamp++;
            Forandrad();
            if (Transaktion != null)
            {
                Andrad = true;
                return;
            }
            Spara();
        }

        public void Spara()
        {
            var sb = new StringBuilder();
            sb.Append(Huvud).Append('\n');
            sb.Append("TABLE ").Append(Namn).Append('\n');
            sb.Append("VERSION ").Append(Versionsnr.ToString(CultureInfo.InvariantCulture)).Append('\n');
            sb.Append("TIMESTAMP ").Append(Timestamp.ToString(CultureInfo.InvariantCulture)).Append('\n');
            sb.Append("NEXTID ").Append(NastaId.ToString(CultureInfo.InvariantCulture)).Append('\n');
            foreach (var rad in Def.Rader)
                sb.Append(rad).Append('\n');
            sb.Append("DATA\n");
            foreach (var post in Poster)
            {
                sb.Append(post.Id.ToString(CultureInfo.InvariantCulture));
                for (int f = 0; f < Def.Felt.Count; f++)
                    sb.Append('\t').Append(Koda(post.Varden[f]));
                sb.Append('\n');
            }
            File.WriteAllText(Sokvag, sb.ToString(), new UTF8Encoding(false));
            Andrad = false;
            SenastSkriven = File.GetLastWriteTimeUtc(Sokvag);
            SenastLangd = new FileInfo(Sokvag).Length;
        }

        public void Forandrad()
        {
            Andring++;
            sorterade.Clear();
        }

        static string Koda(object varde)
        {
            if (varde == null)
                return "";
            string text;
            if (varde is bool)
                text = (bool)varde ? "J" : "N";
            else if (varde is DateTime)
                text = ((DateTime)varde).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
            else if (varde is double)
                text = ((double)varde).ToString("R", CultureInfo.InvariantCulture);
            else
                text = Convert.ToString(varde, CultureInfo.InvariantCulture);
            var sb = new StringBuilder();
            foreach (var c in text)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        static object Avkoda(string text, FeltDef felt)
        {
            if (text.Length == 0)
                return null;
            var sb = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                var c = text[i];
                if (c == '\\' && i + 1 < text.Length)
                {
                    i++;
                    c = text[i] == 't' ? '\t' : text[i] == 'n' ? '\n' : text[i] == 'r' ? '\r' : text[i];
                }
                sb.Append(c);
            }
            if (felt.Typ == TA_FELTTYP.streng)
                return sb.ToString();
            return Definition.Konvertera(sb.ToString(), felt);
        }

        /// <summary>The records in the order of an index (by its key fields, then insertion); index 0 is insertion order.</summary>
        public List<Post> Sorterade(ushort index)
        {
            List<Post> lista;
            if (!sorterade.TryGetValue(index, out lista))
            {
                lista = new List<Post>(Poster);
                var jamforare = Jamforare(index);
                lista.Sort(jamforare);
                sorterade[index] = lista;
            }
            return lista;
        }

        public Comparison<Post> Jamforare(ushort index)
        {
            var def = Def.HemtaIndex(index);
            return (a, b) =>
            {
                if (def != null)
                {
                    foreach (var f in def.Felt)
                    {
                        int k = Definition.Jamfor(a.Varden[f - 1], b.Varden[f - 1]);
                        if (k != 0)
                            return k;
                    }
                }
                return a.Id.CompareTo(b.Id);
            };
        }

        public Post HittaId(uint id)
        {
            return Poster.FirstOrDefault(p => p.Id == id);
        }

        /// <summary>The unique index that another record already holds the values of, or 0.</summary>
        public ushort Dublett(object[] varden, uint egetId)
        {
            foreach (var index in Def.Index.Where(x => x.Unik))
            {
                foreach (var post in Poster)
                {
                    if (post.Id == egetId)
                        continue;
                    if (index.Felt.All(f => Definition.Jamfor(post.Varden[f - 1], varden[f - 1]) == 0))
                        return index.Nr;
                }
            }
            return 0;
        }

        public static bool Delad(ushort lastyp)
        {
            return lastyp == (ushort)TA_LASTYP.S_LAS || lastyp == (ushort)TA_LASTYP.R_LAS || lastyp == (ushort)TA_LASTYP.EJ_LAST;
        }

        /// <summary>True when another handle holds a table lock that excludes writing (or, for a shared request, any exclusive one).</summary>
        public bool TabellLastAvAnnan(Tabell tabell, ushort lastyp)
        {
            foreach (var las in TabLas)
            {
                if (las.Key == tabell)
                    continue;
                if (!(Delad(las.Value) && Delad(lastyp)))
                    return true;
            }
            return false;
        }

        public bool PostLastAvAnnan(Tabell tabell, uint id)
        {
            Tabell agare;
            return PostLas.TryGetValue(id, out agare) && agare != tabell;
        }

        public void SlappLas(Tabell tabell)
        {
            TabLas.Remove(tabell);
            foreach (var id in PostLas.Where(x => x.Value == tabell).Select(x => x.Key).ToList())
                PostLas.Remove(id);
            if (NyPostLas == tabell)
                NyPostLas = null;
        }
    }

    /// <summary>One open handle on a table file: cursor, order, record buffer, anchors and its locks.</summary>
    internal class Tabell
    {
        public int Handtag;
        public TabellFil Fil;
        public bool LesEndast;
        public ushort Ordning;
        public TA_POSITION Lage = TA_POSITION.FORE;
        public Post Aktuell;
        public object[] Buffert;
        public ushort SenasteDublett;
        public readonly Dictionary<ushort, uint> Ankare = new Dictionary<ushort, uint>();
        ushort nastaAnkare = 1;
        public readonly Dictionary<string, IntPtr> Strangar = new Dictionary<string, IntPtr>();

        public Definition Def { get { return Fil.Def; } }

        public void TomBuffert()
        {
            Buffert = new object[Def.Felt.Count];
        }

        void LesIn(Post post)
        {
            Aktuell = post;
            Lage = TA_POSITION.INUTI;
            Buffert = (object[])post.Varden.Clone();
        }

        /// <summary>The current record in the file now (it may have been replaced by an abort), or null.</summary>
        public Post AktuellPost()
        {
            if (Lage != TA_POSITION.INUTI || Aktuell == null)
                return null;
            return Fil.HittaId(Aktuell.Id);
        }

        /// <summary>Where the current record stands in the order: its index, or where it would go.</summary>
        int Plats(List<Post> lista, out bool hittad)
        {
            int i = lista.BinarySearch(Aktuell, Comparer<Post>.Create(Fil.Jamforare(Ordning)));
            hittad = i >= 0 && lista[i].Id == Aktuell.Id;
            return i >= 0 ? i : ~i;
        }

        public void SettCursor(ushort pos)
        {
            var lista = Fil.Sorterade(Ordning);
            switch ((TA_POSITION)pos)
            {
                case TA_POSITION.FORE:
                    Lage = TA_POSITION.FORE;
                    Aktuell = null;
                    break;
                case TA_POSITION.EFTER:
                    Lage = TA_POSITION.EFTER;
                    Aktuell = null;
                    break;
                case TA_POSITION.CURSOR_FORST:
                    if (lista.Count > 0) LesIn(lista[0]); else SettCursor((ushort)TA_POSITION.FORE);
                    break;
                case TA_POSITION.CURSOR_SIST:
                    if (lista.Count > 0) LesIn(lista[lista.Count - 1]); else SettCursor((ushort)TA_POSITION.EFTER);
                    break;
            }
        }

        public TA_STATUS LesPost(ushort riktning)
        {
            var lista = Fil.Sorterade(Ordning);
            bool nesta = riktning != 0;
            int i;
            if (Lage == TA_POSITION.FORE)
                i = nesta ? 0 : -1;
            else if (Lage == TA_POSITION.EFTER)
                i = nesta ? lista.Count : lista.Count - 1;
            else
            {
                bool hittad;
                int plats = Plats(lista, out hittad);
                i = nesta ? (hittad ? plats + 1 : plats) : plats - 1;
            }
            if (i < 0)
            {
                SettCursor((ushort)TA_POSITION.FORE);
                return TA_STATUS.TABELL_SLUT;
            }
            if (i >= lista.Count)
            {
                SettCursor((ushort)TA_POSITION.EFTER);
                return TA_STATUS.TABELL_SLUT;
            }
            LesIn(lista[i]);
            return TA_STATUS.OK;
        }

        TA_STATUS Skrivbar()
        {
            if (LesEndast)
                return TA_STATUS.BEHOR_KONFLIKT;
            if (Fil.TabLas.Any(x => x.Key != this && !TabellFil.Delad(x.Value)))
                return TA_STATUS.LAS_KONFLIKT;
            return TA_STATUS.OK;
        }

        public TA_STATUS NyPost()
        {
            var status = Skrivbar();
            if (status != TA_STATUS.OK)
                return status;
            if (Fil.NyPostLas != null && Fil.NyPostLas != this)
                return TA_STATUS.LAS_KONFLIKT;
            var varden = (object[])Buffert.Clone();
            SenasteDublett = Fil.Dublett(varden, 0);
            if (SenasteDublett != 0)
                return TA_STATUS.EJ_UNIK;
            var post = new Post { Id = Fil.NastaId++, Varden = varden };
            Fil.Poster.Add(post);
            Fil.Skriv();
            LesIn(post);
            return TA_STATUS.OK;
        }

        public TA_STATUS Uppdatera()
        {
            var status = Skrivbar();
            if (status != TA_STATUS.OK)
                return status;
            var post = AktuellPost();
            if (post == null)
                return TA_STATUS.FANNS_EJ;
            if (Fil.PostLastAvAnnan(this, post.Id))
                return TA_STATUS.LAS_KONFLIKT;
            var varden = (object[])Buffert.Clone();
            SenasteDublett = Fil.Dublett(varden, post.Id);
            if (SenasteDublett != 0)
                return TA_STATUS.EJ_UNIK;
            post.Varden = varden;
            Fil.Skriv();
            LesIn(post);
            return TA_STATUS.OK;
        }

        /// <summary>Deletes the current record; the next record in the order becomes current and is read.</summary>
        public TA_STATUS TaBort()
        {
            var status = Skrivbar();
            if (status != TA_STATUS.OK)
                return status;
            var post = AktuellPost();
            if (post == null)
                return TA_STATUS.FANNS_EJ;
            if (Fil.PostLastAvAnnan(this, post.Id))
                return TA_STATUS.LAS_KONFLIKT;
            Fil.Poster.Remove(post);
            Fil.PostLas.Remove(post.Id);
            Fil.Skriv();
            Aktuell = post;
            // At the end of the table the buffer keeps the deleted record, as the native buffer does.
            LesPost(1);
            return TA_STATUS.OK;
        }

        public TA_STATUS TaBortAlla()
        {
            var status = Skrivbar();
            if (status != TA_STATUS.OK)
                return status;
            Fil.Poster.Clear();
            Fil.PostLas.Clear();
            Fil.Skriv();
            SettCursor((ushort)TA_POSITION.FORE);
            return TA_STATUS.OK;
        }

        /// <summary>
        /// Searches on the first n key fields of an index, which becomes the current order. On
        /// success the record found is current; otherwise the cursor stays where it was.
        /// </summary>
        public TA_STATUS SokPost(ushort index, ushort villk, ushort n, object[] nycklar)
        {
            var def = Def.HemtaIndex(index);
            if (def == null)
                throw new ArgumentOutOfRangeException("index", "Tabellen " + Fil.Namn + " har inget index " + index + ".");
            if (n > def.Felt.Length)
                n = (ushort)def.Felt.Length;
            var sok = new object[n];
            for (int k = 0; k < n; k++)
                sok[k] = Definition.Konvertera(nycklar != null && k < nycklar.Length ? nycklar[k] : null, Def.Felt[def.Felt[k] - 1]);
            Ordning = index;
            var lista = Fil.Sorterade(index);
            Func<Post, int> jamfor = post =>
            {
                for (int k = 0; k < n; k++)
                {
                    int j = Definition.Jamfor(post.Varden[def.Felt[k] - 1], sok[k]);
                    if (j != 0)
                        return j;
                }
                return 0;
            };
            Post traff = null;
            switch ((TA_SOKVILLK)villk)
            {
                case TA_SOKVILLK.FORSTA_LIKA:
                case TA_SOKVILLK.LIKA:
                    traff = lista.FirstOrDefault(p => jamfor(p) == 0);
                    break;
                case TA_SOKVILLK.SISTA_LIKA:
                    traff = lista.LastOrDefault(p => jamfor(p) == 0);
                    break;
                case TA_SOKVILLK.SISTA_MINDRE:
                    traff = lista.LastOrDefault(p => jamfor(p) < 0);
                    break;
                case TA_SOKVILLK.SISTA_MINDRE_LIKA:
                    traff = lista.LastOrDefault(p => jamfor(p) <= 0);
                    break;
                case TA_SOKVILLK.FORSTA_STORRE:
                    traff = lista.FirstOrDefault(p => jamfor(p) > 0);
                    break;
                case TA_SOKVILLK.FORSTA_STORRE_LIKA:
                    traff = lista.FirstOrDefault(p => jamfor(p) >= 0);
                    break;
            }
            if (traff == null)
                return TA_STATUS.FANNS_EJ;
            LesIn(traff);
            return TA_STATUS.OK;
        }

        public ushort FastAnkare()
        {
            var post = AktuellPost();
            if (post == null)
                return 0;
            var nr = nastaAnkare++;
            Ankare[nr] = post.Id;
            return nr;
        }

        public TA_STATUS TaBortAnkare(ushort postref)
        {
            return Ankare.Remove(postref) ? TA_STATUS.OK : TA_STATUS.FANNS_EJ;
        }

        public TA_STATUS SokAnkare(ushort postref)
        {
            uint id;
            Post post;
            if (!Ankare.TryGetValue(postref, out id) || (post = Fil.HittaId(id)) == null)
                return TA_STATUS.FANNS_EJ;
            LesIn(post);
            return TA_STATUS.OK;
        }

        public byte ErAnkareAktuell(ushort postref)
        {
            uint id;
            var post = AktuellPost();
            return (byte)(post != null && Ankare.TryGetValue(postref, out id) && id == post.Id ? 1 : 0);
        }

        public uint HemtaUnikPostreferens()
        {
            var post = AktuellPost();
            return post == null ? 0 : post.Id;
        }

        public void GaTillUnikPostreferens(uint pos)
        {
            var post = Fil.HittaId(pos);
            if (post != null)
                LesIn(post);
        }

        public TA_STATUS LasTab(ushort lastyp)
        {
            if (lastyp == (ushort)TA_LASTYP.EJ_LAST)
                return TA_STATUS.OK;
            if (Fil.TabellLastAvAnnan(this, lastyp))
                return TA_STATUS.LAS_KONFLIKT;
            if (!TabellFil.Delad(lastyp) && Fil.PostLas.Values.Any(t => t != this))
                return TA_STATUS.LAS_KONFLIKT;
            Fil.TabLas[this] = lastyp;
            return TA_STATUS.OK;
        }

        public TA_STATUS LasPost(ushort lastyp)
        {
            var post = AktuellPost();
            if (post == null)
                return TA_STATUS.FANNS_EJ;
            if (lastyp == (ushort)TA_LASTYP.EJ_LAST)
                return TA_STATUS.OK;
            if (Fil.PostLastAvAnnan(this, post.Id) || Fil.TabLas.Any(x => x.Key != this && !TabellFil.Delad(x.Value)))
                return TA_STATUS.LAS_KONFLIKT;
            Fil.PostLas[post.Id] = this;
            return TA_STATUS.OK;
        }

        public TA_STATUS LasUppTab()
        {
            Fil.TabLas.Remove(this);
            return TA_STATUS.OK;
        }

        public TA_STATUS LasUppPost()
        {
            foreach (var id in Fil.PostLas.Where(x => x.Value == this).Select(x => x.Key).ToList())
                Fil.PostLas.Remove(id);
            return TA_STATUS.OK;
        }

        public TA_STATUS LasNyPost()
        {
            if (Fil.NyPostLas != null && Fil.NyPostLas != this)
                return TA_STATUS.LAS_KONFLIKT;
            Fil.NyPostLas = this;
            return TA_STATUS.OK;
        }

        public TA_STATUS LasUppNyPost()
        {
            if (Fil.NyPostLas == this)
                Fil.NyPostLas = null;
            return TA_STATUS.OK;
        }

        public IntPtr Strang(string text)
        {
            // Kept until the table closes, as the native engine keeps its names.
            IntPtr p;
            if (!Strangar.TryGetValue(text, out p))
            {
                p = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(text);
                Strangar[text] = p;
            }
            return p;
        }
    }

    /// <summary>A transaction: its enlisted tables with lock types, and the last lock conflict.</summary>
    internal class Transaktion
    {
        public int Handtag;
        public readonly List<KeyValuePair<Tabell, ushort>> Tabeller = new List<KeyValuePair<Tabell, ushort>>();
        public bool Startad;
        public string Laskonflikt;

        IEnumerable<TabellFil> Filer()
        {
            return Tabeller.Select(x => x.Key.Fil).Distinct();
        }

        /// <summary>Takes every enlisted table's lock; on a conflict releases what it took and returns that status.</summary>
        public TA_STATUS Starta()
        {
            var tagna = new List<Tabell>();
            foreach (var t in Tabeller)
            {
                var hade = t.Key.Fil.TabLas.ContainsKey(t.Key);
                var status = t.Key.LasTab(t.Value);
                if (status != TA_STATUS.OK)
                {
                    foreach (var tagen in tagna)
                        tagen.LasUppTab();
                    Laskonflikt = "Låskonflikt: tabellen " + t.Key.Fil.Namn + " är låst av en annan användare.";
                    return status;
                }
                if (!hade)
                    tagna.Add(t.Key);
            }
            foreach (var fil in Filer())
            {
                fil.Transaktion = this;
                fil.Andrad = false;
            }
            Startad = true;
            return TA_STATUS.OK;
        }

        /// <summary>Writes what the enlisted tables changed, then releases the locks.</summary>
        public void Avsluta()
        {
            foreach (var fil in Filer())
            {
                fil.Transaktion = null;
                if (fil.Andrad)
                    fil.Spara();
            }
            Slapp();
        }

        /// <summary>Discards what the enlisted tables changed by reading their files again, then releases the locks.</summary>
        public void Avbryt()
        {
            foreach (var fil in Filer())
            {
                fil.Transaktion = null;
                if (fil.Andrad)
                    fil.LasIn();
            }
            Slapp();
        }

        void Slapp()
        {
            foreach (var t in Tabeller)
                t.Key.LasUppTab();
            Startad = false;
        }
    }

    /// <summary>The engine's registries: open handles, shared table files and transactions, by int handle.</summary>
    internal static class Motor
    {
        public static readonly object Las = new object();
        static int nastaHandtag = 1;
        static readonly Dictionary<int, Tabell> tabeller = new Dictionary<int, Tabell>();
        static readonly Dictionary<string, TabellFil> filer = new Dictionary<string, TabellFil>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<int, Transaktion> transaktioner = new Dictionary<int, Transaktion>();

        public static string Normalisera(string sokvag)
        {
            if (Path.DirectorySeparatorChar == '/')
                sokvag = sokvag.Replace('\\', '/');
            sokvag = Path.GetFullPath(sokvag);
            // The host's file system ignores case: "KONTO.exd" opens KONTO.EXD.
            var katalog = Path.GetDirectoryName(sokvag);
            if (!File.Exists(sokvag) && Directory.Exists(katalog))
                return Directory.EnumerateFiles(katalog).FirstOrDefault(f => string.Equals(Path.GetFileName(f), Path.GetFileName(sokvag), StringComparison.OrdinalIgnoreCase)) ?? sokvag;
            return sokvag;
        }

        /// <summary>Opens a table file; a file that does not exist raises FileNotFoundException.</summary>
        public static int Oppna(string sokvag, bool lesEndast)
        {
            var full = Normalisera(sokvag);
            if (!File.Exists(full))
                throw new FileNotFoundException("Tabellfilen " + sokvag + " finns inte.", sokvag);
            TabellFil fil;
            if (!filer.TryGetValue(full, out fil))
            {
                fil = TabellFil.Las(full);
                filer[full] = fil;
            }
            else if (fil.Transaktion == null && (File.GetLastWriteTimeUtc(full) != fil.SenastSkriven || new FileInfo(full).Length != fil.SenastLangd))
            {
                // Written by someone else since it was read (e.g. copied or created anew).
                fil.LasIn();
            }
            fil.Oppnade++;
            var tabell = new Tabell
            {
                Handtag = nastaHandtag++,
                Fil = fil,
                LesEndast = lesEndast,
                Ordning = (ushort)(fil.Def.Index.Count > 0 ? fil.Def.Index.Min(x => x.Nr) : 0),
            };
            tabell.TomBuffert();
            tabeller[tabell.Handtag] = tabell;
            return tabell.Handtag;
        }

        public static Tabell Hemta(int handtag)
        {
            Tabell tabell;
            if (!tabeller.TryGetValue(handtag, out tabell))
                throw new ObjectDisposedException("CFendafenTabell", "Tabellen är stängd.");
            return tabell;
        }

        public static void Steng(int handtag)
        {
            Tabell tabell;
            if (!tabeller.TryGetValue(handtag, out tabell))
                return;
            tabeller.Remove(handtag);
            tabell.Fil.SlappLas(tabell);
            foreach (var p in tabell.Strangar.Values)
                System.Runtime.InteropServices.Marshal.FreeHGlobal(p);
            tabell.Strangar.Clear();
            if (--tabell.Fil.Oppnade == 0 && tabell.Fil.Transaktion == null)
                filer.Remove(tabell.Fil.Sokvag);
        }

        /// <summary>
        /// Writes an empty table with the definition in the embedded resource (e.g. "Database:KONTO")
        /// to the path, replacing any file there.
        /// </summary>
        public static void SkapaFranResurs(string sokvag, string resursnamn)
        {
            var full = Normalisera(sokvag);
            var def = new Definition();
            var stream = typeof(Motor).Assembly.GetManifestResourceStream(resursnamn);
            if (stream == null)
                throw new ArgumentException("Det finns ingen tabelldefinition " + resursnamn + ".", "resursnamn");
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                string rad;
                while ((rad = reader.ReadLine()) != null)
                    if (!def.LesRad(rad, resursnamn))
                        throw new FormatException("Okänd rad i " + resursnamn + ": " + rad);
            }
            var namn = resursnamn;
            int kolon = namn.LastIndexOf(':');
            if (kolon >= 0)
                namn = namn.Substring(kolon + 1);
            var fil = new TabellFil { Sokvag = full, Namn = namn, Def = def };
            fil.Spara();
            TabellFil oppen;
            if (filer.TryGetValue(full, out oppen))
                oppen.LasIn();
        }

        public static int NyTransaktion()
        {
            var t = new Transaktion { Handtag = nastaHandtag++ };
            transaktioner[t.Handtag] = t;
            return t.Handtag;
        }

        public static Transaktion HemtaTransaktion(int handtag)
        {
            return transaktioner[handtag];
        }

        public static void TaBortTransaktion(int handtag)
        {
            transaktioner.Remove(handtag);
        }
    }
}
