// Stand-in for the host's native MikroFendafen engine: the Module1 functions that the managed
// half of Fendafen.dll (xDraravoTable, DraravoTransaction, BaseDraravoTable) calls, under the names
// it calls them by (the native half in Fendafen/Module1*.cs stays outside the
// build). Each passes the table handle at Int_4 (or the transaction handle at Int_400) to the
// managed engine in Motor.cs. Field values and search keys travel as CLR objects, not as native
// buffers. Where the native half names no function, a plain name is used.
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using MikroFendafen;

internal static unsafe partial class Module1
{
    static Tabell T(CFendafenTabell* i)
    {
        return Motor.Hemta(i->Int_4);
    }

    static void Felkoll(Tabell t, TA_STATUS status, string anrop)
    {
        if (status != TA_STATUS.OK)
            throw new InvalidOperationException(anrop + " i tabellen " + t.Fil.Namn + " gav " + status + ".");
    }

    internal static void* @new(uint storlek)
    {
        var p = (byte*)Marshal.AllocHGlobal((int)storlek);
        for (uint k = 0; k < storlek; k++)
            p[k] = 0;
        return p;
    }

    internal static void delete(void* pekare, uint storlek)
    {
        Marshal.FreeHGlobal((IntPtr)pekare);
    }

    /// <summary>Motorn behöver ingen global start: tabelldefinitionerna läses ur sammansättningen när de behövs.</summary>
    internal static void TA_initiera()
    {
    }

    /// <summary>Skapar en tom tabellfil med definitionen i resursen (t.ex. "Database:KONTO").</summary>
    internal static void TA_skapa_tabell_fran_resurs(string filnamn, string resursnamn)
    {
        lock (Motor.Las)
        {
            Motor.SkapaFranResurs(filnamn, resursnamn);
        }
    }

    /// <summary>Oppnar tabellfilen och lägger motorns handtag i Int_4 (konstruktorn för CFendafenTabell). En fil som saknas ger FileNotFoundException.</summary>
    internal static void TA_oppna(CFendafenTabell* i, string filnamn, bool lesEndast)
    {
        lock (Motor.Las)
        {
            i->Int_4 = Motor.Oppna(filnamn, lesEndast);
        }
    }

    /// <summary>Stänger handtaget en gång och nollar Int_4, som CFendafenTabell_steng i Module1.Tabell.cs.</summary>
    internal static void CFendafenTabell_steng(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            if (i->Int_4 != 0) { Motor.Steng(i->Int_4); i->Int_4 = 0; i->Sbyte_12 = 1; }
        }
    }

    internal static void CFendafenTabell_byt_ordning(CFendafenTabell* i, ushort index)
    {
        lock (Motor.Las)
        {
            T(i).Ordning = index;
        }
    }

    internal static void CFendafenTabell_sett_cursor(CFendafenTabell* i, ushort pos)
    {
        lock (Motor.Las)
        {
            T(i).SettCursor(pos);
        }
    }

    internal static TA_STATUS CFendafenTabell_les_post(CFendafenTabell* i, ushort riktning)
    {
        lock (Motor.Las)
        {
            return T(i).LesPost(riktning);
        }
    }

    internal static TA_STATUS CFendafenTabell_uppdatera(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            return T(i).Uppdatera();
        }
    }

    /// <summary>Uppdatera med felkoll: ett fel blir ett undantag.</summary>
    internal static void CFendafenTabell_uppdatera_felkoll(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            Felkoll(T(i), T(i).Uppdatera(), "Uppdatera");
        }
    }

    internal static TA_STATUS CFendafenTabell_ny_post(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            return T(i).NyPost();
        }
    }

    /// <summary>NyPost med felkoll: ett fel blir ett undantag.</summary>
    internal static void CFendafenTabell_ny_post_felkoll(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            Felkoll(T(i), T(i).NyPost(), "NyPost");
        }
    }

    internal static void CFendafenTabell_ta_bort_alla(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            Felkoll(T(i), T(i).TaBortAlla(), "TaBortAlla");
        }
    }

    internal static TA_STATUS TA_ta_bort(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            return T(i).TaBort();
        }
    }

    /// <summary>Återställer felkollvariablerna (senaste dublettindex).</summary>
    internal static TA_STATUS TA_ta_bort_felkoll(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            T(i).SenasteDublett = 0; return TA_STATUS.OK;
        }
    }

    /// <summary>Söker på de n första nyckelfälten i index; nycklarna ges som CLR-värden i stället för en inbyggd buffert.</summary>
    internal static TA_STATUS CFendafenTabell_sok_post(CFendafenTabell* i, ushort index, ushort villk, ushort n, object[] nycklar)
    {
        lock (Motor.Las)
        {
            return T(i).SokPost(index, villk, n, nycklar);
        }
    }

    internal static void CFendafenTabell_tom_post(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            T(i).TomBuffert();
        }
    }

    /// <summary>Läser fält n (från 1) ur postbufferten som CLR-värde (null för tomt) i stället för en pekare till inbyggda data.</summary>
    internal static object CFendafenTabell_les_felt(CFendafenTabell* i, ushort n)
    {
        lock (Motor.Las)
        {
            return T(i).Buffert[n - 1];
        }
    }

    /// <summary>Skriver fält n (från 1) i postbufferten, omvandlat till fältets typ.</summary>
    internal static void CFendafenTabell_skriv_felt(CFendafenTabell* i, ushort n, object varde)
    {
        lock (Motor.Las)
        {
            var t = T(i); t.Buffert[n - 1] = Definition.Konvertera(varde, t.Def.Felt[n - 1]);
        }
    }

    internal static ushort CFendafenTabell_aktuell_ordning(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            return T(i).Ordning;
        }
    }

    internal static sbyte* CFendafenTabell_tabnamn(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            var t = T(i); return (sbyte*)t.Strang(t.Fil.Namn);
        }
    }

    internal static int CFendafenTabell_versionsnr(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            return T(i).Fil.Versionsnr;
        }
    }

    internal static ushort CFendafenTabell_dublettindex(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            return T(i).SenasteDublett;
        }
    }

    internal static ushort CFendafenTabell_antal_index(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            return (ushort)T(i).Def.Index.Count;
        }
    }

    /// <summary>Nyckelns storlek: summan av nyckelfältens längder.</summary>
    internal static ushort CFendafenTabell_nyckel_storlek(CFendafenTabell* i, ushort index)
    {
        lock (Motor.Las)
        {
            var t = T(i); var x = t.Def.HemtaIndex(index); return (ushort)(x == null ? 0 : x.Felt.Sum(f => t.Def.Felt[f - 1].Lengd));
        }
    }

    /// <summary>Indexets djup: antalet poster det håller.</summary>
    internal static ushort CFendafenTabell_index_djup(CFendafenTabell* i, ushort index)
    {
        lock (Motor.Las)
        {
            var t = T(i); return (ushort)(t.Def.HemtaIndex(index) == null ? 0 : t.Fil.Poster.Count);
        }
    }

    /// <summary>Indexets namn: tabellnamnet och indexnumret.</summary>
    internal static sbyte* CFendafenTabell_index_namn(CFendafenTabell* i, ushort index)
    {
        lock (Motor.Las)
        {
            var t = T(i); return (sbyte*)t.Strang(t.Fil.Namn + index.ToString(CultureInfo.InvariantCulture));
        }
    }

    /// <summary>Nyckeldel i:s konvertering; motorn konverterar inga nycklar.</summary>
    internal static ushort CFendafenTabell_index_konv(CFendafenTabell* k, ushort index, ushort i)
    {
        lock (Motor.Las)
        {
            T(k); return 0;
        }
    }

    /// <summary>Fältnumret för nyckeldel i (från 1) i index, 0 när den saknas.</summary>
    internal static ushort CFendafenTabell_index_felt(CFendafenTabell* k, ushort index, ushort i)
    {
        lock (Motor.Las)
        {
            var x = T(k).Def.HemtaIndex(index); return (ushort)(x == null || i < 1 || i > x.Felt.Length ? 0 : x.Felt[i - 1]);
        }
    }

    internal static byte CFendafenTabell_index_unikt(CFendafenTabell* i, ushort index)
    {
        lock (Motor.Las)
        {
            var x = T(i).Def.HemtaIndex(index); return (byte)(x != null && x.Unik ? 1 : 0);
        }
    }

    internal static ushort CFendafenTabell_antal_felt(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            return (ushort)T(i).Def.Felt.Count;
        }
    }

    internal static sbyte* CFendafenTabell_felt_namn(CFendafenTabell* i, ushort felt)
    {
        lock (Motor.Las)
        {
            var t = T(i); return (sbyte*)t.Strang(t.Def.Felt[felt - 1].Namn);
        }
    }

    internal static ushort CFendafenTabell_felt_lengd(CFendafenTabell* i, ushort felt)
    {
        lock (Motor.Las)
        {
            return T(i).Def.Felt[felt - 1].Lengd;
        }
    }

    /// <summary>Fälttypen som TA_FELTTYP-nummer: streng 1, heltal 2, lheltal 3, enum 4, manad 5, logisk 6, belopp 7, flyttal 8, datum 9.</summary>
    internal static int CFendafenTabell_felt_typ(CFendafenTabell* i, ushort felt)
    {
        lock (Motor.Las)
        {
            return (int)T(i).Def.Felt[felt - 1].Typ;
        }
    }

    /// <summary>1 när fältet i postbufferten inte är tomt.</summary>
    internal static byte CFendafenTabell_felt_ej_null(CFendafenTabell* i, ushort felt)
    {
        lock (Motor.Las)
        {
            return (byte)(T(i).Buffert[felt - 1] != null ? 1 : 0);
        }
    }

    internal static ushort TA_felt_nr(CFendafenTabell* i, string namn)
    {
        lock (Motor.Las)
        {
            return T(i).Def.FeltNr(namn);
        }
    }

    /// <summary>Fältet kan skrivas: motorn har inga beräknade fält, så varje lagrat fält är uppdaterbart.</summary>
    internal static byte TA_uppdaterbart(CFendafenTabell* i, ushort n)
    {
        lock (Motor.Las)
        {
            return (byte)(n >= 1 && n <= T(i).Def.Felt.Count ? 1 : 0);
        }
    }

    internal static TA_STATUS CFendafenTabell_las_tab(CFendafenTabell* i, ushort lastyp)
    {
        lock (Motor.Las)
        {
            return T(i).LasTab(lastyp);
        }
    }

    /// <summary>Ensamrätt i exklusiv tabell: motorn öppnar inga tabeller exklusivt, så det finns inget att starta.</summary>
    internal static void CFendafenTabell_starta_ensamrett(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            T(i);
        }
    }

    internal static TA_STATUS CFendafenTabell_las_post(CFendafenTabell* i, ushort lastyp)
    {
        lock (Motor.Las)
        {
            return T(i).LasPost(lastyp);
        }
    }

    internal static TA_STATUS CFendafenTabell_las_upp_tab(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            return T(i).LasUppTab();
        }
    }

    /// <summary>Avbryter den transaktion tabellen ingår i, om någon körs.</summary>
    internal static TA_STATUS CFendafenTabell_avbryt_trans(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            var t = T(i); if (t.Fil.Transaktion != null) t.Fil.Transaktion.Avbryt(); return TA_STATUS.OK;
        }
    }

    internal static void CFendafenTabell_avsluta_ensamrett(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            T(i);
        }
    }

    internal static TA_STATUS CFendafenTabell_las_upp_post(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            return T(i).LasUppPost();
        }
    }

    internal static TA_STATUS CFendafenTabell_las_ny_post(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            return T(i).LasNyPost();
        }
    }

    internal static TA_STATUS CFendafenTabell_las_upp_ny_post(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            return T(i).LasUppNyPost();
        }
    }

    /// <summary>Autolås kör tabellens formulär och triggrar; motorn har inga, så det lyckas alltid.</summary>
    internal static TA_STATUS CFendafenTabell_autolas(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            T(i); return TA_STATUS.OK;
        }
    }

    internal static TA_STATUS TA_autolas_utan_felkoll(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            T(i); return TA_STATUS.OK;
        }
    }

    internal static void CFendafenTabell_avsluta_autolas(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            T(i);
        }
    }

    /// <summary>Tabellens tidsstämpel: en räknare som ökar vid varje skrivning.</summary>
    internal static int CFendafenTabell_hemta_timestamp(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            return T(i).Fil.Timestamp;
        }
    }

    /// <summary>Tabellen ligger alltid i minnet, så det finns ingen avbild att ladda eller släppa.</summary>
    internal static void CFendafenTabell_load_image(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            T(i);
        }
    }

    internal static void CFendafenTabell_release_image(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            T(i);
        }
    }

    internal static uint CFendafenTabell_hemta_unik_postreferens(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            return T(i).HemtaUnikPostreferens();
        }
    }

    internal static void CFendafenTabell_ga_till_unik_postreferens(CFendafenTabell* i, uint pos)
    {
        lock (Motor.Las)
        {
            T(i).GaTillUnikPostreferens(pos);
        }
    }

    /// <summary>Kontrollsumma över fältets värden i alla poster.</summary>
    internal static int CFendafenTabell_hemta_checksum(CFendafenTabell* i, ushort felt)
    {
        lock (Motor.Las)
        {
            var t = T(i); int summa = 17; foreach (var p in t.Fil.Poster.OrderBy(p => p.Id)) { var v = p.Varden[felt - 1]; var s = v == null ? "" : Convert.ToString(v, CultureInfo.InvariantCulture); foreach (var c in s) summa = unchecked(summa * 31 + c); summa = unchecked(summa * 31 + 1); } return summa;
        }
    }

    internal static ushort TA_fast_ankare(CFendafenTabell* i)
    {
        lock (Motor.Las)
        {
            return T(i).FastAnkare();
        }
    }

    internal static TA_STATUS TA_ta_bort_ankare(CFendafenTabell* i, ushort postref)
    {
        lock (Motor.Las)
        {
            return T(i).TaBortAnkare(postref);
        }
    }

    internal static TA_STATUS TA_sok_ankare(CFendafenTabell* i, ushort postref)
    {
        lock (Motor.Las)
        {
            return T(i).SokAnkare(postref);
        }
    }

    internal static byte TA_er_last_aktuell(CFendafenTabell* i, ushort postref)
    {
        lock (Motor.Las)
        {
            return T(i).ErAnkareAktuell(postref);
        }
    }
    /// <summary>Sets up a transaction: Int_400 is the engine's transaction handle, Byte_408 0 (not running).</summary>
    internal static CTransaktion* CTransaktion_konstruktor(CTransaktion* i)
    {
        lock (Motor.Las)
        {
            i->Int_400 = Motor.NyTransaktion();
            i->Int_404 = 0;
            i->Byte_408 = 0;
            return i;
        }
    }

    /// <summary>Aborts a transaction still running, then frees it.</summary>
    internal static void CTransaktion_destruktor(CTransaktion* i)
    {
        lock (Motor.Las)
        {
            if (i->Byte_408 != 0)
            {
                Motor.HemtaTransaktion(i->Int_400).Avbryt();
                i->Byte_408 = 0;
            }
            Motor.TaBortTransaktion(i->Int_400);
        }
    }

    /// <summary>Enlists the table with this handle and lock type.</summary>
    internal static void CTransaktion_lagg_till(CTransaktion* i, int tabell, ushort las)
    {
        lock (Motor.Las)
        {
            Motor.HemtaTransaktion(i->Int_400).Tabeller.Add(new System.Collections.Generic.KeyValuePair<Tabell, ushort>(Motor.Hemta(tabell), las));
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CTransaktion_starta(CTransaktion* i)
    {
        lock (Motor.Las)
        {
            var status = Motor.HemtaTransaktion(i->Int_400).Starta();
            i->Byte_408 = (byte)(status == TA_STATUS.OK ? 1 : 0);
            return status == TA_STATUS.OK;
        }
    }

    internal static void CTransaktion_avsluta(CTransaktion* i)
    {
        lock (Motor.Las)
        {
            if (i->Byte_408 != 0)
                Motor.HemtaTransaktion(i->Int_400).Avsluta();
            i->Byte_408 = 0;
        }
    }

    internal static void CTransaktion_avbryt(CTransaktion* i)
    {
        lock (Motor.Las)
        {
            if (i->Byte_408 != 0)
                Motor.HemtaTransaktion(i->Int_400).Avbryt();
            i->Byte_408 = 0;
        }
    }

    /// <summary>The message of the transaction's last lock conflict, or null.</summary>
    internal static string TA_laskonflikt_meddelande(CTransaktion* i)
    {
        lock (Motor.Las)
        {
            return Motor.HemtaTransaktion(i->Int_400).Laskonflikt;
        }
    }
}
