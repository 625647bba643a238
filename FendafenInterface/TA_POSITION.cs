/*
 * Cursor positions set by SettCursor and tested by TestaCursor.
 */
namespace FendafenInterface
{
    public enum TA_POSITION : ushort
    {
        FORE, EFTER, INUTI, CURSOR_FORST, CURSOR_SIST
    }
}
