namespace FendafenDatabase
{
    /// <summary>
    /// Anger behörighetsnivåerna för användarna på systemet
    /// </summary>
    public enum BEHORIGHET_ENUM
    {
        /// <summary>
        /// Behörighet saknas!
        /// </summary>
        BEH_SAKNAS = 1,

        /// <summary>
        /// Behörighet endast till grundläggande databasgranskning via SignalR/GUI
        /// </summary>
        BEH_LES = 2,

        /// <summary>
        /// Behörighet till databasgranskning och huvudbokföring via SignalR/GUI
        /// </summary>
        BEH_SKRIV = 3,

        /// <summary>
        /// Behörighet till allt ovan plus betydigt inom GUI
        /// </summary>
        BEH_SYSMAN = 4
    }
}
