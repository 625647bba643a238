/*
 * Lock types passed to IWritingTable.LasPost and LasTab, numbered from zero.
 */
namespace FendafenInterface
{
    public enum TA_LASTYP : ushort
    {
        S_LAS,
        R_LAS,
        U_LAS,
        X_LAS,
        EJ_LAST,
        RU_LAS,
        RX_LAS,
        I_LAS,


    }
}
