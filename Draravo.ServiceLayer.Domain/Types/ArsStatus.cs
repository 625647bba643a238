/*
 * Year status codes, numbered 1 to 6, so the default zero is unnamed.
 */
namespace Draravo.ServiceLayer.Domain.Types
{
    internal enum ArsStatus
    {
        FinnsEj = 1,
        Pagaende = 2,
        BokslutPagar = 3,
        Last = 4,
        Borttaget = 5,
        Jemfar = 6
    }
}
