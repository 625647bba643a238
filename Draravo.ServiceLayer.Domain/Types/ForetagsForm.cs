/*
 * Company forms numbered 1 to 11 with Ingen first, so the default zero matches no member.
 */
namespace Draravo.ServiceLayer.Domain.Types
{
    public enum ForetagsForm
    {
        Ingen = 1,
        EnskildFirma,
        Handelsbolag,
        KommanditBolag,
        EnkeltBolag,
        EkonomiskForening,
        AktieBolag,
        IdeellForening,
        Stiftelse,
        TradingCompanyWithVat,
        Export
    }
}
