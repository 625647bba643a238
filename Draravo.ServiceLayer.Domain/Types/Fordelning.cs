/*
 * Distribution kinds numbered 1 to 6; zero matches no member.
 */
namespace Draravo.ServiceLayer.Domain.Types
{
    internal enum Fordelning
    {
        JEMN_FORDELN = 1,
        MANUELL_FORDELN,
        FKURVA_1,
        FKURVA_2,
        FKURVA_3,
        FKURVA_4
    }
}
