namespace FendafenInterface
{
    /// <summary>
    /// TA_DELAD is implicitly 0, TA_TEMP becomes 2 and TA_LES_ENDAST 3. Inserting a member before
    /// them shifts those values.
    /// </summary>
    public enum TA_OPTIONER : ushort
    {
        /// <summary>
        /// Tabellen öppnas i delat läge (default)
        /// </summary>
        TA_DELAD,

        /// <summary>
        /// Exklusivt läge
        /// </summary>
        TA_EXKLUSIV = 1,

        /// <summary>
        /// Exklusiv paketutläsning
        /// </summary>
        TA_TEMP,

        /// <summary>
        /// Exklusivt läge, skrivning kan aktiveras med anrop av StartaEnsamrett()
        /// </summary>
        TA_LES_ENDAST
    }
}
