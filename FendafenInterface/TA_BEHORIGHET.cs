/*
 * Access levels that IWritingTable.HemtaBehorighet returns for a table.
 */
namespace FendafenInterface
{
    public enum TA_BEHORIGHET : ushort
    {
        TA_SKRIV = 0,
        TA_LES = 0x100,
        TA_TP_LAS = 0x200
    }
}
