/*
 * Result codes from IWritingTable's read, write, search and transaction methods.
 */
namespace FendafenInterface
{
    public enum TA_STATUS : ushort
    {
        /// <summary>
        /// OK is zero, so an unset TA_STATUS reads as OK.
        /// </summary>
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
}
