/*
 * Numbered form kinds; BLANKETT_NULL is zero, which is also the value of any unset BLANKETT field.
 */
namespace FendafenDatabase
{
    public enum BLANKETT
    {
        BLANKETT_NULL = 0,
        BLANKETT_4 = 1,
        BLANKETT_2 = 2,
        BLANKETT_NE = 3,
        BLANKETT_NEA = 4,
        BLANKETT_3 = 5,
        BLANKETT_NEx = 6,
        BLANKETT_NEAx = 7
    }
}
