namespace FendafenDatabase
{
    /// <summary>
    /// Anger om belopp ska anges automatiskt(kalkeras med konteringsanvisningsobjekt eller bokföringsbeloppen) 
    /// eller om det är fasta belopp 
    /// </summary>
    public enum BSETT_ENUM
    {
        /// <summary>
        /// sätts automatiskt i Fendafen
        /// </summary>
        BSETT_AUTOMATISKT = 1,

        /// <summary>
        /// användaren sätter bifogas som fasta belopp
        /// </summary>
        BSETT_FAST = 2
    }
}
