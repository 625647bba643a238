/*
 * Enumerations shared across the model for statuses, ledger kinds, account types and rules, VAT
 * rates and the kinds of model object a job reports on. Most members carry explicit integer
 * values, so renumbering one changes what any stored or compared integer maps to.
 */
namespace Draravo.Model
{
    public enum PeriodStatus
    {
        Open = 0,
        Closed = 1
    }

    public enum ReskontraTyp
    {
        Minireskontrakund = 2,
        Minireskontraleverantor = 3,
        Kundreskontra = 4,
        Leverantorsreskontra = 5
    }

    public enum NormalKontering
    {
        Both = 1,
        Debit = 2,
        Credit = 3
    }

    public enum FiscalYearStatus
    {
        RA_FINNS_EJ = 1,
        PAGAENDE = 2,
        BOKSLUT_PAGAR = 3,
        LAST = 4,
        RA_BORTTAGET = 5,
        RA_JEMFAR = 6
    }

    public enum KontoTyp
    {
        Tillgang = 1,
        Skuld = 2,
        Intäkt = 3,
        Kostnad = 4,
        ResultatRakning = 5,
        BalansRakning = 6
    }

    public enum KonteringsRegel
    {
        KanAnges = 1,
        MasteAnges = 2,
        FarEjAnges = 3,
        SettsTill = 4
    }

    /// <summary>
    /// No explicit values here, so members are numbered from 0 in declaration order; inserting or
    /// reordering a member shifts every later value.
    /// </summary>
    public enum ModelType
    {
        Konto,
        Kostnadsställe,
        Valuta,
        Projekt,
        Leverantör,
        Leverantörsfaktura,
        Betalning,
        Period,
        Moms,
        Kund
    }

    public enum MomsSats
    {
        Momsfri = 0,
        Oreducerad = 1,
        Reducerad1 = 2,
        Reducerad2 = 3
    }

    public enum WorkStatus
    {
        Success = 0,
        Warning = 1,
        Error = 2
    }

    public enum LedgerSeries
    {
        CustomerInvoice = 4101,
        SupplierInvoice = 5101
    }

    public enum AccountCodingType
    {
        KonteringAnkomstregistrerad = 101,
        KonteringAnkomstregistreradKredit = 102,
        KonteringAnkomstAttesterad = 131
    }

    /// <summary>
    /// Also numbered from 0 in the order shown.
    /// </summary>
    public enum FHSType
    {
        Baltzar,
        Opto,
        Kund,
        BaltzarSOAP
    }
}
