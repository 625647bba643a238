/*
 * Collects low-level helpers that work on raw pointers for data types and index structures. Dates
 * become day numbers counted from 1904-01-01 and are split back into year, month and day, and
 * periods are packed as (year − 1900) × 100 + month. Dates and periods are written as fixed-width
 * text, and amounts held as doubles are parsed and computed with rounding to two decimals within
 * ±9999999999999.99. The index-node routines read a header whose first word selects the element
 * layout, whose second word is the element count and whose fifth word is the key length; they
 * insert, delete, rebalance and merge elements by moving raw bytes with memmove. Cursor helpers
 * allocate and position a cursor record, and small accessors read or set process-wide state such
 * as the fatal-error flag and the main-window handle.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Fixed text width of a date in the YYMMDD form that DA_datum_till_streng writes; both
    /// arguments are ignored.
    /// </summary>
    internal static unsafe ushort DA_datum_str_lengd(void *infopek, ushort intern_len)
    {
        return 6;
    }

    /// <summary>
    /// Width of the YYYY-MM-DD form written by DA_datum_till_streng_2; the arguments are ignored.
    /// </summary>
    internal static unsafe ushort DA_datum_iso_str_lengd(void *infopek, ushort intern_len)
    {
        return 10;
    }

    /// <summary>
    /// Turns a calendar date into a day count where 1904-01-01 is day 0. The year term adds 365 per
    /// year plus one leap day for every fourth year already passed, (ar + 3) &gt;&gt; 2. The month
    /// term ((manad − 1) × 3057 + 50) / 100 gives the days before each month as if February had 30
    /// days (0, 31, 61, 92, ...). From March on, two days are taken back for a 28-day February, and
    /// one is added again when ar is a multiple of four. Example 1904-03-01: 61 − 2 + 1 = 60, plus
    /// day 1 − 1, gives 60. The year must be 1904 or later, since the subtraction is unsigned.
    /// </summary>
    internal static ushort DA_dagnr(uint ar, uint manad, uint dag)
    {
        ar -= 1904;
        ushort ord = (ushort)(ar * 365 + ((ar + 3) >> 2) + ((((manad - 1) * 3057) + 50) / 100));
        if (manad > 2)
            ord -= 2;
        if ((ar & 0x0003) == 0 && manad > 2)
            ord += 1;
        return (ushort)(dag + ord - 1);
    }

    /// <summary>
    /// Reverses DA_dagnr. The first guess of the year is dagnr / 365. The leap days of the years
    /// before it are then taken off the remainder, and the day in the year is shifted onto the same
    /// 30.57-day month grid that DA_dagnr uses, so month and day fall out of one division. Example
    /// 365: guess year 1, remainder 0, which is below its one leap day, so the year steps back to
    /// 1904 with day 365. That day shifts to 366, giving month 12, day 31.
    /// </summary>
    internal static unsafe void DA_splittra_dagnr(ushort dagnr, ushort* ar, ushort* manad, ushort* dag)
    {
        ushort         ordinar_ar;
        uint         skotdagar;

        *ar = ordinar_ar = (ushort)(dagnr / 365);
        dagnr -= (ushort)(ordinar_ar * 365);
        skotdagar = (uint)(((*ar) + 3) / 4);

        // If the remainder lies within the leap days of the guessed years, the guess is one year
        // too high. Stepping back adds that year's 365 days, and when the earlier year is a
        // multiple of four, its own leap day is no longer counted among the years before it.
        if (dagnr < skotdagar)
        {
            (*ar)--;
            dagnr += 365;
            if (((*ar) % 4) == 0)
                skotdagar--;
        }
        dagnr = (ushort)(dagnr - (uint)skotdagar);
        *ar = (ushort)((*ar) + 1904);
        // x is how many days February lacks against a 30-day month: 1 in a leap year and 2
        // otherwise. From March 1 on (index 60 in a leap year, 59 otherwise), the index is pushed
        // up by x.
        uint x = (*ar % 4) != 0 ? 2U : 1U;
        if (dagnr >= 61 - x)
            dagnr = (ushort)(dagnr + x);

        // Month index 0..11 on the grid. Example: index 61 gives (6100 + 50) / 3057 = 2, and 61 −
        // (2 × 3057 + 50) / 100 leaves day 0, so the date is March 1.
        ushort man = (ushort)((dagnr * 100 + 50) / 3057);
        *manad = man;
        dagnr = (ushort)(dagnr - ((man * 3057 + 50) / 100));
        (*manad)++;
        *dag = (ushort)(dagnr + 1);
    }

    /// <summary>
    /// A period 12403 means year 124 + 1900 = 2024, month 3; the result is the day number of that
    /// month's first day.
    /// </summary>
    internal static ushort DA_period_start(ushort period)
    {
        return DA_dagnr((uint)((period / 100) + 1900),
                                      (uint)(period % 100), 1);
    }

    /// <summary>
    /// Last day of the period's month, found as the first day of the next period minus one. Month
    /// 13 is rolled into January of the next year by adding 88 (12412 → 12413 → 12501).
    /// </summary>
    internal static ushort DA_period_slut(ushort period)
    {
        period++;
        if (period % 100 == 13)
            period = (ushort)(period + 88);
        return (ushort)(DA_period_start(period) - 1);
    }

    /// <summary>
    /// Same roll-over rule as DA_period_slut, but it returns the next period itself.
    /// </summary>
    internal static ushort DA_nesta_period(ushort period)
    {
        period++;
        if (period % 100 == 13)
            period = (ushort)(period + 88);
        return period;
    }

    /// <summary>
    /// Steps back one month; month 00 becomes December of the year before by subtracting 88 (12501
    /// → 12500 → 12412).
    /// </summary>
    internal static ushort DA_foregaende_period(ushort period)
    {
        period--;
        if (period % 100 == 0)
            period = (ushort)(period - 88);
        return period;
    }

    /// <summary>
    /// Adds antal months: whole years as hundreds, then the leftover months, and a month above 12
    /// is carried by adding 88. Example 12411 + 3: 12414 becomes 12502.
    /// </summary>
    internal static ushort DA_oka_period(ushort period, ushort antal)
    {
        period = (ushort)((antal / 12 * 100) + period + antal % 12);
        if (period % 100 > 12)
            period = (ushort)(period + 88);
        return period;
    }

    /// <summary>
    /// Subtracts antal months. When the month is not above the leftover months, 88 is taken first
    /// (one year less, twelve months more), so the month never reaches 0. Example 12402 − 3: rest
    /// 3, and 2 ≤ 3 gives 12314, then 12311.
    /// </summary>
    internal static ushort DA_minska_period(ushort period, ushort antal)
    {
        period = (ushort)(period - (antal / 12 * 100));
        int rest = antal % 12;
        if (period % 100 <= rest)
            period = (ushort)(period - 88);
        return (ushort)(period - rest);
    }

    /// <summary>
    /// Months from per2 to per1, negative when per1 is earlier. Example: 12402 against 12311 gives
    /// 1 × 12 − 11 + 2 = 3.
    /// </summary>
    internal static int DA_subtrahera_period(ushort per1, ushort per2)
    {
        return ((per1 / 100 - per2 / 100) * 12 - per2 % 100 + per1 % 100);
    }

    /// <summary>
    /// Reads a date record laid out as a day byte, a month byte and a 16-bit year at offset 2.
    /// Writes YYMMDD plus a terminator, so streng needs 7 bytes; year % 100 drops the century.
    /// </summary>
    internal static unsafe void DA_datum_till_streng(void *datumpek, sbyte *streng)
    {
        DA_ito2a(streng, (uint)(*(ushort*)((byte*)datumpek + 2) % 100));
        DA_ito2a((sbyte*)((byte*)streng + 2), *(byte*)((byte*)datumpek + 1));
        DA_ito2a((sbyte*)((byte*)streng + 4), *(byte*)((byte*)datumpek));
        *((sbyte*)streng + 6) = 0;
    }

    /// <summary>
    /// Uses the same record as DA_datum_till_streng but writes YYYY-MM-DD plus a terminator, so 11
    /// bytes are needed. The year is written as two two-digit halves from / 100 and % 100.
    /// </summary>
    internal static unsafe void DA_datum_till_streng_2(void *datumpek, sbyte *streng)
    {
        DA_ito2a(streng, (uint)(*(ushort*)((byte*)datumpek + 2) / 100));
        DA_ito2a((sbyte*)((byte*)streng + 2), (uint)(*(ushort*)((byte*)datumpek + 2) % 100));
        *((sbyte*)streng + 4) = (sbyte)'-';
        DA_ito2a((sbyte*)((byte*)streng + 5), *(byte*)((byte*)datumpek + 1));
        *((sbyte*)streng + 7) = (sbyte)'-';
        DA_ito2a((sbyte*)((byte*)streng + 8), *(byte*)((byte*)datumpek));
        *((sbyte*)streng + 10) = 0;
    }

    /// <summary>
    /// Writes exactly two characters and no terminator. Values 0..99 give two decimal digits with a
    /// leading zero below 10, so 7 gives 07 and 42 gives 42.
    /// </summary>
    internal static unsafe void DA_ito2a(sbyte *buf, uint heltal)
    {
        if ((heltal) < 10)
        {
            *buf = (sbyte)'0';
            *(((sbyte*)buf) + 1) = (sbyte)(heltal + '0');
        }
        else
        {
            uint hog = heltal / 10;
            *buf = (sbyte)(hog + '0');
            *(((sbyte*)buf) + 1) = (sbyte)((heltal - (hog * 10)) + '0');
        }
    }

    /// <summary>
    /// Text width of a period in YYMM form, matching what DA_period_till_str writes.
    /// </summary>
    internal static unsafe ushort DA_manad_str_lengd(void *infopek, ushort intern_len)
    {
        return 4;
    }

    /// <summary>
    /// Returns 1 on success and 0 on failure. A null value buffer is treated as an empty value and
    /// succeeds with an empty string. Fewer than 5 bytes of room fails, because the four characters
    /// and the terminator need 5.
    /// </summary>
    internal static unsafe byte DA_manad_intern_till_str(void *infopek, void *buf, ushort buflen,
   sbyte *utstr, ushort max_lengd)
    {
        if (buf == null)
        {
            *utstr = (sbyte)'\0';
            return 1;
        }

        if (max_lengd < 5)
        {
            *utstr = (sbyte)'\0';
            return 0;
        }

        DA_period_till_str(*(ushort*)buf, utstr);
        return 1;
    }

    /// <summary>
    /// Writes the two-digit year and the month, so 12403 gives 2403. The century is lost;
    /// DA_str_till_period maps it back to years 1970..2069.
    /// </summary>
    internal static unsafe void DA_period_till_str(ushort period, sbyte *utstr)
    {
        DA_ito2a(utstr, (uint)(((period / 100) % 100)));
        DA_ito2a((sbyte*)utstr + 2, (uint)(period % 100));
        *((sbyte*)utstr + 4) = (sbyte)'\0';
    }

    /// <summary>
    /// Parses YYMM into a period. A non-zero DA_atoi result or a month outside 1..12 returns 0. On
    /// success, a two-digit year below 70 gets 10000 added, moving it from 19xx to 20xx: 0403
    /// becomes 10403 (March 2004), while 9912 stays 9912.
    /// </summary>
    internal static unsafe byte DA_str_till_period(sbyte *instr, ushort *manpek)
    {
        if (DA_atoi(instr, (short*)manpek) != 0)
            return 0;
        int man = *manpek % 100;
        if (man < 1 || man > 12)
        {
            return 0;
        }
        if (*manpek / 100 < 70)
        {
            *manpek += 10000;
        }
        return 1;
    }

    /// <summary>
    /// Copies with memmove, so overlapping areas are allowed. A zero size returns 0 before either
    /// pointer is checked. A null pointer sets errno to 22 (EINVAL), and a destination smaller than
    /// the source sets 34 (ERANGE); in both cases the invalid-parameter handler is called and the
    /// same code is returned without copying.
    /// </summary>
    internal static unsafe int memcpy_s(void *_Destination, uint _DestinationSize, void *_Source, uint _SourceSize)
    {
        if (0 == _SourceSize)
            return 0;
        if (_Destination == null)
        {
            *(_errno()) = 22;
            _invalid_parameter_noinfo();
            return 22;
        }
        if (null == (void *)_Source)
        {
            *(_errno()) = 22;
            _invalid_parameter_noinfo();
            return 22;
        }

        if (_DestinationSize < _SourceSize)
        {
            *(_errno()) = 34;
            _invalid_parameter_noinfo();
            return 34;
        }

        memmove(_Destination, _Source, _SourceSize);
        return 0;
    }

    /// <summary>
    /// The info block is freed first because its pointer is read through datatyp, which cannot be
    /// used once it is freed.
    /// </summary>
    internal static unsafe void DA_frigor_enum(DATATYPSTR *datatyp)
    {
        free(((ENUMSTR *)datatyp->info_pek));
        free(datatyp);
    }

    /// <summary>
    /// Number of enum values, or 0 when the type has no info block.
    /// </summary>
    internal static unsafe ushort DA_enum_antal(DATATYPSTR *datatyp)
    {
        ENUMSTR *hjalp = (ENUMSTR *)datatyp->info_pek;
        if (hjalp == null)
        {
            return 0;
        }
        else
        {
            return (hjalp->antal);
        }
    }

    /// <summary>
    /// Frees only the type record; info_pek is not passed to free here.
    /// </summary>
    internal static unsafe void DA_frigor_subtyp(DATATYPSTR *datatyp)
    {
        free(datatyp);
    }

    internal static unsafe ushort DA_flyttal_str_lengd(void *infopek, ushort intern_len)
    {
        return 16;
    }

    internal static unsafe ushort DA_l_flyttal_str_lengd(void *infopek, ushort intern_len)
    {
        return 23;
    }

    /// <summary>
    /// Parses an amount typed as text into a double in utbuf, editing the input in place: spaces
    /// are squeezed out, a decimal comma becomes '.', and a trailing minus is cut off. Returns 1 on
    /// success and 0 on rejection. indikator is set to 0 for an empty string, which is accepted as
    /// an empty value, and to 1 when a number was stored. Example: " 12,5-" becomes 12.5 with the
    /// sign flag set, giving -12.5 when one decimal is allowed.
    /// </summary>
    internal static unsafe byte DA_l_flytbel_str_till_intern(void *infopek, sbyte *instr, void *utbuf, ushort max_lengd, ushort *indikator)
    {
        sbyte *tal_pek, fran_pek, till_pek, ovan_pek, nydelpek;
        byte  decimal_sign = 0;
        byte  negativ_sign = 0;
        double flytbeltal;
        ushort loop_rakn;

        // Two pointers run over the same buffer: fran_pek reads and till_pek writes, so non-space
        // characters are copied down over the spaces.
        fran_pek = instr;
        till_pek = instr;

        if (*instr != 0)
           do
           {
               if (*fran_pek != ' ')
               {
                   *till_pek = *fran_pek;
                   till_pek++;
                   fran_pek++;
               }
               else
               {
                   fran_pek++;
               }
           } while (*fran_pek != 0);
        *till_pek = 0;

        // gör coding för tomstring;
        tal_pek = instr;
        sbyte forsta_tkn = *instr;
        if (forsta_tkn == 0)
        {
            *indikator = 0;
            return 1;
        }
        if (forsta_tkn == '-')
        {
            /* Talet är negativt. Bli av med negationstecknet */
            negativ_sign = 1;
            tal_pek++;
        }
        loop_rakn = 0;  /* Antal pos i arbetssträngen */
        /* Kontrollera först dej antal decimaler och forma om strängen */
        if (*tal_pek != 0)
        {
            ovan_pek = tal_pek;
            // Each character must be a digit, the single comma or a final minus. A typed '.' is
            // rejected like any other non-digit, because only the comma is turned into the decimal
            // point.
            do
            {
                sbyte forsta_tkn_ovan = *ovan_pek;
                if (forsta_tkn_ovan == ',')
                {
                    if (decimal_sign == 1)
                    {
                        /* Flera decimalkomman */
                        return 0;
                    }
                    // Rejects a string that consists only of a comma.
                    if (loop_rakn == 0 && *(tal_pek + 1) == 0)
                    {
                        /* Strängen består enbart av decimalr */
                        return 0;
                    }
                    decimal_sign = 1;
                    *ovan_pek = (sbyte)'.';
                }
                else if (forsta_tkn_ovan == '-')
                {
                    if (negativ_sign == 1)
                    {
                        /* Minustecken inne i strängen eller flera minustecken */
                        return 0;
                    }
                    if (*(ovan_pek + 1) != 0)
                    {
                        /* Minustecken inne i strängen */
                        return 0;
                    }
                    // The terminator written here also ends the scan, because ovan_pek then points
                    // at it.
                    negativ_sign = 1;
                    *ovan_pek = 0;    /* Stryk bort minustecknet */
                }
                else if (forsta_tkn_ovan < '0' || forsta_tkn_ovan > '9')
                {
                    return 0;
                }
                loop_rakn++;
                ovan_pek = tal_pek + loop_rakn;
            } while (*ovan_pek != 0);
            /* Kontrollera om parametern innehåller för många decimaler */
        }
        nydelpek = strchr(tal_pek, '.');
        if (nydelpek != null)
        {
            nydelpek++;
            /* Om decimaldelen innehåller mer än angiven length, lämna felmedd */
            sbyte* loptal_pek;
            loptal_pek = nydelpek;
            if (*nydelpek != 0)
                do
                {
                    loptal_pek++;
                } while (*loptal_pek != 0);
            // The number of digits after '.' may not exceed the 16-bit limit at word 2 of the type
            // info (byte offset 4).
            if ((ushort)(loptal_pek - nydelpek) > *((ushort *)infopek + 2))
            {
                return 0;
            }
        }

        /* Ompositionering klar, konvertera */
        flytbeltal = atof(tal_pek);
        if (negativ_sign == 1)
            flytbeltal = -flytbeltal;

        // When byte 1 of the type info is 1, the value is limited to ±9999999999.99999 and stored
        // multiplied by 1000, so 1.5 is stored as 1500.
        if (*((byte *)infopek + 1) == 1)
        {  /* Lilla real */
            if (flytbeltal <= (double)9999999999.99999 &&
                flytbeltal >= -(double)9999999999.99999)

            {
                flytbeltal = flytbeltal * (double)1000.0;
            }
            else
            {
                return 0;
            }
        }
        // The stored value must also lie within ±9999999999999.99, the same bound the arithmetic
        // routines below check.
        if (flytbeltal <= (double)9999999999999.99 &&
            flytbeltal >= -(double)9999999999999.99)
        {
            *((double *)utbuf) = (double)flytbeltal;
            *indikator = 1; return 1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Text width taken from word 3 of the type info (byte offset 6) rather than a constant.
    /// </summary>
    internal static unsafe ushort DA_l_flytbel_str_lengd(void *infopek, ushort intern_len)
    {
        return *((ushort *)infopek + 3);
    }

    /// <summary>
    /// Rounds to two decimals by scaling to hundredths, adding 0.5 and flooring, so halves go
    /// toward positive infinity: 0.125 gives 0.13, but -0.125 gives -0.12.
    /// </summary>
    internal static unsafe void DA_klipp_decimaler(double* belopp)
    {
        *belopp = System.Math.Floor((double)*belopp * 100 +
             0.5) / 100;
    }

    /// <summary>
    /// Returns -1, 0 or 1. 0xdead comes back only when no comparison holds, which for doubles means
    /// a NaN operand.
    /// </summary>
    internal static int DA_jemfor_l_flytbel(double belopp1, double belopp2)
    {
        if (belopp1 < belopp2) return (-1);
        if (belopp1 == belopp2) return (0);
        return (belopp1 > belopp2) ? 1 : 0xdead;
    }

    /// <summary>
    /// Sign of the amount as -1, 0 or 1, with 0xdead for NaN; -0.0 counts as 0.
    /// </summary>
    internal static int DA_jemfor_l_flytbel_noll(double belopp)
    {
        if (belopp < 0) return (-1);
        if (belopp == 0) return (0);
        return (belopp > 0) ? 1 : 0xdead;
    }


    internal static byte DA_l_flytbel_noll(double belopp)
    {
        return (byte)((belopp == 0) ? 1 : 0);
    }

    internal static unsafe void DA_nollstell_l_flytbel(double *belopp)
    {
        *belopp = 0.0;
    }

    internal static unsafe void DA_negera_l_flytbel(double *belopp)
    {
        *belopp = -*belopp;
    }

    /// <summary>
    /// Rounds flytbel to two decimals in the same way as DA_klipp_decimaler and stores it in
    /// resultat. A rounded value beyond ±9999999999999.99 is replaced through
    /// DA_sett_l_flytbel_inf, with the sign of the unrounded input, and status 1 is returned;
    /// otherwise the status is 0.
    /// </summary>
    internal static unsafe DA_L_FLYTBEL_STATUS DA_normalisera_l_flytbel(double flytbel, double *resultat, int *rest)
    {
        double belopp = System.Math.Floor(flytbel * 100
                        + 0.5) / 100;
        double restbelopp = belopp - flytbel;
        double fel;
        if (restbelopp + 1000000.0 > 0)
            fel = 0.1;
        else
            fel = -0.1;

        *resultat = belopp;
        *rest = (int)(fel * restbelopp);

        if (belopp > 9999999999999.99 || belopp < -9999999999999.99)
        {
            DA_sett_l_flytbel_inf(resultat, flytbel > 0 ? 1 : -1);
            return (DA_L_FLYTBEL_STATUS)1;
        }
        else
        {
            return (DA_L_FLYTBEL_STATUS)0;
        }
    }

    /// <summary>
    /// Adds two amounts and rounds the sum to cents. A null pointer counts as an absent operand:
    /// the other value is copied unrounded, and two nulls give 0.0, each of these with status 0.
    /// Status 1 means the rounded sum passed ±9999999999999.99 and resultat was set by
    /// DA_sett_l_flytbel_inf.
    /// </summary>
    internal static unsafe DA_L_FLYTBEL_STATUS DA_addera_l_flytbel(double *belpek1, double *belpek2, double *resultat)
    {
        if (belpek1 != null)
        {
            if (belpek2 != null)
            {
                double belopp = System.Math.Floor((*belpek1 + *belpek2)
                            * 100 + 0.5) / 100;
                *resultat = belopp;

                if (belopp > 9999999999999.99 ||
                                          belopp < -9999999999999.99)
                {
                    DA_sett_l_flytbel_inf(resultat, belopp > 0 ? 1 : -1);
                    return (DA_L_FLYTBEL_STATUS)1;
                }
                else
                {
                    return (DA_L_FLYTBEL_STATUS)0;
                }
            }
            else
            {
                *resultat = *belpek1;
                return (DA_L_FLYTBEL_STATUS)0;
            }
        }
        else
        {
            if (belpek2 != null)
            {
                *resultat = *belpek2;
                return (DA_L_FLYTBEL_STATUS)0;
            }
            else
            {
                *resultat = 0.0;
                return (DA_L_FLYTBEL_STATUS)0;
            }
        }
    }

    /// <summary>
    /// Same rules as DA_addera_l_flytbel, applied to the difference. A null first operand gives the
    /// negated second value, unrounded.
    /// </summary>
    internal static unsafe DA_L_FLYTBEL_STATUS DA_subtrahera_l_flytbel(double *belpek1, double *belpek2, double *resultat)
    {
        if (belpek1 != null)
        {
            if (belpek2 != null)
            {
                double belopp = System.Math.Floor((*belpek1 - *belpek2)
                            * 100 + 0.5) / 100;
                *resultat = belopp;

                if (belopp > 9999999999999.99 ||
                                          belopp < -9999999999999.99)
                {
                    DA_sett_l_flytbel_inf(resultat, belopp > 0 ? 1 : -1);
                    return (DA_L_FLYTBEL_STATUS)1;
                }
                else
                {
                    return (DA_L_FLYTBEL_STATUS)0;
                }
            }
            else
            {
                *resultat = *belpek1;
                return (DA_L_FLYTBEL_STATUS)0;
            }
        }
        else
        {
            if (belpek2 != null)
            {
                *resultat = -(*belpek2);
                return (DA_L_FLYTBEL_STATUS)0;
            }
            else
            {
                *resultat = 0.0;
                return (DA_L_FLYTBEL_STATUS)0;
            }
        }
    }

    /// <summary>
    /// Null operands read as 0. A zero divisor stores the raw IEEE quotient (±infinity, or NaN for
    /// 0/0) and returns status 2 before any rounding. Otherwise the quotient is rounded to cents,
    /// with status 1 on overflow.
    /// </summary>
    internal static unsafe DA_L_FLYTBEL_STATUS DA_dividera_l_flytbel(double *belpek1, double *belpek2, double *resultat)
    {
        double talL;
        double talN;

        if (belpek1 != null)
            talL = *belpek1;
        else
            talL = 0.0;
        if (belpek2 != null)
            talN = *belpek2;
        else
            talN = 0.0;

        if (talN == (double)0)
        {
            *resultat = (double)talL / (double)talN;
            return (DA_L_FLYTBEL_STATUS)2;
        }

        double belopp = System.Math.Floor((double)(talL / talN) * 100
                     + 0.5) / 100;
        *resultat = belopp;

        if (belopp > 9999999999999.99 ||
                                  belopp < -9999999999999.99)
        {
            DA_sett_l_flytbel_inf(resultat, belopp > 0 ? 1 : -1);
            return (DA_L_FLYTBEL_STATUS)1;
        }
        else
        {
            return (DA_L_FLYTBEL_STATUS)0;
        }
    }

    /// <summary>
    /// Quotient times 100, rounded to cents, so 25 / 200 gives 12.5. A null or zero divisor returns
    /// status 2 with resultat set by DA_sett_l_flytbel_inf, signed by the dividend; a zero dividend
    /// counts as negative there.
    /// </summary>
    internal static unsafe DA_L_FLYTBEL_STATUS DA_dividera_l_flytbel_100(double *belpek1, double *belpek2, double *resultat)
    {
        double talL;

        if (belpek1 != null)
            talL = *belpek1;
        else
            talL = 0.0;
        if (belpek2 != null)
        {
            double talN = *belpek2;

            if (talN != 0)
            {
                double belopp = System.Math.Floor((double)(talL / talN) * (double)100 * (double)100
                                  + 0.5) / 100;
                *resultat = belopp;

                if (belopp > 9999999999999.99 ||
                                          belopp < -9999999999999.99)
                {
                    DA_sett_l_flytbel_inf(resultat, belopp > 0 ? 1 : -1);
                    return (DA_L_FLYTBEL_STATUS)1;
                }
                else
                {
                    return (DA_L_FLYTBEL_STATUS)0;
                }
            }
        }
        DA_sett_l_flytbel_inf(resultat, talL > 0 ? 1 : -1);
        return (DA_L_FLYTBEL_STATUS)2;
    }

    /// <summary>
    /// Null operands read as 0. The product is rounded to cents, and rest receives the difference
    /// between the rounded and exact product scaled by 10000 and truncated toward zero. The sign
    /// used on overflow comes from the unrounded product.
    /// </summary>
    internal static unsafe DA_L_FLYTBEL_STATUS DA_multiplicera_l_flytbel(double *belpek1, double *belpek2, double *resultat, int *rest)
    {
        double talL;
        double talN;

        if (belpek1 != null)
            talL = *belpek1;
        else
            talL = 0.0;
        if (belpek2 != null)
            talN = *belpek2;
        else
            talN = 0.0;

        double fel_belopp = (double)talN * (double)talL;
        double belopp = System.Math.Floor((double)fel_belopp * (double)100
                                + 0.5) / 100;
        *resultat = belopp;
        *rest = (int)((belopp - fel_belopp) * 10000);

        if (belopp > 9999999999999.99 ||
                                  belopp < -9999999999999.99)
        {
            DA_sett_l_flytbel_inf(resultat, fel_belopp > 0 ? 1 : -1);
            return (DA_L_FLYTBEL_STATUS)1;
        }
        else
        {
            return (DA_L_FLYTBEL_STATUS)0;
        }
    }

    /// <summary>
    /// Like DA_multiplicera_l_flytbel, but the product is divided by 100 before rounding, so it
    /// applies a percentage: 200 and 12.5 give 25.00.
    /// </summary>
    internal static unsafe DA_L_FLYTBEL_STATUS DA_multiplicera_l_flytbel_100(double *belpek1, double *belpek2, double *resultat, int *rest)
    {
        double talL;
        double talN;

        if (belpek1 != null)
            talL = *belpek1;
        else
            talL = 0.0;
        if (belpek2 != null)
            talN = *belpek2;
        else
            talN = 0.0;

        double fel_belopp = (double)talN * (double)talL / 100;
        double belopp = System.Math.Floor(fel_belopp * 100
                     + 0.5) / 100;
        double restbelopp = belopp - fel_belopp;
        double fel;
        if (restbelopp + 1000000.0 > 0)
            fel = 0.1;
        else
            fel = -0.1;

        *resultat = belopp;
        *rest = (int)(fel * restbelopp);

        if (belopp > 9999999999999.99 ||
                                  belopp < -9999999999999.99)
        {
            DA_sett_l_flytbel_inf(resultat, fel_belopp > 0 ? 1 : -1);
            return (DA_L_FLYTBEL_STATUS)1;
        }
        else
        {
            return (DA_L_FLYTBEL_STATUS)0;
        }
    }

    /// <summary>
    /// A space is always accepted and returned unchanged. Any other character goes to
    /// DA_standard_kontrollera_tecken, together with the info block read as 16-bit words and the
    /// subtype.
    /// </summary>
    internal static unsafe sbyte DA_kontrollera_tecken(DATATYPSTR *datatyp, sbyte tecken)
    {
        if (tecken == (sbyte)' ')
            return ((sbyte)' ');
        else
            return (DA_standard_kontrollera_tecken(tecken,
                                                   (ushort *)datatyp->info_pek, datatyp->undertyp));
    }

    internal static unsafe ushort DA_heltal_str_lengd(void *infopek, ushort intern_len)
    {
        return 6;
    }

    internal static unsafe ushort DA_lheltal_str_lengd(void *infopek, ushort intern_len)
    {
        return 11;
    }

    /// <summary>
    /// Frees the set buffer reached through the info block, then the type record; the order matters
    /// because the info pointer is read from the record.
    /// </summary>
    internal static unsafe void DA_frigor_logisk(DATATYPSTR *datatyp)
    {
        free(((CHARSET *)datatyp->info_pek)->set);
        free(datatyp);
    }

    internal static unsafe ushort DA_perk_str_lengd(void *infoarea, ushort intern_len)
    {
        return 6;
    }

    /// <summary>
    /// String types display at their stored length.
    /// </summary>
    internal static unsafe ushort DA_streng_str_lengd(void *infopek, ushort intern_len)
    {
        return intern_len;
    }

    /// <summary>
    /// Each string counts as up to 4 characters, ending at its first space. Up to lengd characters,
    /// and no more than the shorter string holds, are compared from the right-hand end, so strings
    /// of unequal length are matched on their last characters.
    /// </summary>
    internal static unsafe int DA_jemfor_streng_bakifran(sbyte *str1, sbyte *str2,
 ushort lengd)
    {
        ushort pos1, pos2;

        int lengd1 = 4;
        int lengd2 = 4;

        // Only a space ends a string here; a terminator within the first four bytes is compared
        // like any other character.
        for (pos1 = 0; pos1 < 4; pos1++)
        {
            if (*(pos1 + str1) == (sbyte)' ')
                break;
        }
        if (pos1 < 4)
            lengd1 = pos1;
        for (pos2 = 0; pos2 < 4; pos2++)
        {
            if (*(pos2 + str2) == (sbyte)' ')
                break;
        }
        if (pos2 < 4)
            lengd2 = pos2;

        int sista1 = lengd1 - 1;
        int index2 = lengd2 - 1;
        int index1 = sista1;
        // grans is the index just before the first compared character, so the loop runs min(lengd,
        // lengd1, lengd2) times. Example: "AB  " against "XAB " with lengd 4 gives lengths 2 and 3
        // and grans = 1 − 2 = −1, so 'B'/'B' and then 'A'/'A' are compared and 0 is returned. A
        // lengd of 0 compares nothing and returns 0.
        int grans = sista1 - Math.Min((int)lengd, Math.Min(lengd1, lengd2));
        if (index1 > grans)
            do
            {
                sbyte tecken1 = *(index1 + str1);
                sbyte tecken2 = *(index2 + str2);
                // Characters compare as signed bytes, so byte values above 127 sort below plain
                // ASCII.
                if (tecken1 < tecken2)
                    return -1;
                if (tecken1 > tecken2)
                    return 1;
                index2--;
                index1--;
            } while (index1 > grans);
        return 0;
    }

    /// <summary>
    /// Reports the process-wide fatal-error flag, marshalled as a single byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool FE_fatalt_fel_pagar()
    {
        return g_fatalt_fel_pagar;
    }

    /// <summary>
    /// Stores the main-window handle that FE_hemta_handle hands back.
    /// </summary>
    internal static unsafe void FE_sett_main_window(HWND__ *handtag)
    {
        g_main_window = handtag;
    }

    internal static unsafe HWND__ *FE_hemta_handle()
    {
        return g_main_window;
    }

    internal static unsafe void CFendafenError_destruktor(CFendafenError* fel)
    {
    }

    /// <summary>
    /// Removes the trailing run of characters found in pszTargets, stepping through the string with
    /// the multibyte helpers so that multibyte characters are never split. pszFirst marks where the
    /// current run of target characters began and is cleared by any other character, so at the end
    /// it points at the start of the trailing run. Example: "abc" followed by a space and a tab,
    /// with space and tab as targets, is truncated at offset 3. A null or empty pszTargets leaves
    /// the string as it is, and str is returned for chaining.
    /// </summary>
    internal static unsafe ATL.aj* TrimRight(ATL.aj* str, sbyte* pszTargets)
    {
        if (pszTargets != null && *pszTargets != 0)
        {
            sbyte* cch = (sbyte *)str->m_pszData;
            sbyte* pszFirst = null;
            sbyte ch;

            for (
                ch = (sbyte)*cch;
                ch != 0; ch = (sbyte)*cch)
            {
                if (null != (sbyte *)_mbschr((byte *)pszTargets, (byte)ch))
                {
                    if (null == pszFirst)
                    {
                        pszFirst = cch;
                    }
                }
                else
                {
                    pszFirst = null;
                }
                cch = ((sbyte *)_mbsinc(((byte *)cch)));
            }
            if (null != pszFirst)
            {
                TruncateString((ATL.ak*)str, (int)( ((int)pszFirst)- ((int)str->m_pszData)));
            }
        }

        return str;
    }

    /// <summary>
    /// Builds the string part of the message in place with the default string manager and returns
    /// the same pointer.
    /// </summary>
    internal static unsafe Felhantering.CErrorMessage* CErrorMessage_konstruktor(Felhantering.CErrorMessage* meddelande)
    {
        ATL.IAtlStringMgr* fop = GetStringManager();
        ConstructStringWithManager((ATL.ak*)meddelande, fop);
        return meddelande;
    }

    /// <summary>
    /// Always reports 0.
    /// </summary>
    internal static byte
   RE_translogg()
    {
        return 0;
    }

    /// <summary>
    /// Evens out two sibling index nodes, so the left keeps (L + R) / 2 elements and the right
    /// keeps the rest. It then extracts the new separating key from the left node's last element
    /// into MiddleKey and MK_postpek. Example: L = 10, R = 4 gives ant_kvar 7, and three elements
    /// move right; L = 4, R = 10 moves three elements left. In nodes whose type word is not 1, the
    /// old MiddleKey is first written into the slot that was the left node's last one.
    /// </summary>
    internal static unsafe void
   NO_balansera_noder(IndexNodeHdr *LeftNode,
   sbyte *MiddleKey,
   uint *MK_postpek,
   IndexNodeHdr *RightNode)
    {
        ushort ant_flytt;

        sbyte *FromPek;
        ushort FromLen;
        ushort LeftCount = *((ushort *)LeftNode + 1);

        /* Beräkna antalet element som ska flyttas */
        ushort ant_kvar = (ushort)((LeftCount + *((ushort *)RightNode + 1)) / 2);
        if (LeftCount > ant_kvar)
        {
            ant_flytt = (ushort)(LeftCount - ant_kvar);
            FromPek = NO_elementadress(RightNode, 0);
            FromLen = (ushort)(NO_elementstorlek(RightNode) * ant_flytt);
            ushort RightLen;

            // Bytes in use in the right node: count full elements for type 1, otherwise count − 1
            // full elements plus the 2-byte field of the last slot.
            if (*(ushort *)RightNode == 1)
            {
                int ElemSize = NO_elementstorlek(RightNode);
                RightLen = (ushort)(*((ushort *)RightNode + 1) * ElemSize);
            }
            else
            {
                uint ElemSize = NO_elementstorlek(RightNode);
                RightLen = (ushort)((*((ushort *)RightNode + 1) - 1) * ElemSize + 2);
            }

            // The right node's contents are pushed up first so that the left node's tail can be
            // copied into the freed space at its front; memmove handles the overlap.
            memmove((byte *)FromPek + FromLen, ((byte *)FromPek), (uint)RightLen);
            memmove(((byte *)FromPek), ((byte *)NO_elementadress(LeftNode, ant_kvar)), (uint)FromLen);

            if (*(ushort *)LeftNode != 1)
            {
                NO_kopiera_in_nyckel(RightNode, (ushort)(ant_flytt - 1), MiddleKey, *MK_postpek);
            }
            *((ushort *)LeftNode + 1) = ant_kvar;
            *((ushort *)RightNode + 1) += ant_flytt;
        }
        else
        {
            ant_flytt = (ushort)(ant_kvar - LeftCount);
            FromPek = NO_elementadress(RightNode, 0);
            FromLen = (ushort)(NO_elementstorlek(RightNode) * ant_flytt);

            if (ant_flytt != 0)
            {
                // Appends the right node's first ant_flytt elements after the left node's current
                // elements, then closes the gap at the front of the right node.
                memmove(((byte *)NO_elementadress(LeftNode, *((ushort *)LeftNode + 1))), ((byte *)FromPek), (uint)FromLen);

                uint ElemSize = NO_elementstorlek(RightNode);
                memmove(((byte *)FromPek), (byte *)FromPek + FromLen,
                    (uint)((*((ushort *)RightNode + 1) - ant_flytt) * ElemSize));
            };
            // Uses the left count before it is updated, so the key lands in the left node's former
            // last slot, ahead of the appended elements.
            if (*(ushort *)LeftNode != 1)
            {
                NO_kopiera_in_nyckel(LeftNode, (ushort)(*((ushort *)LeftNode + 1) - 1), MiddleKey,
                            *MK_postpek);
            }
            *((ushort *)LeftNode + 1) = ant_kvar; /* Vänster */
            *((ushort *)RightNode + 1) -= ant_flytt; /* Höger */
        }
        // ant_kvar − 1 is the left node's last element once the counts are updated.
        NO_extrahera_nyckel(LeftNode, (ushort)(ant_kvar - 1), MiddleKey, MK_postpek);
    }

    /// <summary>
    /// Merges the left node into the right. The right node's used bytes are shifted up by the size
    /// of the left node's elements, and the left elements are copied in front. For nodes whose type
    /// word is not 1, MiddleKey is then written into the left node's former last slot. Only the
    /// right node's count changes, and the right node's element size is used for both nodes.
    /// </summary>
    internal static unsafe void
   NO_sla_ihop_noders(IndexNodeHdr *LeftNode,
   sbyte *MiddleKey,
   uint MK_postpek,
   IndexNodeHdr *RightNode)
    {
        /* Skapa plats i höger nod för alla element i vänster nod */
        IndexNodeHdr *count;
        sbyte *RightNodeStartPek;
        uint RightNodeLength;

        if (*(ushort *)RightNode == 1)
        {
            uint ElemSize = NO_elementstorlek(RightNode);
            // count points at the right node's count word at byte offset 2, which is increased at
            // the end.
            count = (IndexNodeHdr *)((byte *)RightNode + 2);
            RightNodeLength = (*(ushort *)count * ElemSize);
        }
        else
        {
            uint ElemSize = NO_elementstorlek(RightNode);
            count = (IndexNodeHdr *)((byte *)RightNode + 2);
            RightNodeLength = (uint)((*(ushort *)count - 1) * ElemSize + 2);
        }

        uint Elementlangd = NO_elementstorlek(RightNode);
        uint LeftNodeLength = (*((ushort *)LeftNode + 1) * Elementlangd);
        RightNodeStartPek = NO_elementadress(RightNode, 0);
        memmove((byte *)RightNodeStartPek + LeftNodeLength, (byte *)RightNodeStartPek, RightNodeLength);
        memmove(((byte *)RightNodeStartPek), (byte *)NO_elementadress(LeftNode, 0), LeftNodeLength);
        if (*(ushort *)LeftNode != 1)
        {
            NO_kopiera_in_nyckel(RightNode, (ushort)(*((ushort *)LeftNode + 1) - 1),
                        MiddleKey, MK_postpek);
        }
        *(ushort *)count += *((ushort *)LeftNode + 1);
    }

    /// <summary>
    /// Allocates a fixed 136-byte cursor record with malloc and fills in its register, file and
    /// index fields. The position starts at 0, which CU_position reports as 0 percent. The record
    /// is released with CU_ta_bort.
    /// </summary>
    internal static unsafe cursor *CU_skapa_cursor(CReg *reg, IBlockFil *Fil, ushort IndexNr)
    {
        cursor *cur = (cursor *)malloc(136);

        cur->reg_pek = reg;
        cur->Fil = Fil;
        cur->index_nr = IndexNr;
        cur->position = 0;
        return cur;
    }

    internal static unsafe void CU_placera_fore(cursor *cur)
    {
        cur->position = 0;
    }

    /// <summary>
    /// Position 2 is the state that CU_position reports as 100 percent.
    /// </summary>
    internal static unsafe void CU_placera_efter(cursor *cur)
    {
        cur->position = 2;
    }

    /// <summary>
    /// Switching index also resets the position to 0.
    /// </summary>
    internal static unsafe void CU_byt_index_for_cursor(cursor *cur, ushort IndexNr)
    {
        cur->index_nr = IndexNr;
        cur->position = 0;
    }

    internal static unsafe void CU_ta_bort(cursor *cur)
    {
        free(cur);
    }

    /// <summary>
    /// Estimates how far through the index the cursor is, from 0 to 100. Positions 0 and 2 map
    /// straight to 0 and 100. Any other position walks the stored path: each level adds ant / num,
    /// scaled by the product of the reciprocal divisors of the levels above. num is reduced by one
    /// at the deepest level, and a zero divisor skips the level. Example: levels (ant 1, num 4) and
    /// (ant 2, num 5) give 0.25 + 2 / 4 × 0.25 = 0.375, reported as 37.
    /// </summary>
    internal static unsafe ushort CU_position(cursor *cur)
    {
        ushort i, max;
        float val, mult;
        PATHNIVA* pathp;
        
        double max_one;

        ushort position = cur->position;

        if (position == 0)
            return (0);
        if (position == 2)
            return (100);

        PATHNIVA *path = cur->Path;
        val = 0;
        mult = 1;
        i = 0;
        var pathlen = max = cur->pathlen;
        if (i < pathlen)
        {
            var sista = max - 1;
            do
            {
                pathp = path + i;
                max = pathp->ant;
                var n = pathp->num;
                if (i == sista)
                    n--;
                if (n != 0)
                {
                    max_one = (double)n;
                    val += (float)((double)max / max_one * mult);
                    mult /= (float)max_one;
                }
                i++;
            } while (i < pathlen);
        }
        return (ushort)(val * 100.0);
    }

    /// <summary>
    /// Removes element KeyNr by moving the AntalStyck elements after it, plus 2 bytes, down over
    /// it. Example: count 5, KeyNr 4 leaves no full element after it, so only those 2 bytes move.
    /// The count always drops by one, so KeyNr must be below it.
    /// </summary>
    internal static unsafe void NO_ta_bort_nyckel(IndexNodeHdr* NodeArea, ushort KeyNr)
    {
        uint Elementlangd;
        int AntalStyck;

        sbyte* FromPek = NO_elementadress(NodeArea, KeyNr);
        AntalStyck = *(((ushort*)NodeArea) + 1) - KeyNr - 1;
        Elementlangd = NO_elementstorlek(NodeArea);

        if (AntalStyck >= 0)
        {
            memmove(((byte *)FromPek),
                 (byte *)FromPek + Elementlangd,
                 Elementlangd * (uint)AntalStyck + 2);
        }
        *(((ushort *)NodeArea) + 1) -= 1;
    }

    /// <summary>
    /// Counts the tags of one type in a record buffer whose word 1 holds the byte offset of the
    /// first tag and word 2 the end offset. Each tag starts with its 16-bit type and holds a length
    /// byte at offset 2; the next tag begins that length plus 4 bytes later, so a tag with length 6
    /// takes 10 bytes.
    /// </summary>
    internal static unsafe ushort CReg_rakna_taggar(CReg *reg, void *buf, ushort tagtyp)
    {
        TAG_INFO* tag_pek;
        ushort antal;
        TAG_INFO* slut_pek = (TAG_INFO*)((byte*)buf + *((ushort*)buf + 2));
        tag_pek = (TAG_INFO*)((byte*)buf + *((ushort *)buf + 1));
        antal = 0;
        if (tag_pek < slut_pek)
        {
            do
            {
                if (*(ushort *)tag_pek == tagtyp)
                    antal++;

                tag_pek = (TAG_INFO*)((byte*)tag_pek + *((byte *)tag_pek + 2) + 4);
            } while (tag_pek < slut_pek);
        }
        return (ushort)antal;
    }

    internal static unsafe void CReg_stang(CReg *reg)
    {
        akl(reg);
        akx(reg);
    }

    /// <summary>
    /// Inserts a key at slot KeyNr. The elements from KeyNr on move up one element; for nodes whose
    /// type word is not 1, that is count − KeyNr − 1 full elements plus the 2-byte field. The key
    /// and record pointer are then copied in, and for those nodes VidarePekare goes into the first
    /// 2 bytes of the slot. Inserting at KeyNr equal to the count moves nothing.
    /// </summary>
    internal static unsafe void NO_sett_in_nyckel(IndexNodeHdr* NodeArea,
               ushort KeyNr,
               sbyte* Key, uint PostPekare, ushort VidarePekare)
    {
        uint AntElv;
        int Elementlangd;

        sbyte* FromPek = NO_elementadress(NodeArea, KeyNr);
        AntElv = (uint)(*(ushort*)((sbyte*)NodeArea + 2) - KeyNr);
        Elementlangd = (int)NO_elementstorlek(NodeArea);

        if (AntElv != 0)
        {
            uint FlyttLangd;
            if (*(ushort *)NodeArea == 1)
            {
                uint ElemSize = NO_elementstorlek(NodeArea);
                FlyttLangd = AntElv * ElemSize;
            }
            else
            {
                uint ElemSize = NO_elementstorlek(NodeArea);
                FlyttLangd = (AntElv - 1) * ElemSize + 2;
            }
            memmove((byte *)FromPek + Elementlangd, ((byte *)FromPek), FlyttLangd);
        }

        NO_kopiera_in_nyckel(NodeArea, KeyNr, Key, PostPekare);

        if (*(ushort *)NodeArea != 1)
        {
            *(ushort *)FromPek = VidarePekare;
        }
        *(((ushort *)NodeArea) + 1) += 1;
    }

    /// <summary>
    /// Element size is the key length in word 4 (byte offset 8) plus 4, or plus 6 for nodes whose
    /// type word is not 1. Those extra 2 bytes hold the field that NO_sett_in_nyckel fills from
    /// VidarePekare.
    /// </summary>
    internal static unsafe ushort NO_elementstorlek(IndexNodeHdr *node)
    {
        if (*(ushort *)node == 1)
        {
            return (ushort)(*((ushort *)node + 4) + 4);
        }
        return (ushort)(*((ushort *)node + 4) + 6);
    }

    /// <summary>
    /// Elements start after the 10-byte header at the fixed size computed as in NO_elementstorlek,
    /// so element n is at 10 + n × size.
    /// </summary>
    internal static unsafe sbyte *NO_elementadress(IndexNodeHdr *node, ushort n)
    {
        ushort i;
        sbyte *b_pek = (sbyte*)node;
        b_pek += 10;

        if (*((ushort *)node) == 1)
        {
            i = (ushort)(*((ushort *)node + 4) + 4);
        }
        else
        {
            i = (ushort)(*((ushort *)node + 4) + 6);
        }
        return b_pek + i * n;
    }

}
