/*
 * Numbered states of a year record, the type of REKAR.Status.
 */
namespace FendafenDatabase
{
    public enum ARS_STATUS_ENUM
    {
        RA_FINNS_EJ = 1,
        PAGAENDE = 2,
        BOKSLUT_PAGAR = 3,
        LAST = 4,
        RA_BORTTAGET = 5,
        RA_JEMFAR = 6
    }

}
