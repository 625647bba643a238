/*
 * Wraps table handles and runs transactions that lock several tables together. The
 * CFendafenTabell_ and CUrval_ methods pass each call to the matching TA_ routine, using the table
 * handle kept in the object's Int_4. Some CUrval_ methods swap in the fixed index kept in
 * Ushort_8, and they track the cursor state in Ushort_72. Starting a transaction turns a
 * TA_ETT_NTRANSLAS list into a zero-terminated TA_NYTT_TRANSLAS array with TA_allokera_lastab,
 * then locks each table in turn, and undoes the earlier locks if one of them fails. The other
 * helpers free zero-terminated definition arrays, criteria trees and the linked KALKFELT list, and
 * they count and find fields.
 */
using System;
using System.Runtime.InteropServices;
using Draravo.Fendafen.MikroFendafen;

unsafe static partial class Module1
{
    /// <summary>
    /// Like the other CFendafenTabell_ wrappers, this reads the handle from Int_4 at call time, so
    /// it works on whichever table is there. After CFendafenTabell_skapa_urval that is the
    /// selection, and after CFendafenTabell_steng it is 0.
    /// </summary>
    internal static TA_STATUS CFendafenTabell_uppdatera(CFendafenTabell* i)
    {
        return TA_uppdatera(i->Int_4);
    }

    internal static void CFendafenTabell_uppdatera_felkoll(CFendafenTabell* i)
    {
        TA_uppdatera_felkoll(i->Int_4);
    }

    internal static TA_STATUS CFendafenTabell_ny_post(CFendafenTabell* i)
    {
        return TA_ny_post(i->Int_4);
    }

    /// <summary>
    /// The selection is built first because CFendafenTabell_skapa_urval may replace Int_4 with a
    /// selection handle. TA_ta_bort_alla then acts on the selected records rather than on the base
    /// table whenever criteria are pending.
    /// </summary>
    internal static void CFendafenTabell_ta_bort_alla(CFendafenTabell* i)
    {
        CFendafenTabell_skapa_urval(i);
        TA_ta_bort_alla(i->Int_4);
    }

    internal static TA_STATUS CFendafenTabell_sok_post(CFendafenTabell* i, ushort index, ushort villk, ushort n, void* pek)
    {
        return TA_sok_post(i->Int_4, index, villk, n, pek);
    }

    internal static void CFendafenTabell_tom_post(CFendafenTabell* i)
    {
        TA_tom_post(i->Int_4);
    }

    internal static void* CFendafenTabell_les_felt(CFendafenTabell* i, ushort n)
    {
        return TA_les_felt(i->Int_4, n);
    }

    internal static void CFendafenTabell_skriv_felt(CFendafenTabell* i, ushort n, void* pek)
    {
        TA_skriv_felt(i->Int_4, n, pek);
    }

    internal static ushort CFendafenTabell_aktuell_ordning(CFendafenTabell* i)
    {
        return TA_aktuell_ordning(i->Int_4);
    }

    internal static sbyte* CFendafenTabell_tabnamn(CFendafenTabell* i)
    {
        return TA_tabnamn(i->Int_4);
    }

    internal static int CFendafenTabell_versionsnr(CFendafenTabell* i)
    {
        return TA_versionsnr(i->Int_4);
    }

    internal static ushort CFendafenTabell_dublettindex(CFendafenTabell* i)
    {
        return TA_dublettindex(i->Int_4);
    }

    internal static ushort CFendafenTabell_antal_index(CFendafenTabell* i)
    {
        return TA_antal_index(i->Int_4);
    }

    internal static ushort CFendafenTabell_nyckel_storlek(CFendafenTabell* i, ushort index)
    {
        return TA_nyckel_storlek(i->Int_4, index);
    }

    internal static ushort CFendafenTabell_index_djup(CFendafenTabell* i, ushort index)
    {
        return TA_index_djup(i->Int_4, index);
    }

    internal static sbyte* CFendafenTabell_index_namn(CFendafenTabell* i, ushort index)
    {
         return TA_index_namn(i->Int_4, index);
    }

    internal static ushort CFendafenTabell_index_konv(CFendafenTabell* k, ushort index, ushort i)
    {
        return TA_index_konv(k->Int_4, index, i);
    }

    internal static ushort CFendafenTabell_index_felt(CFendafenTabell* k, ushort index, ushort i)
    {
        return TA_index_felt(k->Int_4, index, i);
    }

    internal static byte CFendafenTabell_index_unikt(CFendafenTabell* i, ushort index)
    {
        return TA_index_unikt(i->Int_4, index);
    }

    internal static ushort CFendafenTabell_antal_felt(CFendafenTabell* i)
    {
        return TA_antal_felt(i->Int_4);
    }

    internal static sbyte* CFendafenTabell_felt_namn(CFendafenTabell* i, ushort felt)
    {
        return TA_felt_namn(i->Int_4, felt);
    }

    internal static ushort CFendafenTabell_felt_lengd(CFendafenTabell* i, ushort felt)
    {
        return TA_felt_lengd(i->Int_4, felt);
    }

    internal static int CFendafenTabell_felt_typ(CFendafenTabell* i, ushort felt)
    {
        return TA_felt_typ(i->Int_4, felt);
    }

    internal static byte CFendafenTabell_felt_ej_null(CFendafenTabell* i, ushort felt)
    {
        return TA_felt_ej_null(i->Int_4, felt);
    }

    internal static TA_STATUS CFendafenTabell_las_tab(CFendafenTabell* i, ushort lastyp)
    {
        return TA_las_tab(i->Int_4, lastyp);
    }

    internal static void CFendafenTabell_starta_ensamrett(CFendafenTabell* i)
    {
        TA_starta_ensamrett(i->Int_4);
    }

    internal static TA_STATUS CFendafenTabell_las_post(CFendafenTabell* i, ushort lastyp)
    {
        return TA_las_post(i->Int_4, lastyp);
    }

    internal static TA_STATUS CFendafenTabell_las_upp_tab(CFendafenTabell* i)
    {
        return TA_las_upp_tab(i->Int_4);
    }

    internal static TA_STATUS CFendafenTabell_avbryt_trans(CFendafenTabell* i)
    {
        return TA_avbryt_trans(i->Int_4);
    }

    internal static void CFendafenTabell_avsluta_ensamrett(CFendafenTabell* i)
    {
        TA_avsluta_ensamrett(i->Int_4);
    }

    internal static TA_STATUS CFendafenTabell_las_upp_post(CFendafenTabell* i)
    {
        return TA_las_upp_post(i->Int_4);
    }

    internal static TA_STATUS CFendafenTabell_las_ny_post(CFendafenTabell* i)
    {
        return TA_las_ny_post(i->Int_4);
    }

    internal static TA_STATUS CFendafenTabell_las_upp_ny_post(CFendafenTabell* i)
    {
        return TA_las_upp_ny_post(i->Int_4);
    }

    internal static TA_STATUS CFendafenTabell_autolas(CFendafenTabell* i)
    {
        return TA_autolas(i->Int_4);
    }

    internal static void CFendafenTabell_avsluta_autolas(CFendafenTabell* i)
    {
        TA_avsluta_autolas(i->Int_4);
    }

    internal static int CFendafenTabell_hemta_timestamp(CFendafenTabell* i)
    {
        return TA_hemta_timestamp(i->Int_4);
    }

    internal static void CFendafenTabell_load_image(CFendafenTabell* i)
    {
        TA_load_image(i->Int_4);
    }

    internal static void CFendafenTabell_release_image(CFendafenTabell* i)
    {
        TA_release_image(i->Int_4);
    }

    internal static uint CFendafenTabell_hemta_unik_postreferens(CFendafenTabell* i)
    {
        return TA_HemtaUnikPostreferens(i->Int_4);
    }

    internal static void CFendafenTabell_ga_till_unik_postreferens(CFendafenTabell* i, uint pos)
    {
        TA_GaTillUnikPostreferens(i->Int_4, pos);
    }

    internal static int CFendafenTabell_hemta_checksum(CFendafenTabell* i, ushort felt)
    {
        return TA_HemtaChecksum(i->Int_4, felt);
    }

    /// <summary>
    /// Does nothing and returns at once.
    /// </summary>
    internal static void avo(CFendafenTabell* i)
    {
        return;
    }

    /// <summary>
    /// Closes only when Int_4 is nonzero, so a second call does nothing. After closing, the handle
    /// is cleared to 0 and Sbyte_12 is set to 1.
    /// </summary>
    internal static void CFendafenTabell_steng(CFendafenTabell* i)
    {
        var tTable = i->Int_4;
        if (tTable != 0)
        {
            TA_steng((uint)tTable);
            i->Int_4 = 0;
            i->Sbyte_12 = 1;
        }
    }

    /// <summary>
    /// Builds the selection at most once: Int_416 holds the number of criteria in tVillk, and
    /// Byte_420 marks that the selection already exists. With zero criteria, or when the selection
    /// exists, nothing changes.
    /// </summary>
    internal static void CFendafenTabell_skapa_urval(CFendafenTabell* i)
    {
        var localT = i->Int_416;
        if (localT != 0 && i->Byte_420 == 0)
        {
            // Ends the criteria array by writing 0 to the field number of the entry just past the
            // last criterion. For example, with Int_416 = 3, entries 0 to 2 stay as they are and
            // entry 3 becomes the terminator that TA_skapa_urval reads.
            var tCriterionPointer = (TA_VILLKOR*)&i->tVillk.A + localT;
            tCriterionPointer->Ushort_0 = 0;
            // The base handle is kept in Int_8 before Int_4 is overwritten with the selection
            // handle, which is built from the base table in its current order.
            i->Int_8 = i->Int_4;
            i->Int_4 = TA_skapa_urval(i->Int_8, (TA_VILLKOR*)&i->tVillk.A, CFendafenTabell_aktuell_ordning(i));
            i->Byte_420 = 1;
        }
    }

    /// <summary>
    /// Ignores both arguments and always returns 0.
    /// </summary>
    internal static int avv(COutjoin* i, ushort felt)
    {
        return 0;
    }

    /// <summary>
    /// Scans a criteria array that ends with an entry whose Ushort_0 is 0. It returns the position
    /// of the first entry whose field number equals feltnr and whose operator character Char_2
    /// occurs in the operatorer string, or -1 when none matches. For example, with entries (field
    /// 3, '=') and (field 5, '&lt;'), feltnr 5 and operatorer "&lt;&gt;", the result is 1. An array
    /// whose first entry is the terminator returns -1.
    /// </summary>
    internal static int CUrval_sok_villkor(CUrval* i, TA_VILLKOR* villkor, ushort feltnr, sbyte* operatorer)
    {
        int index = 0;
        if (villkor->Ushort_0 != 0)
        {
            TA_VILLKOR* ptr = villkor;
            while (true)
            {
                if (ptr->Ushort_0 == feltnr)
                {
                    int val = ptr->Char_2;
                    if (strchr(operatorer, val) != null)
                    {
                        return index;
                    }
                }
                index++;
                ptr = villkor + index;
                if (ptr->Ushort_0 == 0)
                {
                    break;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns the first cursor state that TA_testa_cursor reports, checked in the order 0, 2, 1,
    /// 3, 4, so state 2 wins over state 1. If none of them is reported, fatalt_fel is raised and 1
    /// is returned.
    /// </summary>
    internal static ushort TA_hemta_position(tabell_str* tabell)
    {
        if (TA_testa_cursor(tabell, 0) != 0)
        {
            return 0;
        }
        if (TA_testa_cursor(tabell, 2) != 0)
        {
            return 2;
        }
        if (TA_testa_cursor(tabell, 1) != 0)
        {
            return 1;
        }
        if (TA_testa_cursor(tabell, 3) != 0)
        {
            return 3;
        }
        if (TA_testa_cursor(tabell, 4) != 0)
        {
            return 4;
        }
        fatalt_fel(FATFEL.INTERNT_FEL, 0, 0, 12792);
        return 1;
    }

    /// <summary>
    /// Does no setup and returns the same pointer.
    /// </summary>
    internal static CTabellFelt* CTabellFelt_konstruktor(CTabellFelt* i)
    {
        return i;
    }

    /// <summary>
    /// Allocates an 808-byte block and keeps its address in Int_400 as a 32-bit int. It zeroes the
    /// first int of the block, clears Int_404, and sets Byte_408 to 0, which means no transaction
    /// is active.
    /// </summary>
    internal static CTransaktion* CTransaktion_konstruktor(CTransaktion* i)
    {
        void* z = malloc(808U);
        i->Int_400 = (int)z;
        i->Int_404 = 0;
        *(int*)z = 0;
        i->Byte_408 = 0;
        return i;
    }

    /// <summary>
    /// Aborts only if a transaction is still active, then frees the block that the constructor
    /// allocated.
    /// </summary>
    internal static void CTransaktion_destruktor(CTransaktion* i)
    {
        if (i->Byte_408 != 0)
        {
            TA_avbryt_transaktion(i->Int_400);
            i->Byte_408 = 0;
        }
        free(i->Int_400);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CTransaktion_starta(CTransaktion* i)
    {
        var status = TA_starta_transaktion(i->Int_400);
        bool result;
        if (status == 0)
        {
            i->Byte_408 = 1;
            result = true;
        }
        else
        {
            i->Byte_408 = 0;
            result = false;
        }
        return result;
    }

    /// <summary>
    /// The flag is cleared even when no transaction was active, so calling this again, or calling
    /// CTransaktion_avbryt after it, does nothing.
    /// </summary>
    internal static void CTransaktion_avsluta(CTransaktion* i)
    {
        if (i->Byte_408 != 0)
        {
            TA_avsluta_transaktion(i->Int_400);
        }
        i->Byte_408 = 0;
    }

    internal static void CTransaktion_avbryt(CTransaktion* i)
    {
        if (i->Byte_408 != 0)
        {
            TA_avbryt_transaktion(i->Int_400);
        }
        i->Byte_408 = 0;
    }

    /// <summary>
    /// Counts the normal fields, stored as a ushort at byte offset 12, plus one for each node in
    /// the KALKFELT list at byte offset 8. For example, 5 normal fields and 2 list nodes give 7.
    /// </summary>
    internal static ushort TA_antal_felt(tabell_str* tabell)
    {
        var localTabellT = tabell;
        var localT = *(ushort*)((byte*)localTabellT + 12);
        var tKalkfeltT = *(KALKFELT**)((byte*)localTabellT + 8);

        if (tKalkfeltT != null)
        {
            do
            {
                localT += 1;
                tKalkfeltT = tKalkfeltT->next;
            } while (tKalkfeltT != null);
        }

        var localU = localT;
        return localU;
    }

    internal static ushort TA_antal_normala_felt(tabell_str* tabell)
    {
        var localT = *(ushort*)((byte*)tabell + 12);
        var localU = localT;
        return localU;
    }

    /// <summary>
    /// Compares field names without regard to case, trying field numbers 1 up to the same total
    /// that TA_antal_felt computes, so fields counted from the KALKFELT list can be found too.
    /// Field numbers start at 1, and 0 means no field has that name.
    /// </summary>
    internal static ushort TA_felt_nr(tabell_str* tabell, sbyte* feltnamn)
    {
        var localTabellT = tabell;
        var localT = *(ushort*)((byte*)localTabellT + 12);
        var tKalkfeltT = *(KALKFELT**)((byte*)localTabellT + 8);

        if (tKalkfeltT != null)
        {
            do
            {
                localT += 1;
                tKalkfeltT = tKalkfeltT->next;
            } while (tKalkfeltT != null);
        }

        for (ushort t = 1; t <= localT; t += 1)
        {
            if (_stricmp(feltnamn, TA_felt_namn(tabell, t)) == 0)
            {
                return t;
            }
        }

        return 0;
    }

    /// <summary>
    /// Writes null only to fields 1 up to the normal field count at offset 12. Any field numbers
    /// above that count are left untouched.
    /// </summary>
    internal static void TA_tom_post(tabell_str* tabell)
    {
        var localT = *(ushort*)((byte*)tabell + 12);

        for (ushort t = 1; t <= localT; t += 1)
        {
            TA_skriv_felt(tabell, t, null);
        }
    }

    /// <summary>
    /// Saves the cursor, moves it to state 0 and reads one record. It returns 1 when that read
    /// gives a nonzero status and 0 when it succeeds, and it restores the saved cursor either way.
    /// </summary>
    internal static byte TA_er_tom(tabell_str* tabell)
    {
        var tCursorT = TA_spara_cursor(tabell);
        TA_sett_cursor(tabell, 0);
        byte retT;

        if (TA_les_post(tabell, 1) == 0)
            retT = 0;
        else
            retT = 1;

        TA_aterstell_cursor(tCursorT);
        return retT;
    }

    /// <summary>
    /// The array is a list of pointers ended by a null entry. Each entry is freed, and then the
    /// array itself. The frigor_coldefarray and frigor_ixdefarray routines below follow the same rule.
    /// </summary>
    internal static void frigor_xcoldefarray(XCOLDEF* xcoldefarray)
    {
        var index = 0;
        // Each element is an XCOLDEF. The pointer freed is the first 32-bit value of each element,
        // and the loop steps by whole XCOLDEF elements until it reaches one whose first value is
        // 0.
        var ptr = *(uint*)xcoldefarray;

        if (ptr != 0U)
        {
            var ptrCopy = ptr;

            do
            {
                free((void*)ptrCopy);
                index++;
                ptrCopy = *(uint*)(xcoldefarray + index);
            }
            while (ptrCopy != 0U);
        }

        free((void*)xcoldefarray);
    }

    internal static void frigor_coldefarray(COLDEF* coldefarray)
    {
        var index = 0;
        var ptr = *(uint*)coldefarray;

        if (ptr != 0U)
        {
            var ptrCopy = ptr;

            do
            {
                free((void*)ptrCopy);
                index++;
                ptrCopy = *(uint*)(coldefarray + index);
            }
            while (ptrCopy != 0U);
        }

        free((void*)coldefarray);
    }

    /// <summary>
    /// Besides the first 32-bit value of each IXDEF element, Ptr_4 and Ptr_8 are also freed. The
    /// terminator element's own pointers are not touched.
    /// </summary>
    internal static void frigor_ixdefarray(IXDEF* ixdefarray)
    {
        var localC = 0;
        var localU = *(uint*)ixdefarray;

        if (localU != 0U)
        {
            var tIxdefArray = ixdefarray;

            do
            {
                free((void*)localU);
                free(tIxdefArray->Ptr_4);
                free(tIxdefArray->Ptr_8);
                localC += 1;
                tIxdefArray = ixdefarray + localC;
                localU = *(uint*)tIxdefArray;
            }
            while (localU != 0U);
        }

        free((void*)ixdefarray);
    }

    internal static void TA_frigor_coldef(COLDEF* coldef)
    {
        frigor_coldefarray(coldef);
    }

    internal static void TA_frigor_ixdef(IXDEF* ixdef)
    {
        frigor_ixdefarray(ixdef);
    }

    /// <summary>
    /// feltnr starts at 1, so it is lowered by one before indexing: feltnr 1 writes element 0. Only
    /// the two pointer values are stored, and frigor_xcoldefarray does not free Ptr_8 or Ptr_12.
    /// </summary>
    internal static void TA_sett_xcoldef_optioner(XCOLDEF* xcoldef, ushort feltnr, sbyte* defaultvarde, void* kopplad_variabel)
    {
        feltnr -= 1;
        var localX = xcoldef + feltnr;
        localX->Ptr_8 = (IntPtr)defaultvarde;
        localX->Ptr_12 = (IntPtr)kopplad_variabel;
    }

    internal static void TA_frigor_xcoldef(XCOLDEF* xcoldef)
    {
        frigor_xcoldefarray(xcoldef);
    }

    /// <summary>
    /// Both definition arrays must be present in the block, otherwise fatalt_fel is raised with
    /// code 10825. The version number comes from Int_3 of the tag with number 4, or is 0 when the
    /// tag is missing. Both arrays are freed before the new table is returned.
    /// </summary>
    internal static tabell_str* TA_skapa_tabell_fran_infoblock(sbyte* filnamn, void* blockbuf, ushort optioner)
    {
        var tColDef = hemta_coldef(blockbuf);
        if (tColDef == null)
            fatalt_fel(FATFEL.INTERNT_FEL, 0, 0, 10825);

        var tIxDef = hemta_ixdef(blockbuf);
        if (tIxDef == null)
            fatalt_fel(FATFEL.INTERNT_FEL, 0, 0, 10825);

        var tTable = TA_skapa(filnamn, tColDef, tIxDef, optioner);
        var tTagInfo = sok_tagg(blockbuf, 4);
        int localVersion;

        if (tTagInfo == null)
            localVersion = 0;
        else
            localVersion = tTagInfo->Int_3;

        TA_sett_versionsnr(tTable, localVersion);
        frigor_coldefarray(tColDef);
        frigor_ixdefarray(tIxDef);
        return tTable;
    }

    /// <summary>
    /// Creates the table with option 1 and closes it at once. It returns 1 when creation gave a
    /// table and 0 when it gave null.
    /// </summary>
    internal static byte TA_skapa_tabell_fran_resurs(sbyte* filnamn, sbyte* resursnamn)
    {
        var tTable = TA_skapa_tabell_fran_resurs(filnamn, resursnamn, (ushort)1);

        if (tTable == null)
            return 0;

        TA_steng(tTable);

        return 1;
    }

    /// <summary>
    /// Adds two ints, but only when the sum fits. For example, MaxValue - 10 &gt;= 5 holds, so 10 +
    /// 5 = 15. When the sum would overflow, ThrowHResult is called with an error code and 0 is returned.
    /// </summary>
    internal static int SafeAdd(int tLeft, int tRight)
    {
        var retT = 0;

        if (int.MaxValue - tLeft >= tRight)
        {
            retT = tLeft + tRight;
        }
        else
        {
            ThrowHResult(unchecked((int)0x80070216U));
        }

        return retT;
    }

    /// <summary>
    /// The checks run in this order. A zero source size returns 0 even when a pointer is null. A
    /// null destination or source sets errno to 22 and returns 22. A destination smaller than the
    /// source sets errno to 34 and returns 34; for example, size 8 against 16 copies nothing and
    /// returns 34. Only after all checks pass does memmove copy.
    /// </summary>
    internal static int memmove_s(void* _Destination, uint _DestinationSize, void* _Source, uint _SourceSize)
    {
        var retT = 0;

        if (_SourceSize == 0U)
            return retT;

        if (_Destination == null)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }

        if (_Source == null)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }

        if (_DestinationSize < _SourceSize)
        {
            *_errno() = 34;
            _invalid_parameter_noinfo();
            return 34;
        }

        memmove(_Destination, _Source, _SourceSize);
        return retT;
    }

    /// <summary>
    /// Fills a 12-byte record with the table, the current order and a state. State 2 keeps the
    /// fixed anchor in Ushort_6, state 0 is kept as it is, and every other state, including 3 and
    /// 4, is saved as 1 with anchor 0.
    /// </summary>
    internal static gt* TA_spara_cursor(tabell_str* tabell)
    {
        var localG = (gt*)malloc(12U);
        localG->Int_0 = (int)tabell;
        localG->Ushort_8 = TA_aktuell_ordning(tabell);

        if (TA_testa_cursor(tabell, 2) == 1)
        {
            localG->Ushort_6 = TA_fast_ankare(tabell);
            localG->Short_4 = 2;
        }
        else
        {
            if (TA_testa_cursor(tabell, 0) == 1)
            {
                localG->Ushort_6 = 0;
                localG->Short_4 = 0;
            }
            else
            {
                localG->Ushort_6 = 0;
                localG->Short_4 = 1;
            }
        }

        return localG;
    }

    /// <summary>
    /// Reads next before the node is released, because the node is deleted in the loop. Each node's
    /// Int_12 buffer is freed, ReleaseString is called on the node, and the 28-byte node is
    /// deleted. The list head at offset 8 is then set to null, so TA_antal_felt afterwards counts
    /// only the normal fields.
    /// </summary>
    internal static void TA_frigor_kalkfelt(tabell_str* tabell)
    {
        KALKFELT* localP;
        var tKalkfeltT = *(KALKFELT**)((byte*)tabell + 8);

        if (tKalkfeltT != null)
        {
            do
            {
                localP = tKalkfeltT->next;
                free((void*)tKalkfeltT->Int_12);
                var tKalkfeltT2 = tKalkfeltT;
                ReleaseString((ATL.ak*)tKalkfeltT2);
                delete((void*)tKalkfeltT2, 28U);
                tKalkfeltT = localP;
            }
            while (localP != null);
        }

        *(KALKFELT**)((byte*)tabell + 8) = null;
    }

    /// <summary>
    /// Walks a lock array that ends with an entry whose handle Int_0 is 0. SLEPP_URVAL_ALLA
    /// releases every entry, SLEPP_URVAL_FURE releases the entries whose lock type Short_4 is not
    /// 7, and SLEPP_URVAL_EFTER releases only the type 7 entries. Any other mode releases nothing.
    /// </summary>
    internal static void TA_ny_slepp_ensamrett(TA_NYTT_TRANSLAS* lastabell, SLEPP_URVAL sleppurval)
    {
        var index = 0;
        var ptr = lastabell->Int_0;

        if (ptr != 0)
        {
            var tLastabell = lastabell;

            do
            {
                bool slepp;
                if (sleppurval == SLEPP_URVAL.SLEPP_URVAL_ALLA)
                {
                    slepp = true;
                }
                else if (sleppurval == SLEPP_URVAL.SLEPP_URVAL_FURE)
                {
                    slepp = tLastabell->Short_4 != 7;
                }
                else
                {
                    slepp = sleppurval == SLEPP_URVAL.SLEPP_URVAL_EFTER && tLastabell->Short_4 == 7;
                }

                if (slepp)
                {
                    TA_avsluta_ensamrett_fanemej(tLastabell->Int_0);
                }

                index++;
                tLastabell = lastabell + index;
            }
            while (tLastabell->Int_0 != 0);
        }
    }

    /// <summary>
    /// Loads an image only for entries of lock type 7, and does the same for every such entry up to
    /// the zero handle.
    /// </summary>
    internal static void TA_load_images(TA_NYTT_TRANSLAS* lastabell)
    {
        var index = 0;
        var ptr = lastabell->Int_0;
        if (ptr != 0)
        {
            var tLastabell = lastabell;
            do
            {
                if (tLastabell->Short_4 == 7)
                {
                    TA_load_image(tLastabell->Int_0);
                }

                index++;
                tLastabell = lastabell + index;
            }
            while (tLastabell->Int_0 != 0);
        }
    }

    /// <summary>
    /// Starts a transaction in three phases. If any entry has lock type 7, exclusive access is
    /// first taken on every table in the array, not only the type 7 ones. Then each entry not of
    /// type 7 is locked in array order with TA_las_tab, stopping at the first nonzero status. An
    /// empty array returns 0 and does nothing.
    /// </summary>
    internal static TA_STATUS TA_ny_starta_transaktion_2(TA_NYTT_TRANSLAS* lastabell)
    {
        byte harImage = 0;
        var forsta = lastabell->Int_0;

        if (forsta != 0)
        {
            var index = 0;
            var tLastabell = lastabell;

            do
            {
                if (tLastabell->Short_4 == 7)
                {
                    harImage = 1;
                }

                index++;
                tLastabell = lastabell + index;
            }
            while (tLastabell->Int_0 != 0);

            if (harImage == 1)
            {
                index = 0;
                var tabell = forsta;

                do
                {
                    TA_starta_ensamrett_fanemej(tabell);
                    index++;
                    tabell = lastabell[index].Int_0;
                }
                while (tabell != 0);
            }
        }

        TA_STATUS retT = 0;
        var antalLasta = 0;
        var ptr3 = lastabell;

        while (ptr3->Int_0 != 0)
        {
            var localLastyp = (ushort)ptr3->Short_4;
            if (localLastyp != 7)
            {
                retT = TA_las_tab(ptr3->Int_0, localLastyp);
                if (retT != 0)
                {
                    break;
                }
            }
            // antalLasta stops at the failing entry, so only the earlier entries are unlocked
            // below. For example, with A (type 1), B (type 7) and C (type 2), a failure on C
            // unlocks A, skips B, and releases exclusive access on all three.
            antalLasta++;
            ptr3 = lastabell + antalLasta;
        }

        if (retT != 0)
        {
            for (var index = 0; index < antalLasta; index++)
            {
                if (lastabell[index].Short_4 != 7)
                {
                    TA_las_upp_tab(lastabell[index].Int_0);
                }
            }

            if (harImage == 1)
            {
                TA_ny_slepp_ensamrett(lastabell, SLEPP_URVAL.SLEPP_URVAL_ALLA);
            }

            return retT;
        }

        // On success, exclusive access on the tables that are not type 7 is dropped first, and the
        // images are loaded while the type 7 tables are still held. Those are released afterwards.
        if (harImage == 1)
        {
            TA_ny_slepp_ensamrett(lastabell, SLEPP_URVAL.SLEPP_URVAL_FURE);
            TA_load_images(lastabell);
            TA_ny_slepp_ensamrett(lastabell, SLEPP_URVAL.SLEPP_URVAL_EFTER);
        }

        return 0;
    }

    /// <summary>
    /// Releases the image for type 7 entries and unlocks the others. It then frees the array, so
    /// the caller must not free it again.
    /// </summary>
    internal static void TA_ny_avsluta_transaktion(TA_NYTT_TRANSLAS* lastab)
    {
        var localI = 0;

        if (lastab->Int_0 != 0)
        {
            var localTa_NYTT_TRANSLASt7 = lastab;

            do
            {
                if (localTa_NYTT_TRANSLASt7->Short_4 == 7)
                {
                    TA_release_image(localTa_NYTT_TRANSLASt7->Int_0);
                }
                else
                {
                    TA_las_upp_tab(localTa_NYTT_TRANSLASt7->Int_0);
                }
                localI++;
                localTa_NYTT_TRANSLASt7 = lastab + localI;
            } while (localTa_NYTT_TRANSLASt7->Int_0 != 0);
        }
        free((void*)lastab);
    }

    /// <summary>
    /// Same walk as TA_ny_avsluta_transaktion, except that entries not of type 7 are aborted
    /// instead of unlocked. The array is also freed here.
    /// </summary>
    internal static void TA_ny_avbryt_transaktion(TA_NYTT_TRANSLAS* lastab)
    {
        var localI = 0;

        if (lastab->Int_0 != 0)
        {
            var localTa_NYTT_TRANSLASt7 = lastab;

            do
            {
                if (localTa_NYTT_TRANSLASt7->Short_4 == 7)
                {
                    TA_release_image(localTa_NYTT_TRANSLASt7->Int_0);
                }
                else
                {
                    TA_avbryt_trans(localTa_NYTT_TRANSLASt7->Int_0);
                }
                localI++;
                localTa_NYTT_TRANSLASt7 = lastab + localI;
            } while (localTa_NYTT_TRANSLASt7->Int_0 != 0);
        }
        free((void*)lastab);
    }

    /// <summary>
    /// For every entry, type 7 included, it takes exclusive access, unlocks the table, locks it
    /// again with the same type and ends exclusive access. A failed relock raises fatalt_fel with
    /// code 3761. This routine does not free the array; TA_omstarta_transaktion does.
    /// </summary>
    internal static void TA_ny_omstarta_transaktion(TA_NYTT_TRANSLAS* lastab)
    {
        var localI = 0;

        if (lastab->Int_0 != 0)
        {
            var localTa_NYTT_TRANSLASt7 = lastab;

            do
            {
                TA_starta_ensamrett(localTa_NYTT_TRANSLASt7->Int_0);
                TA_las_upp_tab(localTa_NYTT_TRANSLASt7->Int_0);

                if (TA_las_tab(localTa_NYTT_TRANSLASt7->Int_0, (ushort)localTa_NYTT_TRANSLASt7->Short_4) != 0)
                    fatalt_fel(FATFEL.INTERNT_FEL, 0, 0, 3761);

                TA_avsluta_ensamrett(localTa_NYTT_TRANSLASt7->Int_0);
                localI++;
                localTa_NYTT_TRANSLASt7 = lastab + localI;
            } while (localTa_NYTT_TRANSLASt7->Int_0 != 0);
        }
    }

    /// <summary>
    /// A new lock array is built for each attempt, because TA_ny_starta_transaktion_2 leaves the
    /// array to its caller. While the status is TA_LAST, it tries up to 10 more times, each after a
    /// 1000 ms Sleep, so there are at most 11 attempts. It returns the status of the last attempt.
    /// </summary>
    internal static TA_STATUS TA_starta_transaktion_retry(TA_ETT_NTRANSLAS* trans)
    {
        var lastabell = TA_allokera_lastab(trans);
        var status = TA_ny_starta_transaktion_2(lastabell);

        free(lastabell);

        TA_STATUS retT;

        if (status == TA_STATUS.TA_LAST)
        {
            ushort localU = 10;
            do
            {
                Sleep(1000U);
                localU -= 1;
                var tLastab2 = TA_allokera_lastab(trans);
                var tTAStatus = TA_ny_starta_transaktion_2(tLastab2);
                free(tLastab2);
                retT = tTAStatus;

                if (tTAStatus != TA_STATUS.TA_LAST)
                {
                    break;
                }
            }
            while (localU != 0);
        }
        else
        {
            retT = status;
        }

        return retT;
    }

    /// <summary>
    /// The las argument is not used. This only starts exclusive access and always returns 0, just
    /// as TA_las_upp_index only ends it.
    /// </summary>
    internal static TA_STATUS TA_las_index(tabell_str* tabell, ushort las)
    {
        TA_starta_ensamrett(tabell);
        return 0;
    }

    internal static TA_STATUS TA_las_upp_index(tabell_str* tabell)
    {
        TA_avsluta_ensamrett(tabell);
        return 0;
    }

    /// <summary>
    /// Runs a single attempt with no retry, and frees the array that TA_allokera_lastab built.
    /// </summary>
    internal static TA_STATUS TA_starta_transaktion(TA_ETT_NTRANSLAS* lastabell)
    {
        var tNytt_translas = TA_allokera_lastab(lastabell);
        var status = TA_ny_starta_transaktion_2(tNytt_translas);
        free(tNytt_translas);

        return status;
    }

    /// <summary>
    /// No free here, because TA_ny_avsluta_transaktion frees the array itself;
    /// TA_avbryt_transaktion below relies on the same rule.
    /// </summary>
    internal static void TA_avsluta_transaktion(TA_ETT_NTRANSLAS* lastabell)
    {
        TA_ny_avsluta_transaktion(TA_allokera_lastab(lastabell));
    }

    internal static void TA_avbryt_transaktion(TA_ETT_NTRANSLAS* lastabell)
    {
        TA_ny_avbryt_transaktion(TA_allokera_lastab(lastabell));
    }

    internal static void TA_omstarta_transaktion(TA_ETT_NTRANSLAS* lastabell)
    {
        var tLastab = TA_allokera_lastab(lastabell);
        TA_ny_omstarta_transaktion(tLastab);
        free(tLastab);
    }

    /// <summary>
    /// A nonzero fixed index in Ushort_8 overrides the requested index.
    /// </summary>
    internal static void CUrval_byt_ordning(CUrval* i, ushort index)
    {
        var tUshort = i->Ushort_8;

        if (tUshort != 0)
        {
            TA_byt_ordning(i->Int_4, tUshort);
        }
        else
        {
            TA_byt_ordning(i->Int_4, index);
        }
    }

    /// <summary>
    /// Entries whose operator character is code 124 ('|') hold, in the bytes from Byte_4, a pointer
    /// to a nested criteria array. Each such array is freed recursively before the outer array is
    /// freed.
    /// </summary>
    internal static void TA_frigor_villkor(TA_VILLKOR* villkor)
    {
        var localI = 0;

        if (villkor->Ushort_0 != 0)
        {
            var localTa_VILLKORt4 = villkor;

            do
            {
                if (localTa_VILLKORt4->Char_2 == 124)
                {
                    TA_frigor_villkor(*(TA_VILLKOR**)&localTa_VILLKORt4->Byte_4);
                }

                localI++;
                localTa_VILLKORt4 = villkor + localI;

            }
            while (localTa_VILLKORt4->Ushort_0 != 0);
        }

        free(villkor);
    }

    /// <summary>
    /// Closes the table handle in Int_4 and frees the criteria tree that Int_12 points to.
    /// </summary>
    internal static void CUrval_destruktor(CUrval* i)
    {
        TA_steng(i->Int_4);

        TA_frigor_villkor((TA_VILLKOR*)i->Int_12);
    }

    internal static void CUrval_frigor_villkor(CUrval* i)
    {
        TA_frigor_villkor((TA_VILLKOR*)i->Int_12);
    }

    internal static void CUrval_sett_versionsnr(CUrval* i, int version)
    {
        TA_sett_versionsnr(i->Int_4, version);
    }

    /// <summary>
    /// Ushort_72 keeps the cursor state as this selection knows it; CUrval_testa_cursor reads only
    /// this value. CUrval_ny_post and CUrval_sok_ankare also set it to 2 when they succeed.
    /// </summary>
    internal static void CUrval_sett_cursor(CUrval* i, ushort pos)
    {
        i->Ushort_72 = pos;
        TA_sett_cursor(i->Int_4, pos);
    }

    internal static TA_STATUS CUrval_uppdatera(CUrval* i)
    {
        return TA_uppdatera(i->Int_4);
    }

    /// <summary>
    /// Only a zero status updates the local state: the cursor becomes 2, and Sbyte_690 and
    /// Sbyte_691 are set to 1.
    /// </summary>
    internal static TA_STATUS CUrval_ny_post(CUrval* i)
    {
        var result = TA_ny_post(i->Int_4);

        if (result == 0)
        {
            i->Ushort_72 = 2;
            i->Sbyte_690 = 1;
            i->Sbyte_691 = 1;
        }

        return result;
    }

    /// <summary>
    /// Ignores relpos and always returns 0.
    /// </summary>
    internal static TA_STATUS axt(CUrval* i, int relpos)
    {
        return 0;
    }

    /// <summary>
    /// Removes postref from the anchor arrays by moving the later entries down one place. If
    /// postref is not found, the arrays and the count are left as they are.
    /// </summary>
    internal static TA_STATUS CUrval_ta_bort_ankare(CUrval* i, ushort postref)
    {
        // Linear search over the first Ushort_688 entries of Ushort_488_array. When postref is
        // missing, idx ends equal to the count.
        ushort idx = 0;
        var tUshort688 = i->Ushort_688;

        if (idx < tUshort688)
        {
            while (i->Ushort_488_array[idx] != postref)
            {
                idx += 1;

                if (idx >= tUshort688)
                {
                    break;
                }
            }
        }

        // idx moves one past the match, and the later entries in both arrays shift down one place.
        // For example, with references [4, 9, 7] and postref 9, idx goes from 1 to 2, 7 moves to
        // place 1, and the count drops from 3 to 2. When postref is missing, idx is then the count
        // plus 1, so nothing moves and the count stays.
        idx += 1;

        if (idx < tUshort688)
        {
            do
            {
                i->Int_88_array[idx - 1] = i->Int_88_array[idx];
                i->Ushort_488_array[idx - 1] = i->Ushort_488_array[idx];
                idx += 1;
            }
            while (idx < i->Ushort_688);
        }

        if (idx <= tUshort688)
        {
            i->Ushort_688 -= 1;
        }

        // The table layer is asked to remove the anchor even when postref was not in the local
        // arrays.
        return TA_ta_bort_ankare(i->Int_4, postref);
    }

    /// <summary>
    /// The seek status only decides the cursor state. The local lookup runs either way: a match
    /// copies the paired Int_88_array value into Int_80, and a value of -1 also sets Sbyte_691.
    /// When there is no match, Int_80 is left as it was.
    /// </summary>
    internal static TA_STATUS CUrval_sok_ankare(CUrval* i, ushort postref)
    {
        var retT = TA_sok_ankare(i->Int_4, postref);

        if (retT == 0)
        {
            i->Ushort_72 = 2;
        }

        ushort idx = 0;
        var tUshort688 = i->Ushort_688;

        if (idx < tUshort688)
        {
            while (i->Ushort_488_array[idx] != postref)
            {
                idx += 1;

                if (idx >= tUshort688)
                {
                    break;
                }
            }
        }

        if (idx < tUshort688)
        {
            var localInt84 = i->Int_88_array[idx];
            i->Int_80 = (int)localInt84;

            if (localInt84 == -1)
            {
                i->Sbyte_691 = 1;
            }
        }

        return retT;
    }

    internal static byte CUrval_er_last_aktuell(CUrval* i, ushort postref)
    {
        return TA_er_last_aktuell(i->Int_4, postref);
    }

    internal static void* CUrval_les_felt(CUrval* i, ushort n)
    {
        return TA_les_felt(i->Int_4, n);
    }

    internal static void* CUrval_felt_referens(CUrval* i, ushort n)
    {
        return TA_felt_referens(i->Int_4, n);
    }

    internal static void CUrval_skriv_felt(CUrval* i, ushort n, void* pek)
    {
        TA_skriv_felt(i->Int_4, n, pek);
    }

    internal static byte CUrval_uppdaterbart(CUrval* i, ushort n)
    {
        return TA_uppdaterbart(i->Int_4, n);
    }

    internal static byte CUrval_felt_endrat(CUrval* i, ushort n)
    {
        return TA_felt_endrat(i->Int_4, n);
    }

    internal static void CUrval_angra_post(CUrval* i)
    {
        TA_angra_post(i->Int_4);
    }

    internal static int CUrval_position(CUrval* i)
    {
        return TA_position(i->Int_4);
    }

    /// <summary>
    /// Compares pos only with the state recorded in Ushort_72 and does not call TA_testa_cursor.
    /// </summary>
    internal static byte CUrval_testa_cursor(CUrval* i, ushort pos)
    {
        return (byte)((pos == i->Ushort_72) ? 1 : 0);
    }

    /// <summary>
    /// With a fixed index set, the selection reports exactly one index, and its order is 1.
    /// </summary>
    internal static ushort CUrval_aktuell_ordning(CUrval* i)
    {
        if (i->Ushort_8 != 0)
        {
            return 1;
        }

        return TA_aktuell_ordning(i->Int_4);
    }

    internal static sbyte* CUrval_tabnamn(CUrval* i)
    {
        return TA_tabnamn(i->Int_4);
    }

    internal static ushort CUrval_antal_index(CUrval* i)
    {
        if (i->Ushort_8 != 0)
        {
            return 1;
        }

        return TA_antal_index(i->Int_4);
    }

    /// <summary>
    /// Like the index_djup, index_namn and index_konv wrappers below, a nonzero fixed index in
    /// Ushort_8 replaces the index argument.
    /// </summary>
    internal static ushort CUrval_nyckel_storlek(CUrval* i, ushort index)
    {
        var tUshort = i->Ushort_8;

        if (tUshort != 0)
        {
            return TA_nyckel_storlek(i->Int_4, tUshort);
        }

        return TA_nyckel_storlek(i->Int_4, index);
    }

    internal static ushort CUrval_index_djup(CUrval* i, ushort index)
    {
        var tUshort = i->Ushort_8;

        if (tUshort != 0)
        {
            return TA_index_djup(i->Int_4, tUshort);
        }

        return TA_index_djup(i->Int_4, index);
    }

    internal static sbyte* CUrval_index_namn(CUrval* i, ushort index)
    {
        var tUshort = i->Ushort_8;

        if (tUshort != 0)
        {
            return TA_index_namn(i->Int_4, tUshort);
        }

        return TA_index_namn(i->Int_4, index);
    }

    internal static ushort CUrval_index_konv(CUrval* k, ushort index, ushort i)
    {
        var tUshort = k->Ushort_8;

        if (tUshort != 0)
        {
            return TA_index_konv(k->Int_4, tUshort, i);
        }

        return TA_index_konv(k->Int_4, index, i);
    }
}
