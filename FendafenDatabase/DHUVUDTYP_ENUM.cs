namespace FendafenDatabase
{
    /// <summary>
    /// Anger typ av huvudverifikationstyp
    /// </summary>
    public enum DHUVUDTYP_ENUM
    {
        /// <summary>
        /// Offert
        /// </summary>
        DHUVUDTYP_OFFERT = 1,

        /// <summary>
        /// Kundorder
        /// </summary>
        DHUVUDTYP_KUNDORDER = 2,

        /// <summary>
        /// Plocklista
        /// </summary>
        DHUVUDTYP_PLOCKLISTA = 3,

        /// <summary>
        /// Följesedel
        /// </summary>
        DHUVUDTYP_FOLJESEDEL = 4,

        /// <summary>
        /// Faktura
        /// </summary>
        DHUVUDTYP_FAKTURA = 5,

        /// <summary>
        /// Beställning
        /// </summary>
        DHUVUDTYP_BESTELLNING = 6
    }
}
