/*
 * Read direction for IWritingTable.LesPost: FOREGAENDE is 0, NESTA is 1.
 */
namespace FendafenInterface
{
    public enum TA_RIKTNING : ushort
    {
        FOREGAENDE,
		NESTA,
    }
}
