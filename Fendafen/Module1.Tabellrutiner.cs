using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
	/// <summary>
	/// Returns the address of key n inside an index node, whose elements start 10 bytes past the
	/// header. When Nodtyp is 1, each element is the key followed by a 4-byte record number.
	/// Otherwise each element is 6 bytes longer than the key, and the key begins 2 bytes into it.
	/// With NyckelStorlek 8 and n 3, a Nodtyp 1 node gives offset 10 + 3 * 12 = 46, and any other
	/// node gives 10 + 3 * 14 + 2 = 54.
	/// </summary>
	internal static unsafe sbyte* NO_nyckeladress(IndexNodeHdr* node, ushort n)
	{
		ushort i;
		ushort k;
		sbyte* p = (sbyte*)((byte*)node + 10);

		k = node->Nodtyp;
		if (k == (ushort)1)
		{
			i = (ushort)(node->NyckelStorlek + 4);
			return (sbyte*)((ushort)n * i + (long)p);
		}
		else
		{
			i = (ushort)(node->NyckelStorlek + 6);
			return (sbyte*)((long)p + (long)((ushort)n * i + 2));
		}
	}

	/// <summary>
	/// Reads the 32-bit record number stored right after key n. In both node kinds it sits at the
	/// key address from NO_nyckeladress plus NyckelStorlek. With NyckelStorlek 8 and n 3 that is
	/// offset 54 in a Nodtyp 1 node and 62 otherwise.
	/// </summary>
	internal static unsafe uint NO_postpekare(IndexNodeHdr* node, ushort n)
	{
		ushort i;
		ushort k;
		ushort p;
		sbyte* t = (sbyte*)((byte*)node + 10);

		p = node->Nodtyp;
		if (p == (ushort)1)
		{
			i = node->NyckelStorlek;
			k = (ushort)(i + 4);
		}
		else
		{
			i = node->NyckelStorlek;
			k = (ushort)(i + 6);
		}
		if (p == (ushort)1)
			return (uint)(*((int*)(i + (long)((ushort)n * k + (long)t))));
		else
			return (uint)(*((int*)((ushort)n * k + (long)t + (long)(i + 2))));
	}

	/// <summary>
	/// Copies key n and its record number out of the node. buffert must hold at least NyckelStorlek
	/// bytes, and no terminator is added after the key.
	/// </summary>
	internal static unsafe void NO_extrahera_nyckel(IndexNodeHdr* node, ushort n, sbyte* buffert, uint* PostNr)
	{
		memmove(buffert, NO_nyckeladress(node, n), node->NyckelStorlek);
		*((int*)PostNr) = (int)NO_postpekare(node, n);
	}

	internal static unsafe int ale(CReg* i)
	{
		return *((int*)i + 10);
	}

	internal static unsafe void CReg_skapa_faltbeskr(CReg* i)
	{
		ushort k;
		sbyte* n;
		FALTBESKR* p;
		ushort t;
		FALTBESKR* x;

		// One eight-byte FALTBESKR for each field; the table is stored in the CReg and released by
		// CReg_frigor_faltbeskr, so calls to CReg_skapa_faltbeskr and CReg_frigor_faltbeskr must come in pairs.
		x = (FALTBESKR*)malloc((ushort)CReg_antal_felt_intern(i) << 3);
		// Field buffers begin at the address held as the 32-bit value at byte offset 20 plus the
		// 16-bit offset at byte offset 28. The three-argument alu overload passes on the same
		// 32-bit base.
		n = (sbyte*)(*((ushort*)i + 14) + *((int*)i + 5));
		k = 0;
		// When the record has no fields, the loop body never runs and no descriptor is filled in.
		if ((uint)k < (uint)(ushort)CReg_antal_felt_intern(i))
		{
			do
			{
				t = CReg_felt_lengd_intern(i, (ushort)k);
				p = (FALTBESKR*)((ushort)k * 8 + (long)x);
				p->Langd = t;
				p->Buffertadress = n;
				// Each field's buffer follows the previous one directly, so field lengths 4, 10
				// and 2 give the addresses base, base + 4 and base + 14.
				n = (sbyte*)((byte*)t + (long)n);
				k = (ushort)(k + 1);
			} while ((uint)k < (uint)(ushort)CReg_antal_felt_intern(i));
		}
		*((int*)i + 8) = (int)x;
	}

	/// <summary>
	/// Frees the descriptor table whose address CReg_skapa_faltbeskr stored at byte offset 32 of
	/// the CReg.
	/// </summary>
	internal static unsafe void CReg_frigor_faltbeskr(CReg* i)
	{
		free((void*)*((int*)i + 8));
	}

	internal static unsafe byte alt(CReg* i, ushort n)
	{
		return (byte)1;
	}

	internal static unsafe void CReg_konvertera_nyckel(CReg* i, ushort A_0, void* A_1)
	{
		sbyte* k;
		ushort n;
		ushort p;
		ushort t;
		ushort x;
		ushort ar;
		ushort @as;
		FALTBESKR* by;
		ushort ch;
		FALTBESKR* @do;
		sbyte hr;
		sbyte* id;
		sbyte* @if;
		sbyte* @is;
		sbyte on;
		sbyte op;
		sbyte* @or;
		sbyte pv;
		ushort @add;

		// The index number arrives one-based and is made zero-based for the internal calls. @add
		// is how many fields the index has, by is the descriptor table at byte offset 32, and the
		// key in A_1 is rewritten in place.
		ch = (ushort)(A_0 - 1);
		@add = CReg_index_djup_intern(i, ch);
		by = (FALTBESKR*)*((int*)i + 8);
		k = (sbyte*)A_1;
		x = (ushort)0;
		if ((uint)x < (uint)@add)
		{
			do
			{
				// Field numbers from CReg_index_felt_intern are one-based too, so one is
				// subtracted before they index the descriptor table.
				@as = (ushort)(CReg_index_felt_intern(i, ch, x) - 1);
				// Each index field is rewritten in place so that an unsigned byte-by-byte compare
				// of the key gives the field's own order; the case is the field type returned by
				// CReg_felt_typ_intern for the zero-based field number.
				switch ((ushort)CReg_felt_typ_intern(i, @as))
				{
					// Type 0 fields are passed whole, by their Langd, to DA_viktstr; types 1, 4, 6
					// and 7 are left unchanged. Cases 2 and 3 touch two bytes, 5 and 8 four, and 9
					// and 10 eight, whatever the field's Langd, so each such field must be at
					// least that long.
					case (ushort)0:
						DA_viktstr((byte*)k, (by + @as)->Langd);
						break;
					case (ushort)1:
						break;
					// Adding 32768 flips the sign bit, and the byte swap puts the high byte first,
					// which assumes the value was stored low byte first. So 1 (01 00) becomes 80
					// 01 and -1 (FF FF) becomes 7F FF, and -1 sorts before 1.
					case (ushort)2:
						*((ushort*)k) = (ushort)(*((ushort*)k) + 32768);
						{
							sbyte @and = *(sbyte*)((long)k + 1);
							*(sbyte*)((long)k + 1) = *k;
							*k = @and;
						}
						break;
					// A type 3 value only has its two bytes swapped, so it compares high byte
					// first with no sign handling.
					case (ushort)3:
						{
							sbyte avr = *(sbyte*)((long)k + 1);
							*(sbyte*)((long)k + 1) = *k;
							*k = avr;
						}
						break;
					case (ushort)4:
						break;
					// A 4-byte float is first reversed so its most significant byte comes first; t
					// runs 0 and 1, swapping byte 0 with byte 3 and byte 1 with byte 2.
					case (ushort)5:
						{
							sbyte* bdg = (sbyte*)((long)k + 3);
							t = (ushort)0;
							do
							{
								pv = *(sbyte*)((long)k + t);
								sbyte bdf = *(sbyte*)((long)bdg - t);
								*(sbyte*)((long)k + t) = bdf;
								@or = (sbyte*)((long)bdg - t);
								*@or = pv;
								t = (ushort)(t + 1);
							} while ((uint)t <= (uint)1);
							// The sign mapping runs only when DA_kontrollera_ftal_denormal returns
							// 0 for the value as it now lies in the buffer, that is, after the
							// byte reversal.
							if (DA_kontrollera_ftal_denormal(*(float*)k) == 0)
							{
								op = (sbyte)(*(byte*)k);
								// For a negative number, the first byte is XORed with 127 and then
								// with 128, which together invert it, and the other bytes are
								// inverted, so every bit flips. A positive number only gets its
								// sign bit set. So 1.0f becomes BF 80 00 00 and -1.0f becomes 40
								// 7F FF FF, and -2.0f (3F FF FF FF) sorts before -1.0f.
								if ((byte)((byte)op & (byte)128) != 0)
								{
									*k = (sbyte)(op ^ 127);
									*(sbyte*)((long)k + 1) = (sbyte)~*(sbyte*)((long)k + 1);
									*(sbyte*)((long)k + 2) = (sbyte)~*(sbyte*)((long)k + 2);
									*(sbyte*)((long)k + 3) = (sbyte)~*(sbyte*)((long)k + 3);
								}
								*k = (sbyte)(*(byte*)k ^ 128);
							}
						}
						break;
					case (ushort)6:
						break;
					case (ushort)7:
						break;
					// Adding int.MinValue flips the sign bit, and the two swaps reverse the four
					// bytes. So 5 becomes 80 00 00 05 and -5 becomes 7F FF FF FB, again assuming
					// the value arrived low byte first.
					case (ushort)8:
						*((int*)k) = *((int*)k) + (-2147483647 - 1);
						{
							sbyte bdk = *(sbyte*)((long)k + 3);
							*(sbyte*)((long)k + 3) = *k;
							*k = bdk;
						}
						{
							sbyte bdj = *(sbyte*)((long)k + 2);
							*(sbyte*)((long)k + 2) = *(sbyte*)((long)k + 1);
							*(sbyte*)((long)k + 1) = bdj;
						}
						break;
					// An 8-byte double is handled like the float case. p runs from 0 to 3 to
					// reverse all eight bytes, and the same sign mapping is then applied across
					// the eight bytes when DA_kontrollera_denormal returns 0.
					case (ushort)9:
						{
							sbyte* bdi = (sbyte*)((long)k + 7);
							p = (ushort)0;
							do
							{
								on = *(sbyte*)((long)k + p);
								sbyte bdh = *(sbyte*)((long)bdi - p);
								*(sbyte*)((long)k + p) = bdh;
								@is = (sbyte*)((long)bdi - p);
								*@is = on;
								p = (ushort)(p + 1);
							} while ((uint)p <= (uint)3);
							if (DA_kontrollera_denormal(*(double*)k) == 0)
							{
								op = (sbyte)(*(byte*)k);
								if ((byte)((byte)op & (byte)128) != 0)
								{
									*k = (sbyte)(op ^ 127);
									*(sbyte*)((long)k + 1) = (sbyte)~*(sbyte*)((long)k + 1);
									*(sbyte*)((long)k + 2) = (sbyte)~*(sbyte*)((long)k + 2);
									*(sbyte*)((long)k + 3) = (sbyte)~*(sbyte*)((long)k + 3);
									*(sbyte*)((long)k + 4) = (sbyte)~*(sbyte*)((long)k + 4);
									*(sbyte*)((long)k + 5) = (sbyte)~*(sbyte*)((long)k + 5);
									*(sbyte*)((long)k + 6) = (sbyte)~*(sbyte*)((long)k + 6);
									*(sbyte*)((long)k + 7) = (sbyte)~*(sbyte*)((long)k + 7);
								}
								*k = (sbyte)(*(byte*)k ^ 128);
							}
						}
						break;
					// Type 10 gets the same treatment as type 9; both read the eight bytes as a
					// double.
					case (ushort)10:
						{
							sbyte* avr = (sbyte*)((long)k + 7);
							n = (ushort)0;
							do
							{
								@if = (sbyte*)((long)k + n);
								sbyte @and = *@if;
								id = (sbyte*)((long)avr - n);
								*@if = *id;
								*id = @and;
								n = (ushort)(n + 1);
							} while ((uint)n <= (uint)3);
							if (DA_kontrollera_denormal(*(double*)k) == 0)
							{
								op = (sbyte)(*(byte*)k);
								if ((byte)((byte)op & (byte)128) != 0)
								{
									*k = (sbyte)(op ^ 127);
									*(sbyte*)((long)k + 1) = (sbyte)~*(sbyte*)((long)k + 1);
									*(sbyte*)((long)k + 2) = (sbyte)~*(sbyte*)((long)k + 2);
									*(sbyte*)((long)k + 3) = (sbyte)~*(sbyte*)((long)k + 3);
									*(sbyte*)((long)k + 4) = (sbyte)~*(sbyte*)((long)k + 4);
									*(sbyte*)((long)k + 5) = (sbyte)~*(sbyte*)((long)k + 5);
									*(sbyte*)((long)k + 6) = (sbyte)~*(sbyte*)((long)k + 6);
									*(sbyte*)((long)k + 7) = (sbyte)~*(sbyte*)((long)k + 7);
								}
								*k = (sbyte)(*(byte*)k ^ 128);
							}
						}
						break;
				}
				// When the index marks this field with conversion 1, every byte of the field is
				// inverted after the type mapping, which reverses its order: 80 00 00 05 becomes
				// 7F FF FF FA. The byte count is the 16-bit value at byte offset 4 of the field's
				// descriptor.
				if (CReg_index_konv_intern(i, ch, x) == 1)
				{
					ar = (ushort)0;
					@do = (FALTBESKR*)(@as * 8 + (long)by);
					if ((uint)ar < (uint)*(ushort*)((long)@do + (long)4))
					{
						do
						{
							on = *(sbyte*)((long)k + ar);
							hr = (sbyte)on;
							hr = (sbyte)~(int)hr;
							*(sbyte*)((long)k + ar) = hr;
							ar = (ushort)(ar + 1);
						} while ((uint)ar < (uint)(*(ushort*)((long)@do + (long)4)));
					}
				}
				// Fields lie back to back in the key buffer; advancing by Langd requires CReg_skapa_faltbeskr to
				// have built the descriptor table first.
				k = (sbyte*)((by + @as)->Langd + (long)k);
				x = (ushort)(x + 1);
			} while ((uint)x < (uint)@add);
		}
	}

	internal static unsafe void alw(CReg* i)
	{
		aky(i);
	}

	internal static unsafe TA_STATUS CReg_lagg_till_index(CReg* i, sbyte* Namn, ushort* Felt, ushort* Konvert, byte Unik)
	{
		// The internal call's outcome is not passed back; this wrapper returns status 0 in every
		// case.
		CReg_lagg_till_index_intern(i, Namn, Felt, Konvert, Unik);
		return (TA_STATUS)0;
	}

	internal static unsafe void CReg_sett_versionsnr(CReg* i, int version)
	{
		CReg_sett_versionsnr_intern(i, version);
	}

	internal static unsafe ushort amh(CReg* i)
	{
		// Returns the 16-bit value at byte offset 52 of the CReg.
		return *((ushort*)i + 26);
	}

	internal static unsafe ushort ami(CReg* i)
	{
		// Sums the 16-bit values at byte offsets 56 and 54 of the CReg.
		return (ushort)(*((ushort*)i + 28) + *((ushort*)i + 27));
	}

	internal static FATFEL RE_feltyp()
	{
		// The error type and code live in the shared globals g_feltyp and g_felkod, which these
		// four accessors read and write, so every caller sees the values stored last.
		return g_feltyp;
	}

	internal static int RE_felkod()
	{
		return g_felkod;
	}

	internal static void RE_sett_feltyp(FATFEL x)
	{
		g_feltyp = x;
	}

	internal static void RE_sett_felkod(int x)
	{
		g_felkod = x;
	}

	internal static unsafe sbyte* GetStringBuffer(ATL.ak* i)
	{
		ATL.CStringData* k;

		// The ATL string header lies 16 bytes before the character pointer held in the first word
		// of the string object. The header's 32-bit word at byte offset 4 is the length passed to
		// ForkString.
		k = (ATL.CStringData*)(*((int*)i) - 16);
		// The string data is shared when its reference count is above 1; in that case ForkString is
		// called with the stored length before the pointer is handed out.
		byte cond = (byte)((*((int*)k + 3) > 1) ? 0x1 : 0x0);
		if (cond != 0)
		{
			ForkString(i, *((int*)k + 1));
		}
		// The pointer is read from the string object again after the fork step, not derived from
		// k.
		return (sbyte*)*((int*)i);
	}

	internal static unsafe void alu(CReg* i, ushort indexnr, sbyte* buf)
	{
		// Forwards with the 32-bit value at byte offset 20 of the CReg, the same base that
		// CReg_skapa_faltbeskr adds to for the field buffers.
		alu(i, *((int*)i + 5), indexnr, buf);
	}

	internal static unsafe byte amm(CReg* i)
	{
		// Returns the byte at offset 4 of the CReg.
		return *((byte*)i + 4);
	}

	internal static unsafe void CTabellRutiner_byt_ordning(CTabellRutiner* i, ushort index)
	{
	}

	internal static unsafe void CTabellRutiner_sett_versionsnr(CTabellRutiner* i, int version)
	{
	}

	internal static unsafe void CTabellRutiner_sett_cursor(CTabellRutiner* i, ushort pos)
	{
	}

	internal static unsafe TA_STATUS CTabellRutiner_les_post(CTabellRutiner* i, ushort riktning)
	{
		return (TA_STATUS)0;
	}

	internal static unsafe TA_STATUS CTabellRutiner_uppdatera(CTabellRutiner* i)
	{
		return (TA_STATUS)0;
	}

	internal static unsafe TA_STATUS CTabellRutiner_ny_post(CTabellRutiner* i)
	{
		return (TA_STATUS)0;
	}

	internal static unsafe TA_STATUS amv(CTabellRutiner* i)
	{
		return (TA_STATUS)0;
	}

	internal static unsafe TA_STATUS CTabellRutiner_sok_post(CTabellRutiner* i, ushort index, ushort villk, ushort n, void* pek)
	{
		return (TA_STATUS)0;
	}

	internal static unsafe TA_STATUS amx(CTabellRutiner* i, int relpos)
	{
		return (TA_STATUS)0;
	}

	internal static unsafe ushort CTabellRutiner_fast_ankare(CTabellRutiner* i)
	{
		return (ushort)1;
	}

	internal static unsafe TA_STATUS CTabellRutiner_ta_bort_ankare(CTabellRutiner* i, ushort postref)
	{
		return (TA_STATUS)0;
	}

	internal static unsafe TA_STATUS CTabellRutiner_sok_ankare(CTabellRutiner* i, ushort postref)
	{
		return (TA_STATUS)0;
	}

	internal static unsafe byte CTabellRutiner_er_last_aktuell(CTabellRutiner* i, ushort postref)
	{
		return (byte)1;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool anc(CTabellRutiner* i)
	{
		return true;
	}

	internal static unsafe int CTabellRutiner_position(CTabellRutiner* i)
	{
		return 50;
	}

	internal static unsafe byte CTabellRutiner_testa_cursor(CTabellRutiner* i, ushort pos)
	{
		return (byte)1;
	}

	internal static unsafe ushort CTabellRutiner_aktuell_ordning(CTabellRutiner* i)
	{
		return (ushort)1;
	}

	internal static unsafe int anh(CTabellRutiner* i)
	{
		return 0;
	}

	internal static unsafe ushort ani(CTabellRutiner* i)
	{
		return (ushort)1;
	}

	internal static unsafe ushort anj(CTabellRutiner* i)
	{
		return (ushort)0;
	}

	internal static unsafe ushort ank(CTabellRutiner* i)
	{
		return (ushort)0;
	}

	internal static unsafe byte anm(CTabellRutiner* i)
	{
		return (byte)0;
	}

	internal static unsafe ushort ann(CTabellRutiner* i)
	{
		return (ushort)0;
	}

	internal static unsafe ushort CTabellRutiner_nyckel_storlek(CTabellRutiner* i, ushort index)
	{
		return (ushort)0;
	}

	internal static unsafe ushort CTabellRutiner_index_djup(CTabellRutiner* i, ushort index)
	{
		return (ushort)0;
	}

	internal static unsafe ushort CTabellRutiner_index_konv(CTabellRutiner* k, ushort index, ushort i)
	{
		return (ushort)0;
	}

	internal static unsafe ushort CTabellRutiner_index_felt(CTabellRutiner* k, ushort index, ushort i)
	{
		return (ushort)0;
	}

	internal static unsafe byte CTabellRutiner_index_unikt(CTabellRutiner* i, ushort index)
	{
		return (byte)0;
	}

	internal static unsafe TA_STATUS CTabellRutiner_las_tab(CTabellRutiner* i, ushort lastyp)
	{
		return (TA_STATUS)0;
	}

	internal static unsafe void CTabellRutiner_starta_ensamrett(CTabellRutiner* i)
	{
	}

	internal static unsafe TA_STATUS CTabellRutiner_las_post(CTabellRutiner* i, ushort lastyp)
	{
		return (TA_STATUS)0;
	}

	internal static unsafe TA_STATUS CTabellRutiner_las_upp_tab(CTabellRutiner* i)
	{
		return (TA_STATUS)0;
	}

	internal static unsafe TA_STATUS CTabellRutiner_avbryt_trans(CTabellRutiner* i)
	{
		return (TA_STATUS)0;
	}

	internal static unsafe void CTabellRutiner_avsluta_ensamrett(CTabellRutiner* i)
	{
	}

	internal static unsafe TA_STATUS CTabellRutiner_las_upp_post(CTabellRutiner* i)
	{
		return (TA_STATUS)0;
	}

	internal static unsafe TA_STATUS CTabellRutiner_las_ny_post(CTabellRutiner* i)
	{
		return (TA_STATUS)0;
	}

	internal static unsafe TA_STATUS CTabellRutiner_las_upp_ny_post(CTabellRutiner* i)
	{
		return (TA_STATUS)0;
	}

	internal static unsafe TA_STATUS CTabellRutiner_autolas(CTabellRutiner* i)
	{
		return (TA_STATUS)0;
	}

	internal static unsafe void CTabellRutiner_avsluta_autolas(CTabellRutiner* i)
	{
	}

	internal static unsafe int CTabellRutiner_hemta_timestamp(CTabellRutiner* i)
	{
		return 0;
	}

	internal static unsafe void CTabellRutiner_berakna_position(CTabellRutiner* i, uint* posp1, uint* posp2)
	{
	}

	internal static unsafe void CTabellRutiner_sett_position(CTabellRutiner* i, uint pos)
	{
	}

	internal static unsafe void aoi(CTabellRutiner* i)
	{
	}

	internal static unsafe void aoj(CTabellRutiner* i)
	{
	}

	internal static unsafe void aok(CTabellRutiner* i)
	{
	}

	internal static unsafe void aol(CTabellRutiner* i)
	{
	}

	internal static unsafe void aom(CTabellRutiner* i, ushort indexnr)
	{
	}

	internal static unsafe void aon(CTabellRutiner* i)
	{
	}

	internal static unsafe void aoo(CTabellRutiner* i, ushort indexnr, sbyte* buf)
	{
	}

	internal static unsafe ushort aop(CTabellRutiner* i)
	{
		return (ushort)0;
	}

	/// <summary>
	/// With no path level, 50 is returned, the same value as the fixed default in CTabellRutiner_position.
	/// </summary>
	internal static unsafe int CReg_position(CReg* i)
	{
		// The path level count is the 16-bit word at byte offset 36. When it is not zero, the
		// 32-bit value at byte offset 8 goes to CU_position.
		if (*((ushort*)i + 18) == 0)
		{
			return 50;
		}
		return CU_position(*((int*)i + 2));
	}

	internal static unsafe void CReg_berakna_position(CReg* i, uint* posp1, uint* posp2)
	{
		ushort k;
		ushort n;
		PATHNIVA* p;

		// Path level entries start 12 bytes into the block whose address is the 32-bit value at
		// byte offset 8. k is the same level count that CReg_position and apr read.
		p = (PATHNIVA*)(*((int*)i + 2) + 12);
		k = *((ushort*)i + 18);
		// With no levels, both outputs are set to 1. Otherwise they are cleared to 0 and aos fills
		// them in, starting from the value akv returns for the last level, k - 1.
		if (k == 0)
		{
			*((int*)posp2) = 1;
			*((int*)posp1) = 1;
		}
		else
		{
			n = akv(i, (ushort)(k - 1));
			*((int*)posp2) = 0;
			*((int*)posp1) = 0;
			aos(i, n, (NODSTAT)1, p, 0, posp1, posp2);
		}
	}

	internal static unsafe int apc(CReg* i)
	{
		return akj(i);
	}

	internal static unsafe ushort apd(CReg* i)
	{
		// Returns the 16-bit value at byte offset 260 of the CReg.
		return *((ushort*)i + 130);
	}

	internal static unsafe ushort apf(CReg* i)
	{
		return ako(i);
	}

	internal static unsafe ushort CReg_nyckel_storlek(CReg* i, ushort index)
	{
		// These wrappers take one-based index and field numbers and pass them down zero-based. A 0
		// wraps to 65535 in the ushort subtraction.
		return CReg_nyckel_storlek_intern(i, (ushort)(index - 1));
	}

	internal static unsafe ushort CReg_index_djup(CReg* i, ushort index)
	{
		return CReg_index_djup_intern(i, (ushort)(index - 1));
	}

	internal static unsafe sbyte* CReg_index_namn(CReg* i, ushort index)
	{
		return CReg_index_namn_intern(i, (ushort)(index - 1));
	}

	internal static unsafe ushort CReg_index_konv(CReg* k, ushort index, ushort i)
	{
		return CReg_index_konv_intern(k, (ushort)(index - 1), (ushort)(i - 1));
	}

	internal static unsafe ushort CReg_index_felt(CReg* k, ushort index, ushort i)
	{
		return CReg_index_felt_intern(k, (ushort)(index - 1), (ushort)(i - 1));
	}

	internal static unsafe byte CReg_index_unikt(CReg* i, ushort index)
	{
		return CReg_index_unikt_intern(i, (ushort)(index - 1));
	}

	internal static unsafe ushort CReg_antal_felt(CReg* i)
	{
		return CReg_antal_felt_intern(i);
	}

	internal static unsafe sbyte* CReg_felt_namn(CReg* i, ushort felt)
	{
		return CReg_felt_namn_intern(i, (ushort)(felt - 1));
	}

	internal static unsafe int CReg_felt_typ(CReg* i, ushort felt)
	{
		return CReg_felt_typ_intern(i, (ushort)(felt - 1));
	}

	internal static unsafe ushort CReg_felt_lengd(CReg* i, ushort felt)
	{
		// Field number 0 is answered here instead of being passed down, where it would wrap to
		// 65535. It returns the 16-bit value at byte offset 24 of the CReg.
		if ((uint)felt == 0)
		{
			return *((ushort*)i + 12);
		}
		return CReg_felt_lengd_intern(i, (ushort)(felt - 1));
	}

	internal static unsafe byte CReg_felt_ej_null(CReg* i, ushort felt)
	{
		return CReg_felt_ej_null_intern(i, (ushort)(felt - 1));
	}

	internal static unsafe ushort apr(CReg* i)
	{
		// Returns the path level count at byte offset 36, the same word that CReg_position and
		// CReg_berakna_position test.
		return *((ushort*)i + 18);
	}

	/// <summary>
	/// Does a binary search of one node for key, comparing NyckelStorlek bytes as unsigned values,
	/// so keys must first be put in byte-comparable form as CReg_konvertera_nyckel does. found is
	/// set when an equal key is met. equ returns the first equal key and fse the last, and either
	/// returns the insertion point L when no key matches. rsu orders equal keys by record number
	/// and returns the first position whose pair is not below (key, PostNr).
	/// </summary>
	internal static unsafe ushort NO_sok_i_nod(IndexNodeHdr* nodptr, sbyte* key, uint PostNr, MINMAX comptype, byte* found)
	{
		const MINMAX equ = 0;
		const MINMAX fse = (MINMAX)1;
		const MINMAX rsu = (MINMAX)2;

		ushort ret_val = 0;
		ushort i;
		int R, L, z;
		sbyte* p;
		sbyte* q;
		byte t, k;
		uint n;
		int comp;
		uint Po;
		ushort nyckelstorlek;

		nyckelstorlek = nodptr->NyckelStorlek;
		*(sbyte*)found = (sbyte)0;
		L = 0;
		if (nodptr->Nodtyp == 1)
		{
			// A Nodtyp 1 node searches all NyckelAntal keys; other nodes leave out their last
			// element. An empty node leaves R below 0, so the loop is skipped and 0 is returned
			// with found cleared.
			R = nodptr->NyckelAntal - 1;
		}
		else
		{
			R = nodptr->NyckelAntal - 2;
		}
		if (R >= 0)
		{
			do
			{
				i = (ushort)((R + L) / 2);
				n = nyckelstorlek;
				p = NO_nyckeladress(nodptr, i);
				q = key;
				comp = 0;
				// Bytes compare as unsigned, so 0x80 sorts after 0x7F. comp stays 0 only when all
				// NyckelStorlek bytes match.
				while (n != 0)
				{
					k = *(byte*)q;
					t = *(byte*)p;
					if ((uint)k < (uint)t)
					{
						comp = -1;
						break;
					}
					if ((uint)k > (uint)t)
					{
						comp = 1;
						break;
					}
					--n;
					++p;
					++q;
				}
				z = comp;
				if (z < 0)
				{
					R = i - 1;
				}
				else if (z > 0)
				{
					L = i + 1;
				}
				else
				{
					// On a match, the search keeps narrowing instead of stopping. With keys A B B
					// B C and key B, equ moves R left and ends with ret_val 1, while fse moves L
					// right and ends with 3. Searching for D with either mode returns L = 5.
					switch ((MINMAX)comptype)
					{
						case equ:
							R = i - 1;
							*(sbyte*)found = (sbyte)1;
							ret_val = i;
							continue;
						case fse:
							L = i + 1;
							*(sbyte*)found = (sbyte)1;
							ret_val = i;
							continue;
						case rsu:
							*(sbyte*)found = (sbyte)1;
							ret_val = i;
							Po = NO_postpekare(nodptr, i);
							// For rsu, a PostNr at most the stored record number moves the search
							// left, and a larger one moves it right. So L ends on the first
							// element whose key and record number are not less than key and
							// PostNr.
							if (PostNr == Po)
							{
								R = i - 1;
								continue;
							}
							if (PostNr < Po)
							{
								R = i - 1;
								continue;
							}
							else
							{
								L = i + 1;
								continue;
							}
					}
				}
			} while (L <= R);
		}
		switch ((MINMAX)comptype)
		{
			case equ:
			case fse:
				if (*(sbyte*)found != 0)
				{
					return ret_val;
				}
				else
				{
					return (ushort)L;
				}
			// rsu always returns L; found only tells whether an equal key was seen.
			case rsu:
				return (ushort)L;
			default:
				return (ushort)0;
		}
	}

	internal static unsafe TAG_INFO* sok_tagg(void* buf, ushort tagtyp)
	{
		TAG_INFO* i;
		TAG_INFO* k;

		// The buffer's 16-bit words at byte offsets 2 and 4 hold the start and end offsets of its
		// tag area. Each tag holds a 16-bit type, a length byte at offset 2 and its data from
		// offset 4, so a tag at offset 20 with length 6 is followed by one at 30. The first tag of
		// the wanted type is returned, or null once the walk reaches the end.
		k = (TAG_INFO*)(*((ushort*)buf + 2) + (byte*)buf);
		i = (TAG_INFO*)(*((ushort*)buf + 1) + (byte*)buf);
		while (i < k)
		{
			if (*((ushort*)i) == tagtyp)
			{
				return i;
			}
			i = (TAG_INFO*)(*(byte*)((long)i + 2) + (byte*)i + 4);
		}
		return null;
	}

	internal static unsafe void NO_dela_nod(IndexNodeHdr* FullNode, IndexNodeHdr* NewNode, sbyte* Key, uint PostNr, ushort KeyNr, ushort VidarePek, sbyte* MiddleKey, uint* MK_postnr)
	{

		// The lower (NyckelAntal + 1) / 2 elements go to NewNode, so both 7 and 8 elements give i
		// = 4. The element size for this copy is taken from NewNode, so NewNode's header must
		// already carry FullNode's Nodtyp and NyckelStorlek.
		ushort i = (ushort)(((ushort)((FullNode))->NyckelAntal + 1) / 2);
		memmove((NO_elementadress(NewNode, (ushort)0)), (NO_elementadress(FullNode, (ushort)0)), (uint)NO_elementstorlek(NewNode) * (uint)i);
		(NewNode)->NyckelAntal = (ushort)i;
		// A new key below i goes into NewNode at KeyNr. The middle key is read from FullNode at i
		// - 1 before FullNode is compacted, so it is original element i - 1.
		if ((uint)KeyNr < (uint)i)
		{
			NO_sett_in_nyckel(NewNode, KeyNr, Key, PostNr, VidarePek);
			NO_extrahera_nyckel(FullNode, (ushort)(i - 1), MiddleKey, MK_postnr);
		}
		(FullNode)->NyckelAntal = (ushort)((FullNode)->NyckelAntal - i);
		uint k = NO_elementstorlek(FullNode);
		memmove((NO_elementadress(FullNode, (ushort)0)), (NO_elementadress(FullNode, (ushort)i)), (uint)(FullNode)->NyckelAntal * k + 2u);
		// A new key at or above i goes into FullNode at KeyNr - i, and the middle key is NewNode's
		// last copied element. With 7 elements and KeyNr 5, NewNode holds elements 0 to 3,
		// FullNode keeps 4 to 6 with the new key at position 1, and element 3 becomes the middle
		// key.
		if ((uint)KeyNr >= (uint)i)
		{
			NO_sett_in_nyckel(FullNode, (ushort)(KeyNr - i), Key, PostNr, VidarePek);
			NO_extrahera_nyckel(NewNode, (ushort)(i - 1), MiddleKey, MK_postnr);
		}
	}


	internal static unsafe byte CReg_testa_cursor(CReg* i, ushort pos)
	{
		// Returns 1 only when pos equals the 16-bit value at byte offset 38 of the CReg.
		return (byte)((int)pos == *((ushort*)i + 19) ? 1 : 0);
	}

	internal static unsafe uint aqk(CReg* i)
	{
		// Returns the 32-bit value at byte offset 12 of the CReg.
		return (uint)*((int*)i + 3);
	}

	internal static unsafe void aqr()
	{
		// Registers aqs with _atexit_m so that it runs at exit.
		_atexit_m((delegate*<void>)(&aqs));
	}

	[SpecialName]
	internal static unsafe Felhantering.CErrorMessage* CErrorMessage_kopieringskonstruktor(Felhantering.CErrorMessage* i,
		Felhantering.CErrorMessage* A_0)
	{
		ATL.CStringData* k;

		// The source string's header lies 16 bytes before its character pointer. CloneStringData
		// yields a header for this object, and the pointer stored here again points 16 bytes past
		// that header. bda does the same.
		k = CloneStringData((ATL.CStringData*)(*((int*)A_0) - 16));
		*((int*)i) = (int)((long)k + 16);
		return (Felhantering.CErrorMessage*)i;
	}

	internal static unsafe Felhantering.CErrorMessage* bda(Felhantering.CErrorMessage* i, Felhantering.CErrorMessage* A_0)
	{
		ATL.CStringData* k;

		k = CloneStringData((ATL.CStringData*)(*((int*)A_0) - 16));
		*((int*)i) = (int)((long)k + 16);
		return (Felhantering.CErrorMessage*)i;
	}

	internal static unsafe Felhantering.CErrorMessage* CErrorMessage_tilldela(Felhantering.CErrorMessage* i, Felhantering.CErrorMessage* A_0)
	{
		// Assignment goes through AssignString on the two string objects, and the target pointer
		// is returned so assignments can chain.
		AssignString((ATL.ak*)i, (ATL.ak*)A_0);
		return (Felhantering.CErrorMessage*)i;
	}

	internal static unsafe Felhantering.CErrorMessage* bdb(Felhantering.CErrorMessage* i, Felhantering.CErrorMessage* A_0)
	{
		AssignString((ATL.ak*)i, (ATL.ak*)A_0);
		return (Felhantering.CErrorMessage*)i;
	}

	internal static unsafe CTabellRutiner* CTabellRutiner_tilldela(CTabellRutiner* i, CTabellRutiner* A_0)
	{
		return i;
	}

	internal static TA_FELMODE TA_sett_felmode(TA_FELMODE ny_mode)
	{
		// The previous mode is returned so that a caller can restore it after a temporary change.
		TA_FELMODE k = TA_felmode;
		TA_felmode = ny_mode;
		return k;
	}

	internal static void TA_sett_versionskonv(byte k)
	{
		// g_versionskonv is a shared global flag that TA_testa_versionskonv reads back.
		g_versionskonv = k;
	}

	internal static byte TA_testa_versionskonv()
	{
		return g_versionskonv;
	}

	internal static unsafe void DestroyPath(ATL.gm* i)
	{
		ReleaseString((ATL.ak*)i);
	}

	internal static unsafe void TA_frigor_hooks()
	{
		tab_hook* k;
		tab_hook* n;

		// Each hook's next pointer is the 32-bit value at byte offset 16. It is read before free,
		// since the hook cannot be read afterwards.
		k = TA_forsta_hook;
		if (k != null)
		{
			do
			{
				n = (tab_hook*)*((int*)k + 4);
				free(k);
				k = n;
			} while (n != null);
		}
	}

	internal static unsafe int AddPathExtension(ATL.gm* i, sbyte* pszExtension)
	{
		// The buffer is requested with room for 260 characters, the Windows MAX_PATH size that
		// PathAddExtensionA works within. The buffer is released once the extension is written,
		// and the API result is returned unchanged.
		int k = PathAddExtensionA((sbyte*)GetStringBuffer((ATL.ak*)i, 260), pszExtension);
		ReleaseStringBuffer((ATL.ak*)i, -1);
		return k;
	}

	internal static unsafe void COutjoin_sett_cursor(COutjoin* i, ushort pos)
	{
		// Every COutjoin wrapper works on the table handle held as the 32-bit value at byte offset
		// 4. Setting the cursor also records pos in the 16-bit word at byte offset 12.
		TA_sett_cursor(*((int*)i + 1), pos);
		*((ushort*)i + 6) = pos;
	}

	internal static unsafe ushort COutjoin_fast_ankare(COutjoin* i)
	{
		return TA_fast_ankare(*((int*)i + 1));
	}

	internal static unsafe TA_STATUS COutjoin_ta_bort_ankare(COutjoin* i, ushort postref)
	{
		return TA_ta_bort_ankare(*((int*)i + 1), postref);
	}

	internal static unsafe byte COutjoin_er_last_aktuell(COutjoin* i, ushort postref)
	{
		return TA_er_last_aktuell(*((int*)i + 1), postref);
	}

	internal static unsafe void COutjoin_skriv_felt(COutjoin* i, ushort n, void* pek)
	{
		// Field numbers above TA_antal_felt are ignored, so writing field 6 of a five-field table
		// does nothing. Field 0 still passes the check.
		if ((uint)n <= (uint)TA_antal_felt(*((int*)i + 1)))
		{
			TA_skriv_felt(*((int*)i + 1), n, (sbyte*)pek);
		}
	}

	internal static unsafe byte COutjoin_uppdaterbart(COutjoin* i, ushort n)
	{
		byte k;

		// A field number above the field count gives 0 without asking the table, so with 5 fields
		// n = 6 returns 0. COutjoin_felt_endrat applies the same rule.
		if ((uint)n > (uint)(ushort)TA_antal_felt(*((int*)i + 1)))
		{
			k = (byte)0;
		}
		else
		{
			k = TA_uppdaterbart(*((int*)i + 1), n);
		}
		return k;
	}

	internal static unsafe byte COutjoin_felt_endrat(COutjoin* i, ushort n)
	{
		byte k;

		if ((uint)n > (uint)(ushort)TA_antal_felt(*((int*)i + 1)))
		{
			k = (byte)0;
		}
		else
		{
			k = TA_felt_endrat(*((int*)i + 1), n);
		}
		return k;
	}

	internal static unsafe int COutjoin_position(COutjoin* i)
	{
		return TA_position(*((int*)i + 1));
	}

	internal static unsafe byte COutjoin_testa_cursor(COutjoin* i, ushort pos)
	{
		return TA_testa_cursor(*((int*)i + 1), pos);
	}

	internal static unsafe ushort COutjoin_aktuell_ordning(COutjoin* i)
	{
		return TA_aktuell_ordning(*((int*)i + 1));
	}

	internal static unsafe sbyte* COutjoin_tabnamn(COutjoin* i)
	{
		return TA_tabnamn(*((int*)i + 1));
	}

	internal static unsafe ushort COutjoin_antal_index(COutjoin* i)
	{
		return TA_antal_index(*((int*)i + 1));
	}

	internal static unsafe ushort COutjoin_nyckel_storlek(COutjoin* i, ushort index)
	{
		return TA_nyckel_storlek(*((int*)i + 1), index);
	}

	internal static unsafe sbyte* COutjoin_index_namn(COutjoin* i, ushort index)
	{
		return TA_index_namn(*((int*)i + 1), index);
	}

	internal static unsafe ushort COutjoin_index_konv(COutjoin* k, ushort index, ushort i)
	{
		return TA_index_konv(*((int*)k + 1), index, i);
	}

	internal static unsafe ushort COutjoin_index_felt(COutjoin* k, ushort index, ushort i)
	{
		return TA_index_felt(*((int*)k + 1), index, i);
	}

	internal static unsafe byte COutjoin_index_unikt(COutjoin* i, ushort index)
	{
		return TA_index_unikt(*((int*)i + 1), index);
	}

	internal static unsafe ushort COutjoin_index_djup(COutjoin* i, ushort index)
	{
		return TA_index_djup(*((int*)i + 1), index);
	}

	internal static unsafe TA_STATUS COutjoin_las_tab(COutjoin* i, ushort lastyp)
	{
		return TA_las_tab(*((int*)i + 1), lastyp);
	}

	internal static unsafe void COutjoin_load_image(COutjoin* i)
	{
		TA_load_image(*((int*)i + 1));
	}

	internal static unsafe void COutjoin_release_image(COutjoin* i)
	{
		TA_release_image(*((int*)i + 1));
	}

	internal static unsafe void COutjoin_avsluta_ensamrett_fanemej(COutjoin* i)
	{
		TA_avsluta_ensamrett_fanemej(*((int*)i + 1));
	}

	internal static unsafe void COutjoin_starta_ensamrett_fanemej(COutjoin* i)
	{
		TA_starta_ensamrett_fanemej(*((int*)i + 1));
	}

	internal static unsafe TA_STATUS COutjoin_las_upp_ny_post(COutjoin* i)
	{
		return TA_las_upp_ny_post(*((int*)i + 1));
	}

	internal static unsafe TA_STATUS COutjoin_las_ny_post(COutjoin* i)
	{
		return TA_las_ny_post(*((int*)i + 1));
	}

	internal static unsafe TA_STATUS COutjoin_las_upp_post(COutjoin* i)
	{
		return TA_las_upp_post(*((int*)i + 1));
	}

	internal static unsafe TA_STATUS COutjoin_avbryt_trans(COutjoin* i)
	{
		return TA_avbryt_trans(*((int*)i + 1));
	}

	internal static unsafe sbyte* COutjoin_laskonflikt(COutjoin* i)
	{
		return TA_laskonflikt(*((int*)i + 1));
	}

	internal static unsafe ushort COutjoin_hemta_behorighet(COutjoin* i)
	{
		return TA_hemta_behorighet(*((int*)i + 1));
	}

	internal static unsafe ushort COutjoin_hemta_optioner(COutjoin* i)
	{
		return TA_hemta_optioner(*((int*)i + 1));
	}

	internal static unsafe ushort COutjoin_dublettindex(COutjoin* i)
	{
		return TA_dublettindex(*((int*)i + 1));
	}

	internal static unsafe int COutjoin_versionsnr(COutjoin* i)
	{
		return TA_versionsnr(*((int*)i + 1));
	}

	internal static unsafe void COutjoin_berakna_position(COutjoin* i, uint* posp1, uint* posp2)
	{
		TA_BeraknaPosition(*((int*)i + 1), posp1, posp2);
	}

	internal static unsafe void COutjoin_sett_position(COutjoin* i, uint pos)
	{
		TA_SettPosition(*((int*)i + 1), pos);
	}

	internal static unsafe TA_STATUS COutjoin_las_upp_tab(COutjoin* i)
	{
		return TA_las_upp_tab(*((int*)i + 1));
	}

	internal static unsafe TA_STATUS COutjoin_las_post(COutjoin* i, ushort lastyp)
	{
		return TA_las_post(*((int*)i + 1), lastyp);
	}

	internal static unsafe void COutjoin_sett_versionsnr(COutjoin* i, int version)
	{
		TA_sett_versionsnr(*((int*)i + 1), version);
	}

	internal static unsafe void COutjoin_byt_ordning(COutjoin* i, ushort index)
	{
		TA_byt_ordning(*((int*)i + 1), index);
	}

	internal static unsafe uint COutjoin_hemta_unik_postreferens(COutjoin* i)
	{
		return TA_HemtaUnikPostreferens(*((int*)i + 1));
	}

	internal static unsafe CTabellFelt* CFendafenTabell_hemta_felt(CFendafenTabell* i, CTabellFelt* k, ushort feltnr)
	{
		// The CTabellFelt is built in the caller's storage k and then tied to this table and field
		// number. The same pointer is returned.
		CTabellFelt_konstruktor(k);
		CTabellFelt_initiera(k, i, feltnr);
		return k;
	}

	internal static unsafe void CFendafenTabell_byt_ordning(CFendafenTabell* i, ushort index)
	{
		// CFendafenTabell keeps its table handle at byte offset 4, as COutjoin does, and forwards
		// the calls to it.
		TA_byt_ordning(*((int*)i + 1), index);
	}

	internal static unsafe void CFendafenTabell_sett_cursor(CFendafenTabell* i, ushort pos)
	{
		// CFendafenTabell_skapa_urval runs before the cursor moves.
		CFendafenTabell_skapa_urval(i);
		TA_sett_cursor(*((int*)i + 1), pos);
	}

	internal static unsafe TA_STATUS CFendafenTabell_les_post(CFendafenTabell* i, ushort riktning)
	{
		return TA_les_post(*((int*)i + 1), riktning);
	}
}
